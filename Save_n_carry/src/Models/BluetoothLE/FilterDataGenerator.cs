/*
 * Builds the choice lists shown to the user for scan filtering and turns a chosen filter into a
 * byte list. GenerateAvailableFilterList and GenerateUserChoiceForAvailableFilters pair each enum
 * value with display text in a CustomDisplayActionList, keeping the value as IntEnum so a
 * selection maps back to its enum. The three GenerateFilterData overloads encode a filter as
 * bytes, always starting with the Filter value itself when they produce anything, and return an
 * empty list for filters they do not handle.
 */
using System;
using System.Collections.Generic;
using BLE_Commands;
using Plugin.BluetoothLE;
using Save_n_carry.Models.BluetoothLE;
using static Save_n_carry.Models.Helper.CustomListClass;

namespace Save_n_carry.Models.BluetoothLE
{
    public static class FilterDataGenerator
    {
        /// <summary>
        /// Generates the available filter criteria which can be used by the user.
        /// </summary>
        public static List<CustomDisplayActionList> GenerateAvailableFilterList() 
        {
            List<CustomDisplayActionList> list = new List<CustomDisplayActionList>();

            // Enum.GetValues returns the values in ascending order of their underlying values, so
            // the list follows the Filter numbering and gets one entry per Filter value, including
            // ones the switch does not handle.
            Array Filters = Enum.GetValues(typeof(Filter));
            foreach (Filter Item in Filters)
            {
                CustomDisplayActionList tmp = new CustomDisplayActionList();
                tmp.IntEnum = (int)Item;
                switch (Item)
                {
                    case Filter.en_FilterNone:
                        tmp.DisplayText = AppLanguages.AppResources.Localization.ScanFilter_None;
                        break;
                    case Filter.en_FilterName:
                        tmp.DisplayText = AppLanguages.AppResources.Localization.ScanFilter_Name;
                        break;
                    case Filter.en_FilterManufacturerData:
                        tmp.DisplayText = AppLanguages.AppResources.Localization.ScanFilter_DeviceType;
                        break;
                    // Filters without a case here, such as en_FilterMacAdress and
                    // en_FilterDeviceFunctionType, are still added but with DisplayText left
                    // unset.
                    default:
                        break;
                }
                list.Add(tmp);
            }
            return list;
        }

        /// <summary>
        /// Generates all available filter criteria for Equipment Functions. 
        /// </summary>
        public static List<CustomDisplayActionList> GenerateUserChoiceForAvailableFilters(List<EquipmentFunctionType.Sensors> availableSensors)
        {
            List<CustomDisplayActionList> tmpList = new List<CustomDisplayActionList>();
            // Order and duplicates are kept: [Sensor_Humidity, Sensor_Temperature] gives two
            // entries in that order, while a sensor that falls to default adds nothing.
            foreach (EquipmentFunctionType.Sensors Item in availableSensors)
            {
                switch (Item)
                {
                    case EquipmentFunctionType.Sensors.Sensor_Temperature:
                        // DisplayText here is a fixed literal, not read from
                        // AppResources.Localization as the filter names in
                        // GenerateAvailableFilterList are.
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_Temperatur", IntEnum = (int)Item });
                        break;
                    case EquipmentFunctionType.Sensors.Sensor_Humidity:
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_Humidty", IntEnum = (int)Item });
                        break;
                    case EquipmentFunctionType.Sensors.Sensor_Pressure:
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_Pressure", IntEnum = (int)Item });
                        break;
                    case EquipmentFunctionType.Sensors.Sensor_Light:
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_Light", IntEnum = (int)Item });
                        break;
                    case EquipmentFunctionType.Sensors.Sensor_CO2:
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_CO2", IntEnum = (int)Item });
                        break;
                    case EquipmentFunctionType.Sensors.Sensor_CO:
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_CO", IntEnum = (int)Item });
                        break;
                    case EquipmentFunctionType.Sensors.Sensor_VOC:
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_VOC", IntEnum = (int)Item });
                        break;
                    case EquipmentFunctionType.Sensors.Sensor_ReedContact:
                        tmpList.Add(new CustomDisplayActionList() { DisplayText = "dev_Reedcontact", IntEnum = (int)Item });
                        break;
                    default:
                        break;
                }
            }
            return tmpList;
        }

   
        /// <summary>
        /// Returns a one-byte list holding the Filter value for en_FilterNone, en_FilterName and
        /// en_FilterMacAdress; every other filter gives an empty list.
        /// </summary>
        public static List<byte> GenerateFilterData(Filter ScanFilter, string FilterValue)
        {
            List<byte> filterData = new List<byte>();
            switch (ScanFilter)
            {
                case Filter.en_FilterNone:
                    filterData.Add((byte)ScanFilter);
                    break;
                case Filter.en_FilterName:
                    filterData.Add((byte)ScanFilter);
                    break;
                case Filter.en_FilterMacAdress:
                    filterData.Add((byte)ScanFilter);
                    break;
            }
            return filterData;
        }

        /// <summary>
        /// Same scheme for manufacturer-data filtering: en_FilterNone and en_FilterManufacturerData
        /// yield just their own Filter byte, and any other filter gives an empty list.
        /// </summary>
        public static List<byte> GenerateFilterData(Filter ScanFilter, ManufacturerDataFilter_Enum ManufacturerFilter)
        {
            List<byte> filterData = new List<byte>();
            switch (ScanFilter)
            {
                case Filter.en_FilterNone:
                    filterData.Add((byte)ScanFilter);
                    break;
                case Filter.en_FilterManufacturerData:
                    filterData.Add((byte)ScanFilter);
                    break;
            }
            return filterData;
        }

        /// <summary>
        /// User choice of Device Function Type.
        /// </summary>
        /// <param name="FunctionType"> Function as enum </param>
        /// <param name="DeviceTypeData">part of manufacturer data</param>
        public static List<byte> GenerateFilterData(Filter ScanFilter, EquipmentFunctionType.FunctionTypes FunctionType, List<byte> DeviceTypeData)
        {
            List<byte> result = new List<byte>();
            switch(ScanFilter)
            {
                // Only this filter produces data, laid out as [filter byte, function type byte,
                // DeviceTypeData bytes]; with two DeviceTypeData bytes the result is four bytes
                // long. DeviceTypeData is touched only in this case, so a null list throws only
                // here.
                case Filter.en_FilterDeviceFunctionType: // User choice
                    result.Add((byte)ScanFilter);
                    result.Add((byte)FunctionType);
                    DeviceTypeData.ForEach(x => { result.Add(x); });
                    break;
            }
            return result;
        }
        
    }
}
