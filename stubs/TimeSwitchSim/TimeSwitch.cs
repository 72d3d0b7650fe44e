// Stand-in only: a Bluetooth LE time switch. It advertises like one (name, MAC, manufacturer data as 004's CoreBLE
// decodes it), has the Nordic UART service and the device information service, and answers the app's UART requests
// (framing and payloads: 004's Models/BluetoothLE/BLEDevice.cs) from its memory, which lives as long as the object.
// The host places it in range with CrossBleAdapter.Peripherals.Add(new TimeSwitch("EA36RC0012", "C0:FF:EE:00:00:01")
// { DeviceType = ..., DeviceId = ..., PinCode = "1234" }). Its firmware update: TimeSwitch.DFU.cs.
using BLE_Commands.BLE_UART_Commands;
using Plugin.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TimeSwitchSim
{
    public partial class TimeSwitch : Peripheral
    {
        static readonly Guid UARTService = new Guid("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        /// <summary>
        /// The app writes its requests on it.
        /// </summary>
        static readonly Guid UART_TX = new Guid("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        /// <summary>
        /// The switch notifies its answers on it.
        /// </summary>
        static readonly Guid UART_RX = new Guid("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
        static readonly Guid DeviceInformationService = new Guid("0000180a-0000-1000-8000-00805f9b34fb");
        static readonly Guid SerialNumberString = new Guid("00002a25-0000-1000-8000-00805f9b34fb");
        static readonly Guid SoftwareRevisionString = new Guid("00002a26-0000-1000-8000-00805f9b34fb");
        static readonly Guid HardwareRevisionString = new Guid("00002a27-0000-1000-8000-00805f9b34fb");

        const byte ErrorPrefix = 0x45;
        const int HeaderLength = 4;
        const int RecordLength = 8;
        /// <summary>
        /// Answers go out in notifications of 20 bytes, which every connection takes (ATT MTU 23).
        /// </summary>
        const int NotificationLength = 20;

        string name;
        readonly List<byte> request = new List<byte>();
        bool isUnlocked;
        TimeSpan? clockOffset;
        int swtIndex;

        public TimeSwitch(string Name, string Address)
        {
            name = Name;
            this.Address = Address;
        }

        #region Advertising and GATT
        /// <summary>
        /// The technical name (the app writes a new one over UART).
        /// </summary>
        public override string Name => IsInBootloader ? bootloaderName : name;
        public override string Address { get; }
        public byte OemId { get; set; }
        public byte DeviceType { get; set; }
        public byte DeviceId { get; set; }
        public byte HybridDeviceType { get; set; }
        public byte HybridClockType { get; set; }

        /// <summary>
        /// Company 1586 (0x0632, low byte first), OEM, device type, device id, then the device packet [0, hybrid device
        /// type, hybrid clock type].
        /// </summary>
        public override byte[] ManufacturerData => new byte[] { 0x32, 0x06, OemId, DeviceType, DeviceId, 0, HybridDeviceType, HybridClockType };

        public override IDictionary<Guid, Guid[]> Services => IsInBootloader ? BootloaderServices : new Dictionary<Guid, Guid[]>()
        {
            { DFUService, new[] { DFUButtonless } },
            { UARTService, new[] { UART_TX, UART_RX } },
            { DeviceInformationService, new[] { SoftwareRevisionString, HardwareRevisionString, SerialNumberString } }
        };

        public string SoftwareRevision { get; set; } = "0131";
        public string HardwareRevision { get; set; } = "1";
        public string SerialNumber { get; set; } = "000001";

        public override byte[] Read(Guid characteristic)
        {
            if (characteristic == SoftwareRevisionString)
                return Encoding.ASCII.GetBytes(SoftwareRevision);
            if (characteristic == HardwareRevisionString)
                return Encoding.ASCII.GetBytes(HardwareRevision);
            if (characteristic == SerialNumberString)
                return Encoding.ASCII.GetBytes(SerialNumber);
            return new byte[0];
        }
        #endregion

        #region Memory
        public string PinCode { get; set; } = "0000";
        /// <summary>
        /// Open without a PIN: every connection starts unlocked (else Unlock_Write with the PIN unlocks it).
        /// </summary>
        public bool IsOpen { get; set; }
        /// <summary>
        /// The switch's clock; null until the app set it.
        /// </summary>
        public DateTime? Time => clockOffset.HasValue ? DateTime.Now + clockOffset.Value : (DateTime?)null;
        public byte OperationMode { get; set; }
        public byte Random { get; set; }
        /// <summary>
        /// Per cycle 0-3: on, on hours, minutes, seconds, off hours, minutes, seconds.
        /// </summary>
        public byte[][] Cycles { get; } = Enumerable.Range(0, 4).Select(i => new byte[7]).ToArray();
        public byte SummerTime { get; set; }
        public byte Language { get; set; }
        public short ReturnImpulse { get; set; }
        public short ShutterImpulse { get; set; }
        public byte Jalousie { get; set; }
        public short DisplayLightTime { get; set; }
        /// <summary>
        /// The switching times, 8-byte records.
        /// </summary>
        public List<byte[]> SwitchingTimes { get; } = new List<byte[]>();
        public byte SwitchingTimesCrc { get; set; }
        /// <summary>
        /// The switch finds the switching times' checksum wrong (answers Crc_Write with ERROR_CRC).
        /// </summary>
        public bool CrcMismatch { get; set; }
        /// <summary>
        /// The climate switching times per target ('T', 'H'), 8-byte records one after another.
        /// </summary>
        public Dictionary<byte, List<byte>> ClimateSwitchingTimes { get; } = new Dictionary<byte, List<byte>>();
        public Dictionary<byte, bool> ClimateSwitchingTimesEnabled { get; } = new Dictionary<byte, bool>();
        /// <summary>
        /// Per channel: mode, function, retrigger, timer time (4), switching program, off warning.
        /// </summary>
        public Dictionary<byte, byte[]> ExtInputConfigurations { get; } = new Dictionary<byte, byte[]>();
        public Dictionary<byte, bool> ExtInputsActive { get; } = new Dictionary<byte, bool>();
        /// <summary>
        /// From the factory: the position of DE 78 (the OEM default), country 5 of the V19 country list, postcode
        /// index 466 kept from 0.
        /// </summary>
        public short Latitude { get; set; } = 48;
        public short Longitude { get; set; } = 8;
        public short GMTMinutes { get; set; } = 120;
        public byte PLZVersion { get; set; } = 0x13;
        public byte Country { get; set; } = 5;
        public short ZipIndex { get; set; } = 465;
        public Dictionary<byte, bool> AstroChannels { get; } = new Dictionary<byte, bool>();
        /// <summary>
        /// Morning hour, minute, evening hour, minute.
        /// </summary>
        public byte[] BlockingTimes { get; } = new byte[4];
        /// <summary>
        /// Set points, offsets and sensor readings by their two letters ("TC" comfort temperature, "to" temperature
        /// offset, "tf" a temperature reading ...); the host sets the readings. The set points start at the factory's
        /// 21 °C comfort temperature and 60 % humidity threshold.
        /// </summary>
        public Dictionary<string, float> Values { get; } = new Dictionary<string, float>() { { "TC", 21f }, { "HS", 60f } };
        /// <summary>
        /// The accessories (equipment, e.g. a light sensor) connected to the switch, by id 0-3: each DeviceDataType byte
        /// of 004's Models/BluetoothLE/DeviceDataType.cs with its value, laid out as EquipmentDevices there reads it.
        /// </summary>
        public Dictionary<byte, Dictionary<byte, byte[]>> Equipment { get; } = new Dictionary<byte, Dictionary<byte, byte[]>>();
        /// <summary>
        /// The state of each output channel (switch 0 off, 1 on; shutter 0 stop, 1 up, 2 down).
        /// </summary>
        public Dictionary<byte, byte> ChannelStates { get; } = new Dictionary<byte, byte>();
        #endregion

        /// <summary>
        /// Connects a sensor with light, temperature and humidity measurement (sensor types 3, 0, 1 of BLE_Commands'
        /// EquipmentFunctionType), dusk and sun protection off, and gives its readings.
        /// </summary>
        public void AddSensor(byte id, string sensorName)
        {
            Equipment[id] = new Dictionary<byte, byte[]>()
            {
                { 1, Encoding.ASCII.GetBytes(sensorName) },
                { 2, new byte[] { 0xC0, 0xFF, 0xEE, 0x5E, 0x00, id } },
                { 3, new byte[] { OemId, 0, 0 } },
                { 4, new byte[] { 3, 0, 1 } },
                { 5, Encoding.ASCII.GetBytes("0000") },
                { 6, new byte[] { 0 }.Concat(BitConverter.GetBytes(10f)).ToArray() },
                { 7, new byte[] { 0 }.Concat(BitConverter.GetBytes(20000f)).ToArray() },
                { 8, Encoding.ASCII.GetBytes("0102") },
                { 9, new byte[] { 1, 80 } }
            };
            Values["lo"] = 500f;
            Values["tf"] = 20.5f;
            Values["hr"] = 45f;
        }

        #region UART
        protected override void OnConnectionChanged(bool connected)
        {
            request.Clear();
            isUnlocked = IsOpen;
            OnConnectionChangedDFU(connected);
        }

        public override void Write(Guid characteristic, byte[] data)
        {
            if (WriteDFU(characteristic, data) || characteristic != UART_TX)
                return;
            request.AddRange(data);
            while (request.Count >= HeaderLength && request.Count >= HeaderLength + (request[2] | (request[3] << 8)))
            {
                int length = HeaderLength + (request[2] | (request[3] << 8));
                byte[] frame = request.Take(length).ToArray();
                request.RemoveRange(0, length);
                byte[] answer = Answer(frame[0], frame[1], frame.Skip(HeaderLength).ToArray());
                for (int sent = 0; sent < answer.Length; sent += NotificationLength)
                    Notify(UART_RX, answer.Skip(sent).Take(NotificationLength).ToArray());
            }
        }

        /// <summary>
        /// The answer to one request: [Target, Command, Length (2), payload] or [0x45, code (2)].
        /// </summary>
        byte[] Answer(byte target, byte command, byte[] p)
        {
            switch ((target, command))
            {
                case (Target.System, System_Commands.DateTime_Write):
                    clockOffset = new DateTime(p[0] | (p[1] << 8), p[2], p[3], p[4], p[5], p[6]) - DateTime.Now;
                    return Ok(target, command);
                case (Target.System, System_Commands.DateTime_Read):
                    if (!Time.HasValue)
                        return Error(en_ErrorCodes.InvalidDateTime);
                    DateTime now = Time.Value;
                    return Ok(target, command, (byte)now.Year, (byte)(now.Year >> 8), (byte)now.Month, (byte)now.Day, (byte)now.Hour, (byte)now.Minute, (byte)now.Second);
                case (Target.System, System_Commands.DeviceType_Write):
                    DeviceId = p[0];
                    HybridDeviceType = p[1];
                    HybridClockType = p[2];
                    return Ok(target, command);
                case (Target.System, System_Commands.OperationMode_Write):
                    OperationMode = p[0];
                    return Ok(target, command);
                case (Target.System, System_Commands.OperationMode_Read):
                    return Ok(target, command, OperationMode);
                case (Target.System, System_Commands.Random_Write):
                    Random = p[0];
                    return Ok(target, command);
                // Operation mode 2 is switching times with random (the app sends it so to the shutter clocks).
                case (Target.System, System_Commands.Random_Read):
                    return Ok(target, command, OperationMode == 2 ? (byte)1 : Random);
                case (Target.System, System_Commands.Cycle_Write):
                    Cycles[p[0]] = p.Skip(1).Take(7).ToArray();
                    return Ok(target, command);
                case (Target.System, System_Commands.Cycle_Read):
                    return Ok(target, command, new[] { p[0] }.Concat(Cycles[p[0]]).ToArray());
                case (Target.System, System_Commands.SummerWinter_Write):
                    SummerTime = p[0];
                    return Ok(target, command);
                case (Target.System, System_Commands.SummerWinter_Read):
                    return Ok(target, command, SummerTime);
                case (Target.System, System_Commands.ReturnImpulse_Write):
                    ReturnImpulse = BitConverter.ToInt16(p, 0);
                    return Ok(target, command);
                case (Target.System, System_Commands.ReturnImpulse_Read):
                    return Ok(target, command, BitConverter.GetBytes(ReturnImpulse));
                case (Target.System, System_Commands.ShutterImpulse_Write):
                    ShutterImpulse = BitConverter.ToInt16(p, 0);
                    return Ok(target, command);
                case (Target.System, System_Commands.ShutterImpulse_Read):
                    return Ok(target, command, BitConverter.GetBytes(ShutterImpulse));
                case (Target.System, System_Commands.Jalousie_Write):
                    Jalousie = p[0];
                    return Ok(target, command);
                case (Target.System, System_Commands.Jalousie_Read):
                    return Ok(target, command, Jalousie);
                case (Target.System, System_Commands.TransferCancel):
                case (Target.System, System_Commands.TransferComplete):
                    return Ok(target, command);

                case (Target.SWT, SWT_Commands.Delete):
                    SwitchingTimes.Clear();
                    swtIndex = 0;
                    return Ok(target, command);
                case (Target.SWT, SWT_Commands.SetIndex):
                    swtIndex = BitConverter.ToInt16(p, 0);
                    return Ok(target, command);
                case (Target.SWT, SWT_Commands.UsedCount_Read):
                    return Ok(target, command, BitConverter.GetBytes((short)SwitchingTimes.Count));
                case (Target.SWT, SWT_Commands.Write):
                    for (int i = 0; i < p.Length; i += RecordLength, swtIndex++)
                    {
                        byte[] record = p.Skip(i).Take(RecordLength).ToArray();
                        if (swtIndex < SwitchingTimes.Count)
                            SwitchingTimes[swtIndex] = record;
                        else
                            SwitchingTimes.Add(record);
                    }
                    return Ok(target, command);
                case (Target.SWT, SWT_Commands.Read):
                    byte[][] records = SwitchingTimes.Skip(swtIndex).Take(p[0]).ToArray();
                    swtIndex += records.Length;
                    return Ok(target, command, records.SelectMany(r => r).ToArray());
                case (Target.SWT, SWT_Commands.Crc_Write):
                    if (CrcMismatch)
                        return Error(en_ErrorCodes.ERROR_CRC);
                    SwitchingTimesCrc = p[0];
                    return Ok(target, command);
                case (Target.SWT, SWT_Commands.Climate_Write):
                    List<byte> climate = ClimateSwitchingTimes.TryGetValue(p[0], out List<byte> stored) ? stored : new List<byte>();
                    ClimateSwitchingTimes[p[0]] = climate.Take(BitConverter.ToInt16(p, 1) * RecordLength).Concat(p.Skip(3)).ToList();
                    return Ok(target, command);
                case (Target.SWT, SWT_Commands.Climate_Read):
                    return Ok(target, command, new[] { p[0] }.Concat(ClimateSwitchingTimes.TryGetValue(p[0], out List<byte> times) ? times : new List<byte>()).ToArray());
                case (Target.SWT, SWT_Commands.ClimateEnable_Write):
                    ClimateSwitchingTimesEnabled[p[0]] = p[1] == 1;
                    return Ok(target, command);
                case (Target.SWT, SWT_Commands.ClimateEnable_Read):
                    return Ok(target, command, p[0], Convert.ToByte(ClimateSwitchingTimesEnabled.TryGetValue(p[0], out bool enabled) && enabled));

                case (Target.Bluetooth, Bluetooth_Commands.Name_Write):
                    name = Encoding.ASCII.GetString(p);
                    return Ok(target, command);
                case (Target.Bluetooth, Bluetooth_Commands.Name_Read):
                    return Ok(target, command, Encoding.ASCII.GetBytes(name));
                case (Target.Bluetooth, Bluetooth_Commands.Unlock_Write):
                    if (Encoding.ASCII.GetString(p) != PinCode)
                        return Error(en_ErrorCodes.ERROR_NO_PERMISSION);
                    isUnlocked = true;
                    return Ok(target, command);
                case (Target.Bluetooth, Bluetooth_Commands.Unlock_Read):
                    return Ok(target, command, Convert.ToByte(isUnlocked));
                case (Target.Bluetooth, Bluetooth_Commands.PinCode_Write):
                    if (!isUnlocked)
                        return Error(en_ErrorCodes.ERROR_NO_PERMISSION);
                    PinCode = Encoding.ASCII.GetString(p);
                    return Ok(target, command);
                case (Target.Bluetooth, Bluetooth_Commands.PinCode_Read):
                    if (!isUnlocked)
                        return Error(en_ErrorCodes.ERROR_NO_PERMISSION);
                    return Ok(target, command, Encoding.ASCII.GetBytes(PinCode));

                case (Target.Bluetooh_Central, Bluetooh_Central_Commands.Connection_Write):
                    return Equipment.ContainsKey(p[0]) ? Ok(target, command) : Error(en_ErrorCodes.ERROR_NOT_FOUND);
                case (Target.Bluetooh_Central, Bluetooh_Central_Commands.Data_Write):
                    if (!Equipment.TryGetValue(p[0], out Dictionary<byte, byte[]> written))
                        return Error(en_ErrorCodes.ERROR_NOT_FOUND);
                    written[p[1]] = p.Skip(2).ToArray();
                    return Ok(target, command);
                case (Target.Bluetooh_Central, Bluetooh_Central_Commands.Data_Read):
                    if (!Equipment.TryGetValue(p[0], out Dictionary<byte, byte[]> data) || !data.TryGetValue(p[1], out byte[] item))
                        return Error(en_ErrorCodes.ERROR_NOT_FOUND);
                    return Ok(target, command, new[] { p[0], p[1] }.Concat(item).ToArray());
                case (Target.Bluetooh_Central, Bluetooh_Central_Commands.Erase_Write):
                    Equipment.Remove(p[0]);
                    return Ok(target, command);
                // No firmware update of equipment.
                case (Target.Bluetooh_Central, _):
                    return Error(en_ErrorCodes.ERROR_NOT_FOUND);

                case (Target.Display, Display_Commands.LightTime_Write):
                    DisplayLightTime = BitConverter.ToInt16(p, 0);
                    return Ok(target, command);
                case (Target.Display, Display_Commands.LightTime_Read):
                    return Ok(target, command, BitConverter.GetBytes(DisplayLightTime));

                case (Target.Input, Input_Commands.Configuration_Write):
                    ExtInputConfigurations[p[0]] = p.Skip(1).ToArray();
                    return Ok(target, command);
                case (Target.Input, Input_Commands.Configuration_Read):
                    return Ok(target, command, new[] { p[0] }.Concat(ExtInputConfigurations.TryGetValue(p[0], out byte[] configuration) ? configuration : new byte[9]).ToArray());
                case (Target.Input, Input_Commands.Active_Write):
                    ExtInputsActive[p[0]] = p[1] == 1;
                    return Ok(target, command);
                case (Target.Input, Input_Commands.Active_Read):
                    return Ok(target, command, p[0], Convert.ToByte(ExtInputsActive.TryGetValue(p[0], out bool active) && active));

                case (Target.Language, Language_Commands.Language_Write):
                    Language = p[0];
                    return Ok(target, command);

                case (Target.Position, Position_Commands.Coordinates_Write):
                    Latitude = BitConverter.ToInt16(p, 0);
                    Longitude = BitConverter.ToInt16(p, 2);
                    GMTMinutes = BitConverter.ToInt16(p, 4);
                    return Ok(target, command);
                case (Target.Position, Position_Commands.Coordinates_Read):
                    return Ok(target, command, BitConverter.GetBytes(Latitude).Concat(BitConverter.GetBytes(Longitude)).Concat(BitConverter.GetBytes(GMTMinutes)).ToArray());
                case (Target.Position, Position_Commands.PLZVersion_Read):
                    return Ok(target, command, PLZVersion);
                case (Target.Position, Position_Commands.PLZAndCountry_Write):
                    Country = p[0];
                    ZipIndex = BitConverter.ToInt16(p, 1);
                    return Ok(target, command);
                case (Target.Position, Position_Commands.PLZAndCountry_Read):
                    return Ok(target, command, new[] { Country }.Concat(BitConverter.GetBytes(ZipIndex)).ToArray());
                case (Target.Position, Position_Commands.SystemAstro_Write):
                    AstroChannels[p[0]] = p[1] == 1;
                    return Ok(target, command);
                case (Target.Position, Position_Commands.SystemAstro_Read):
                    return Ok(target, command, p[0], Convert.ToByte(AstroChannels.TryGetValue(p[0], out bool astro) && astro));
                case (Target.Position, Position_Commands.BlockingTime_Write):
                    Array.Copy(p, BlockingTimes, BlockingTimes.Length);
                    return Ok(target, command);
                case (Target.Position, Position_Commands.BlockingTime_Read):
                    return Ok(target, command, BlockingTimes);

                case (Target.Remote, Remote_Commands.SetPoint_Write):
                case (Target.Remote, Remote_Commands.Offset_Write):
                    Values[Encoding.ASCII.GetString(p, 0, 2)] = BitConverter.ToSingle(p, 2);
                    return Ok(target, command);
                case (Target.Remote, Remote_Commands.Value_Read):
                    if (!Values.TryGetValue(Encoding.ASCII.GetString(p, 0, 2), out float value))
                        return Error(en_ErrorCodes.ERROR_NOT_FOUND);
                    return Ok(target, command, p.Take(2).Concat(BitConverter.GetBytes(value)).ToArray());
                case (Target.Remote, Remote_Commands.ChannelState_Write):
                    ChannelStates[p[0]] = p[1];
                    return Ok(target, command);
                case (Target.Remote, Remote_Commands.ChannelState_Read):
                    return Ok(target, command, p[0], ChannelStates.TryGetValue(p[0], out byte state) ? state : (byte)0);

                default:
                    return Error(en_ErrorCodes.ERROR_UNKNOWN_CMD);
            }
        }

        static byte[] Ok(byte target, byte command, params byte[] payload)
        {
            return new byte[] { target, command, (byte)payload.Length, (byte)(payload.Length >> 8) }.Concat(payload).ToArray();
        }

        static byte[] Error(en_ErrorCodes code)
        {
            return new byte[] { ErrorPrefix, (byte)code, (byte)((int)code >> 8) };
        }
        #endregion
    }
}
