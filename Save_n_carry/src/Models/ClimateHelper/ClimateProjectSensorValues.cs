// Written for this repo (the class was missing): the set points and offsets of a climate project, kept in
// the project file (SaveNLoad's ClimateSettings table) and sent to the device.
namespace Save_n_carry.Models.ClimateHelper
{
    public class ClimateProjectSensorValues
    {
        public float TemperatureComfort_Value { get; set; }
        public float TemperatureEco_Value { get; set; }
        public float TemperatureOffset_Value { get; set; }
        public float Humidity_Value { get; set; }
        public float HumidityOffset_Value { get; set; }
    }
}
