// Written for this repo (the classes were missing): the accessories (equipment, e.g. light sensors) a clock
// holds, read with BLEDevice.ReadConnectedEquipmentAsync(equipment id, DeviceDataType). An answer is laid out
// like the equipment writes of BTEquipmentSettingsViewModel: [equipment id, DeviceDataType, value...]; names,
// PIN and software revision as ASCII, the MAC as 6 bytes, the sensors one byte each, dusk and sun protection
// as enable byte + float (little endian), the battery as valid byte + percent, the manufacturer data as
// OEM id, clock type, device type id.
using BLE_Commands;
using Plugin.BLE_ProductDefines;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// One decoded answer; only the fields of its DataType are set.
    /// </summary>
    public class EquipmentDeviceFunctionType
    {
        public DeviceDataType DataType { get; set; }
        public string Text { get; set; }
        public string MacAdress { get; set; }
        public List<EquipmentFunctionType.Sensors> Sensors { get; set; }
        public bool IsEnabled { get; set; }
        public float Value { get; set; }
        public byte[] Values { get; set; }
    }

    public static class EquipmentDataDecoder
    {
        /// <summary>
        /// Data: the whole answer as BLEDevice.ReadConnectedEquipmentAsync gives it, [Target, Command, Length (2), id,
        /// DeviceDataType, value...].
        /// </summary>
        public static EquipmentDeviceFunctionType DeviceDataDecoder(byte[] Data)
        {
            List<byte> value = Data.Skip(6).ToList();
            EquipmentDeviceFunctionType result = new EquipmentDeviceFunctionType() { DataType = (DeviceDataType)Data[5], Values = value.ToArray() };

            switch (result.DataType)
            {
                case DeviceDataType.en_Name:
                case DeviceDataType.en_PinCode:
                case DeviceDataType.en_SoftwareRevision:
                    result.Text = Encoding.ASCII.GetString(value.ToArray());
                    break;
                case DeviceDataType.en_Mac:
                    result.MacAdress = string.Join(":", value.Take(6).Select(x => x.ToString("X2")));
                    break;
                case DeviceDataType.en_DeviceFunctionType:
                    result.Sensors = value.Select(x => (EquipmentFunctionType.Sensors)x).ToList();
                    break;
                case DeviceDataType.en_DuskFunction:
                case DeviceDataType.en_SunProtection:
                    result.IsEnabled = value[0] != 0;
                    result.Value = HelperClass<float>.DecodeByteToFloat(value.Skip(1).ToList(), false);
                    break;
                case DeviceDataType.en_BatteryState:
                    result.IsEnabled = value[0] != 0;
                    result.Value = value[1];
                    break;
            }
            return result;
        }
    }

    public class EquipmentDevices
    {
        /// <summary>
        /// A clock holds up to four accessories (ids 0 to 3); id 255 asks for all of them.
        /// </summary>
        private const int MaxEquipment = 4;

        private readonly BLEDevice ConnectedDevice;
        private readonly List<EquipmentFunctionType.Sensors> SensorFilter;

        public List<EquipmentDeviceStruct> EquipmentConnectedDevices { get; } = new List<EquipmentDeviceStruct>();

        /// <summary>
        /// SensorFilter null keeps every accessory, else only those with one of the sensors.
        /// </summary>
        public EquipmentDevices(BLEDevice ConnectedDevice, List<EquipmentFunctionType.Sensors> SensorFilter)
        {
            this.ConnectedDevice = ConnectedDevice;
            this.SensorFilter = SensorFilter;
        }

        /// <summary>
        /// Reads the accessory with this id (255: all); a position whose name cannot be read holds none.
        /// </summary>
        public async Task GetEquipment(byte EquipmentID)
        {
            EquipmentConnectedDevices.Clear();
            IEnumerable<byte> ids = EquipmentID == 255 ? Enumerable.Range(0, MaxEquipment).Select(x => (byte)x) : new[] { EquipmentID };

            foreach (byte id in ids)
            {
                EquipmentDeviceFunctionType name = await Read(id, DeviceDataType.en_Name);
                if (name == null)
                {
                    continue;
                }

                EquipmentDeviceStruct equipment = new EquipmentDeviceStruct() { DeviceID = id, DeviceName = name.Text };
                equipment.MacAdress = (await Read(id, DeviceDataType.en_Mac))?.MacAdress ?? equipment.MacAdress;
                equipment.PinCode = (await Read(id, DeviceDataType.en_PinCode))?.Text ?? equipment.PinCode;
                equipment.SoftwareRevision = (await Read(id, DeviceDataType.en_SoftwareRevision))?.Text ?? equipment.SoftwareRevision;
                equipment.AvailableSensors = (await Read(id, DeviceDataType.en_DeviceFunctionType))?.Sensors ?? equipment.AvailableSensors;

                EquipmentDeviceFunctionType manufacturer = await Read(id, DeviceDataType.en_ManufacturerData);
                if (manufacturer != null)
                {
                    equipment.OEM_ID = (BLEProductDefines.en_oem_id)manufacturer.Values[0];
                    equipment.DeviceType = (BLEProductDefines.en_Clock_type)manufacturer.Values[1];
                    equipment.DeviceTypeID = manufacturer.Values[2];
                }

                EquipmentDeviceFunctionType dusk = await Read(id, DeviceDataType.en_DuskFunction);
                if (dusk != null)
                {
                    equipment.isDuskFunctionEnabled = dusk.IsEnabled;
                    equipment.DuskFunctionValue = dusk.Value;
                }

                EquipmentDeviceFunctionType sunProtection = await Read(id, DeviceDataType.en_SunProtection);
                if (sunProtection != null)
                {
                    equipment.isSunProtectionEnabled = sunProtection.IsEnabled;
                    equipment.SunProtectionValue = sunProtection.Value;
                }

                EquipmentDeviceFunctionType battery = await Read(id, DeviceDataType.en_BatteryState);
                if (battery != null)
                {
                    equipment.BatteryValidState = battery.IsEnabled;
                    equipment.BatteryState = (short)battery.Value;
                }

                if (SensorFilter == null || equipment.AvailableSensors.Any(SensorFilter.Contains))
                {
                    EquipmentConnectedDevices.Add(equipment);
                }
            }
        }

        private async Task<EquipmentDeviceFunctionType> Read(byte EquipmentID, DeviceDataType DataType)
        {
            BLEDevice.UARTResponseClass result = await ConnectedDevice.ReadConnectedEquipmentAsync(EquipmentID, (byte)DataType);
            return result.IsSuccessful ? EquipmentDataDecoder.DeviceDataDecoder(result.UARTResponse.ToArray()) : null;
        }
    }
}
