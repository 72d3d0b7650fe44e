// Written for this repo in place of the maker's BLE_Commands library (not in the repo).
// The numeric values are not known from the app; they are plain sequential numbers.
namespace BLE_Commands
{
    public static class EquipmentFunctionType
    {
        public enum Sensors
        {
            Sensor_Temperature,
            Sensor_Humidity,
            Sensor_Pressure,
            Sensor_Light,
            Sensor_CO2,
            Sensor_CO,
            Sensor_VOC,
            Sensor_ReedContact,
            // Other names the app uses for the same sensors.
            en_LightSensor = Sensor_Light,
            en_TemperatureSensor = Sensor_Temperature,
            en_HumiditySensor = Sensor_Humidity
        }

        /// <summary>
        /// Only passed through and cast to a filter byte; the app names no member.
        /// </summary>
        public enum FunctionTypes
        {
        }
    }
}
