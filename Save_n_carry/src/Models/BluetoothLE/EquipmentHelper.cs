/*
 * Derives which sensors a device offers from its hybrid clock type, producing the same sensor enum
 * list that FilterDataGenerator.GenerateUserChoiceForAvailableFilters turns into display entries.
 */
using Plugin.BLE_ProductDefines;
using System.Collections.Generic;
using BLE_Commands;
using Save_n_carry.Models.Project;

namespace Save_n_carry.Models.BluetoothLE
{
    public static class EquipmentHelper
    {
        public static List<EquipmentFunctionType.Sensors> GenerateSensorFilter(BLEDeviceStruct BLEDeviceStruct)
        {
            List<EquipmentFunctionType.Sensors> FilterList = new List<EquipmentFunctionType.Sensors>();

            // The EA46_RC check runs first and wins, giving only the light sensor; universal,
            // HeaterSS and BasicSS hybrids give humidity then temperature, and any other device
            // gives an empty list.
            if(ClockTypeCheckerClass.CheckForHybrid_EA46_RC(BLEDeviceStruct)) {
                FilterList.Add(EquipmentFunctionType.Sensors.Sensor_Light);
            } else if(ClockTypeCheckerClass.CheckForHybridType(BLEDeviceStruct, BLEProductDefines.en_Hybrid_DeviceType.Hybrid_universal)
                || ClockTypeCheckerClass.CheckForHybridType(BLEDeviceStruct, BLEProductDefines.en_Hybrid_DeviceType.Hybrid_HeaterSS)
                || ClockTypeCheckerClass.CheckForHybridType(BLEDeviceStruct, BLEProductDefines.en_Hybrid_DeviceType.Hybrid_BasicSS)) {
                FilterList.Add(EquipmentFunctionType.Sensors.Sensor_Humidity);
                FilterList.Add(EquipmentFunctionType.Sensors.Sensor_Temperature);
            }

            return FilterList;
        }
    }
}
