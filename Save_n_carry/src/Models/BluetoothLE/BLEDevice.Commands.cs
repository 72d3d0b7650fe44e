// Written for this repo (the class was missing): the UART commands of BLEDevice, one request each (payloads: the
// table at the top of BLEDevice.cs).
using BLE_Commands.BLE_UART_Commands;
using Plugin.Clocks;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Save_n_carry.Models.BluetoothLE
{
    public partial class BLEDevice
    {
        /// <summary>
        /// Bytes in one switching-time record. SWTsPerPacket divides by it to size packets, and
        /// WriteSWTsAsync multiplies by it to slice its byte array.
        /// </summary>
        const int SWTLength = 8;

        /// <summary>
        /// Position data in the units the device uses. ReadCoordinatesAsync sets
        /// TransferSuccessful. CreateCoordinatesForBLEDevice leaves it false. Latitude and
        /// Longitude are ints here but travel as 16-bit values, and GMT is hours as a fraction.
        /// </summary>
        public class CoordinatesClass
        {
            public bool TransferSuccessful { get; set; }
            public int Latitude { get; set; }
            public int Longitude { get; set; }
            public double GMT { get; set; }
        }

        /// <summary>
        /// Result of ReadPLZAndCountryAsync. When TransferSuccessful is false, both indexes keep
        /// their default 0, which also looks like a real first entry.
        /// </summary>
        public class PLZAndCountryClass
        {
            public bool TransferSuccessful { get; set; }
            public int CountryIndex { get; set; }
            /// <summary>
            /// From 0 (the project's ZIPIndex - 1).
            /// </summary>
            public int ZipIndex { get; set; }
        }

        /// <summary>
        /// Decoded form of one cycle as ReadCycleAsync reads it, with on (pulse) and off (pause)
        /// durations split into hour, minute and second fields.
        /// </summary>
        public class CycleClass
        {
            public bool TransferSuccessful { get; set; }
            public bool Cycle_Enabled { get; set; }
            public int On_Hour { get; set; }
            public int On_Minute { get; set; }
            public int On_Second { get; set; }
            public int Off_Hour { get; set; }
            public int Off_Minute { get; set; }
            public int Off_Second { get; set; }
        }

        #region Identity and PIN
        public Task<UARTResponseClass> WriteUnlockViaPinCodeAsync(string PinCode)
        {
            // Encoding.ASCII turns any non-ASCII character into '?', so a PIN with such characters
            // is sent in altered form.
            return SendCommandAsync(Target.Bluetooth, Bluetooth_Commands.Unlock_Write, Encoding.ASCII.GetBytes(PinCode));
        }

        /// <summary>
        /// ResultObject: whether the device is unlocked (open without a PIN).
        /// </summary>
        public Task<UARTResponseClass> ReadUnlockViaPinCodeAsync()
        {
            // Only a first payload byte of exactly 1 counts as unlocked. Any other value decodes
            // to false.
            return ReadAsync(Target.Bluetooth, Bluetooth_Commands.Unlock_Read, Data => Data[0] == 1);
        }

        /// <summary>
        /// ResultObject: the device's PIN (string).
        /// </summary>
        public Task<UARTResponseClass> ReadPinCodeAsync()
        {
            return ReadAsync(Target.Bluetooth, Bluetooth_Commands.PinCode_Read, Data => Encoding.ASCII.GetString(Data.ToArray()));
        }

        public Task<UARTResponseClass> WritePinCodeAsync(string PinCode)
        {
            return SendCommandAsync(Target.Bluetooth, Bluetooth_Commands.PinCode_Write, Encoding.ASCII.GetBytes(PinCode));
        }

        /// <summary>
        /// The device takes the name as its Bluetooth name.
        /// </summary>
        public Task<UARTResponseClass> WriteBLEDeviceName(string Name)
        {
            return SendCommandAsync(Target.Bluetooth, Bluetooth_Commands.Name_Write, Encoding.ASCII.GetBytes(Name));
        }

        /// <summary>
        /// The technical name the device keeps; empty when it did not answer.
        /// </summary>
        public async Task<string> ReadBLEDeviceNameAsync()
        {
            UARTResponseClass Response = await ReadAsync(Target.Bluetooth, Bluetooth_Commands.Name_Read, Data => Encoding.ASCII.GetString(Data.ToArray()));
            // The cast holds because the decoder given to ReadAsync above always produces a
            // string. On failure the caller gets an empty string rather than null.
            return Response.IsSuccessful ? (string)Response.ResultObject : string.Empty;
        }

        public Task<UARTResponseClass> CreateAndSetDeviceType(int DeviceID, int HybridDeviceType, byte HybridClockType)
        {
            // Each value goes as a single byte, so DeviceID and HybridDeviceType keep only their
            // low 8 bits; for example, 300 is sent as 44.
            return SendCommandAsync(Target.System, System_Commands.DeviceType_Write, new byte[] { (byte)DeviceID, (byte)HybridDeviceType, HybridClockType });
        }

        /// <summary>
        /// The code of an error answer (byte 0 'E', then the code), as Extensions.CheckForErrorCode reads it.
        /// </summary>
        public en_ErrorCodes CheckErrorCode(IEnumerable<byte> UARTResponse)
        {
            // 0 stays the result when the first byte is not the error prefix. An empty response
            // gives FirstOrDefault's default 0, which does not match an 'E' prefix.
            en_ErrorCodes ErrorCode = 0;
            if (UARTResponse.FirstOrDefault() == ErrorPrefix)
            {
                // The two bytes after the prefix are read as a 16-bit code in the machine's byte
                // order. BitConverter throws when fewer than two bytes follow the prefix.
                ErrorCode = (en_ErrorCodes)BitConverter.ToInt16(UARTResponse.Skip(1).Take(2).ToArray(), 0);
            }
            return ErrorCode;
        }
        #endregion

        #region Time, position, language
        /// <summary>
        /// Sets the device clock to the phone's time; ResultObject: the time written.
        /// </summary>
        public async Task<UARTResponseClass> WriteTimeDateAsync()
        {
            // Now is read once, so the bytes sent and the ResultObject set below describe the same
            // instant. Milliseconds are not sent.
            DateTime Now = DateTime.Now;
            // The year goes as low byte then high byte. For 2024 (0x07E8) that is 232, then 7,
            // followed by one byte each for month, day, hour, minute and second.
            UARTResponseClass Response = await SendCommandAsync(Target.System, System_Commands.DateTime_Write, new byte[]
            {
                (byte)Now.Year, (byte)(Now.Year >> 8), (byte)Now.Month, (byte)Now.Day, (byte)Now.Hour, (byte)Now.Minute, (byte)Now.Second
            });
            if (Response.IsSuccessful)
            {
                // ResultObject is only replaced on success, so a failed write keeps whatever
                // SendCommandAsync put there.
                Response.ResultObject = Now;
            }
            return Response;
        }

        /// <summary>
        /// ResultObject: the device's time (a device whose clock was never set answers InvalidDateTime).
        /// </summary>
        public Task<UARTResponseClass> ReadDateTimeAsync()
        {
            // Rebuilds the year from the same low-then-high order WriteTimeDateAsync uses: 232 |
            // (7 << 8) = 2024. Byte values that do not form a valid date make the DateTime
            // constructor throw inside the decoder.
            return ReadAsync(Target.System, System_Commands.DateTime_Read, Data => new DateTime(Data[0] | (Data[1] << 8), Data[2], Data[3], Data[4], Data[5], Data[6]));
        }

        /// <summary>
        /// Successful when the read device time is within the tolerance of the phone's time; ResultObject: the device time.
        /// </summary>
        public Task<UARTResponseClass> CheckConnectedDeviceTimewithSmartphoneTime(UARTResponseClass ReadDateTimeResult, int ToleranceSeconds)
        {
            // The caller must pass a successful ReadDateTimeAsync result. The cast needs a
            // DateTime in ResultObject.
            DateTime DeviceTime = (DateTime)ReadDateTimeResult.ResultObject;
            // Runs synchronously and only wraps the comparison in a completed task. With
            // ToleranceSeconds 5, a device clock 3 s behind gives |−3| ≤ 5, which counts as
            // successful, while 6 s behind does not.
            return Task.FromResult(new UARTResponseClass()
            {
                IsSuccessful = Math.Abs((DeviceTime - DateTime.Now).TotalSeconds) <= ToleranceSeconds,
                ResultObject = DeviceTime,
                UARTResponse = ReadDateTimeResult.UARTResponse
            });
        }

        public CoordinatesClass CreateCoordinatesForBLEDevice(UserProject Project)
        {
            // Copies the project's clock options as they are. TransferSuccessful stays false
            // because nothing has been sent yet.
            return new CoordinatesClass()
            {
                Latitude = Project.ClockOptions.Latitude,
                Longitude = Project.ClockOptions.Longitude,
                GMT = Project.ClockOptions.GMT
            };
        }

        public Task<UARTResponseClass> WriteCoordinatesAsync(CoordinatesClass Coordinates)
        {
            List<byte> Data = new List<byte>();
            // Each coordinate is cast to a 16-bit value, two bytes each, so ints outside −32768 to
            // 32767 wrap around.
            Data.AddRange(BitConverter.GetBytes((short)Coordinates.Latitude));
            Data.AddRange(BitConverter.GetBytes((short)Coordinates.Longitude));
            // GMT is sent in minutes, rounded. For example, 5.5 h becomes 330 and −3.5 h becomes
            // −210.
            Data.AddRange(BitConverter.GetBytes((short)Math.Round(Coordinates.GMT * 60)));
            return SendCommandAsync(Target.Position, Position_Commands.Coordinates_Write, Data);
        }

        public async Task<CoordinatesClass> ReadCoordinatesAsync()
        {
            UARTResponseClass Response = await SendCommandAsync(Target.Position, Position_Commands.Coordinates_Read);
            // TransferSuccessful mirrors the response. On failure the coordinates stay 0.
            CoordinatesClass Coordinates = new CoordinatesClass() { TransferSuccessful = Response.IsSuccessful };
            if (Response.IsSuccessful)
            {
                byte[] Data = Payload(Response).ToArray();
                Coordinates.Latitude = BitConverter.ToInt16(Data, 0);
                Coordinates.Longitude = BitConverter.ToInt16(Data, 2);
                // The device's offset minutes are turned back into hours, e.g. 330 / 60.0 = 5.5,
                // the reverse of WriteCoordinatesAsync.
                Coordinates.GMT = BitConverter.ToInt16(Data, 4) / 60.0;
            }
            return Coordinates;
        }

        /// <summary>
        /// The version of the postcode table the device holds (0 when it did not answer).
        /// </summary>
        public async Task<int> ReadPLZVersionAsync()
        {
            UARTResponseClass Response = await SendCommandAsync(Target.Position, Position_Commands.PLZVersion_Read);
            // Only the first payload byte is returned (0 to 255). A real version 0 cannot be told
            // apart from no answer.
            return Response.IsSuccessful ? Payload(Response)[0] : 0;
        }

        /// <summary>
        /// ZipIndex: the project's ZIPIndex (from 1); the device keeps it from 0.
        /// </summary>
        public Task<UARTResponseClass> WritePLZAndCountryAsync(int ZipIndex, byte CountryIndex)
        {
            List<byte> Data = new List<byte>() { CountryIndex };
            // Layout: country byte, then the ZIP index as 16 bits, made 0-based here. Project
            // index 1 is sent as 0.
            Data.AddRange(BitConverter.GetBytes((short)(ZipIndex - 1)));
            return SendCommandAsync(Target.Position, Position_Commands.PLZAndCountry_Write, Data);
        }

        public async Task<PLZAndCountryClass> ReadPLZAndCountryAsync()
        {
            UARTResponseClass Response = await SendCommandAsync(Target.Position, Position_Commands.PLZAndCountry_Read);
            PLZAndCountryClass PLZAndCountry = new PLZAndCountryClass() { TransferSuccessful = Response.IsSuccessful };
            if (Response.IsSuccessful)
            {
                byte[] Data = Payload(Response).ToArray();
                PLZAndCountry.CountryIndex = Data[0];
                // The ZIP index is read from bytes 1 and 2 and left 0-based. A caller comparing it
                // with the project's ZIPIndex must add 1.
                PLZAndCountry.ZipIndex = BitConverter.ToInt16(Data, 1);
            }
            return PLZAndCountry;
        }

        public Task<UARTResponseClass> WriteSommerWinterAsync(byte SummerTime)
        {
            return SendCommandAsync(Target.System, System_Commands.SummerWinter_Write, new byte[] { SummerTime });
        }

        /// <summary>
        /// The summer time rule (SummerTimes.en_SummerTimes; 0 when the device did not answer).
        /// </summary>
        public async Task<int> ReadSummerTimesAsync()
        {
            UARTResponseClass Response = await SendCommandAsync(Target.System, System_Commands.SummerWinter_Read);
            // As with the other single-byte reads, 0 is returned both for rule 0 and for no
            // answer.
            return Response.IsSuccessful ? Payload(Response)[0] : 0;
        }

        public Task<UARTResponseClass> WriteLanguageAsync(byte Language)
        {
            return SendCommandAsync(Target.Language, Language_Commands.Language_Write, new byte[] { Language });
        }
        #endregion

        #region Switching times
        /// <summary>
        /// How many records go in one packet.
        /// </summary>
        int SWTsPerPacket => Math.Max(1, (GetCurrentMTUSize() - 3 - HeaderLength) / SWTLength);

        /// <summary>
        /// How many switching times the device holds (0 when it did not answer).
        /// </summary>
        public async Task<int> ReadUsedSWTsAsync()
        {
            UARTResponseClass Response = await SendCommandAsync(Target.SWT, SWT_Commands.UsedCount_Read);
            // The count is a 16-bit value in the first two payload bytes.
            return Response.IsSuccessful ? BitConverter.ToInt16(Payload(Response).ToArray(), 0) : 0;
        }

        /// <summary>
        /// The record the next write or read of switching times starts at.
        /// </summary>
        public Task<UARTResponseClass> WriteSWTSetIndexAsync(int Index)
        {
            return SendCommandAsync(Target.SWT, SWT_Commands.SetIndex, BitConverter.GetBytes((short)Index));
        }

        /// <summary>
        /// Reads UsedSWTs records from the device's index on and decodes them for the project (which gives the
        /// channels, so Channels is not needed again); the response is the last one read.
        /// </summary>
        public async Task<(List<SchaltzeitStructClass>, UARTResponseClass)> ReadSWTsAsync(UserProject Project, int UsedSWTs, int Channels)
        {
            List<byte> Records = new List<byte>();
            UARTResponseClass Response = new UARTResponseClass();
            // Requests records in packet-sized chunks. With UsedSWTs 5 and 2 per packet, the
            // counts asked are 2, 2 and 1. With UsedSWTs 0 nothing is sent, and an empty byte list
            // goes to the converter with a default response.
            for (int Read = 0; Read < UsedSWTs; Read += SWTsPerPacket)
            {
                // The single request byte is the number of records wanted in this chunk. Where
                // reading starts is whatever WriteSWTSetIndexAsync last set on the device.
                Response = await SendCommandAsync(Target.SWT, SWT_Commands.Read, new byte[] { (byte)Math.Min(SWTsPerPacket, UsedSWTs - Read) });
                if (!Response.IsSuccessful)
                {
                    // A failure in any chunk discards the records already collected. The failing
                    // response is returned so the caller can inspect it.
                    return (new List<SchaltzeitStructClass>(), Response);
                }
                Records.AddRange(Payload(Response));
            }
            // All payloads are joined in arrival order before decoding, so the converter sees one
            // continuous run of 8-byte records.
            return (await TranscieveConverter.ConvertListOfByteSWTsAsync(Records, Project), Response);
        }

        public Task<UARTResponseClass> WriteSWTDeleteAsync()
        {
            return SendCommandAsync(Target.SWT, SWT_Commands.Delete);
        }

        /// <summary>
        /// Writes SWTCount records (at most MaxSWTs) of Data from StartIndex on, from the device's index on.
        /// </summary>
        public async Task<UARTResponseClass> WriteSWTsAsync(byte[] Data, int StartIndex, int SWTCount, int MaxSWTs)
        {
            // MaxSWTs caps how many records go out even if SWTCount is larger.
            int Count = Math.Min(SWTCount, MaxSWTs);
            UARTResponseClass Response = new UARTResponseClass() { IsSuccessful = true };
            // The loop stops after the first failed packet and returns that response. With Count 0
            // nothing is sent, and the pre-set successful response is returned.
            for (int Written = 0; Written < Count && Response.IsSuccessful; Written += SWTsPerPacket)
            {
                int Records = Math.Min(SWTsPerPacket, Count - Written);
                // StartIndex is added to a byte offset, so it counts bytes in Data. With
                // StartIndex 0, Count 5 and 2 per packet, the slices are bytes 0–15, 16–31 and
                // 32–39.
                Response = await SendCommandAsync(Target.SWT, SWT_Commands.Write, Data.Skip(StartIndex + Written * SWTLength).Take(Records * SWTLength));
            }
            return Response;
        }

        public Task<UARTResponseClass> WriteSWT_Crc_Async(List<byte> CRC)
        {
            return SendCommandAsync(Target.SWT, SWT_Commands.Crc_Write, CRC);
        }
        #endregion

        #region Settings
        public Task<UARTResponseClass> WriteOperationModeAsync(List<byte> OperationMode)
        {
            return SendCommandAsync(Target.System, System_Commands.OperationMode_Write, OperationMode);
        }

        /// <summary>
        /// ResultObject: OperationModeClass.OperationModes.
        /// </summary>
        public Task<UARTResponseClass> ReadOperationModeAsync()
        {
            return ReadAsync(Target.System, System_Commands.OperationMode_Read, Data => (OperationModeClass.OperationModes)Data[0]);
        }

        public Task<UARTResponseClass> WriteRandomAsync(byte Random)
        {
            return SendCommandAsync(Target.System, System_Commands.Random_Write, new byte[] { Random });
        }

        /// <summary>
        /// 1 when random is on (0 when off or the device did not answer).
        /// </summary>
        public async Task<int> ReadRandomAsync()
        {
            UARTResponseClass Response = await SendCommandAsync(Target.System, System_Commands.Random_Read);
            return Response.IsSuccessful ? Payload(Response)[0] : 0;
        }

        /// <summary>
        /// Index: the cycle, 0 to 3.
        /// </summary>
        public Task<UARTResponseClass> WriteCycleAsync(Optionen.ZyklusStruct Cycle, int Index)
        {
            return SendCommandAsync(Target.System, System_Commands.Cycle_Write, new byte[]
            {
                (byte)Index, Convert.ToByte(Cycle.Aktiv),
                (byte)Cycle.Puls.Hours, (byte)Cycle.Puls.Minutes, (byte)Cycle.Puls.Seconds,
                (byte)Cycle.Pause.Hours, (byte)Cycle.Pause.Minutes, (byte)Cycle.Pause.Seconds
            });
        }

        public async Task<CycleClass> ReadCycleAsync(int Index)
        {
            // The request carries the cycle index as one byte, 0 to 3 per WriteCycleAsync.
            UARTResponseClass Response = await SendCommandAsync(Target.System, System_Commands.Cycle_Read, new byte[] { (byte)Index });
            CycleClass Cycle = new CycleClass() { TransferSuccessful = Response.IsSuccessful };
            if (Response.IsSuccessful)
            {
                List<byte> Data = Payload(Response);
                // Data[0] is not read. The fields follow the write layout, which puts the index
                // first. Only exactly 1 counts as enabled.
                Cycle.Cycle_Enabled = Data[1] == 1;
                Cycle.On_Hour = Data[2];
                Cycle.On_Minute = Data[3];
                Cycle.On_Second = Data[4];
                Cycle.Off_Hour = Data[5];
                Cycle.Off_Minute = Data[6];
                Cycle.Off_Second = Data[7];
            }
            return Cycle;
        }

        public Task<UARTResponseClass> WriteSystemAstroAsync(byte Channel, bool IsAstro)
        {
            return SendCommandAsync(Target.Position, Position_Commands.SystemAstro_Write, new byte[] { Channel, Convert.ToByte(IsAstro) });
        }

        /// <summary>
        /// ResultObject: IsAstroHelperClass.
        /// </summary>
        public Task<UARTResponseClass> ReadSystemAstroAsync(byte Channel)
        {
            // The flag is taken from Data[1]; Data[0] is not read. The channel is passed on to
            // ReadAsync with the decoder.
            return ReadAsync(Target.Position, Position_Commands.SystemAstro_Read, Data => new IsAstroHelperClass() { IsAstro = Data[1] == 1 }, Channel);
        }

        /// <summary>
        /// BlockingTimes: morning hour, minute, evening hour, minute.
        /// </summary>
        public Task<UARTResponseClass> WriteBlockingTimeAsync(List<byte> BlockingTimes)
        {
            return SendCommandAsync(Target.Position, Position_Commands.BlockingTime_Write, BlockingTimes);
        }

        /// <summary>
        /// ResultObject: AstroBlockingStructClass (minutes of the day).
        /// </summary>
        public Task<UARTResponseClass> ReadBlockingTimeAsync()
        {
            // Each pair of hour and minute bytes becomes minutes of the day. For example, 6 and 30
            // give 6 × 60 + 30 = 390.
            return ReadAsync(Target.Position, Position_Commands.BlockingTime_Read, Data => new AstroBlockingStructClass()
            {
                AstroBlockingMorning = Data[0] * 60 + Data[1],
                AstroBlockingEvening = Data[2] * 60 + Data[3]
            });
        }

        public Task<UARTResponseClass> WriteDisplaybeleuchtungTimeAsync(byte[] Time)
        {
            return SendCommandAsync(Target.Display, Display_Commands.LightTime_Write, Time);
        }

        /// <summary>
        /// ResultObject: the display light time (int).
        /// </summary>
        public Task<UARTResponseClass> ReadDisplayTimeAsync()
        {
            // The light time is a 16-bit value widened to int, so the boxed ResultObject is an
            // int.
            return ReadAsync(Target.Display, Display_Commands.LightTime_Read, Data => (int)BitConverter.ToInt16(Data.ToArray(), 0));
        }

        public Task<UARTResponseClass> WriteReturnImpulsAsync(byte[] Time)
        {
            return SendCommandAsync(Target.System, System_Commands.ReturnImpulse_Write, Time);
        }

        public Task<UARTResponseClass> WriteShutterImpulsAsync(byte[] Time)
        {
            return SendCommandAsync(Target.System, System_Commands.ShutterImpulse_Write, Time);
        }

        /// <summary>
        /// ResultObject: the return impulse time (int).
        /// </summary>
        public Task<UARTResponseClass> ReadReturnImpulsAsync()
        {
            return ReadAsync(Target.System, System_Commands.ReturnImpulse_Read, Data => (int)BitConverter.ToInt16(Data.ToArray(), 0));
        }

        /// <summary>
        /// ResultObject: the shutter impulse time (int).
        /// </summary>
        public Task<UARTResponseClass> ReadShutterImpulsAsync()
        {
            return ReadAsync(Target.System, System_Commands.ShutterImpulse_Read, Data => (int)BitConverter.ToInt16(Data.ToArray(), 0));
        }

        public Task<UARTResponseClass> WriteIsJalousieCommandAsync(byte IsJalousie)
        {
            return SendCommandAsync(Target.System, System_Commands.Jalousie_Write, new byte[] { IsJalousie });
        }

        /// <summary>
        /// ResultObject: RCOutputModeClass.en_OutputModes.
        /// </summary>
        public Task<UARTResponseClass> ReadIsJalousieAsync()
        {
            return ReadAsync(Target.System, System_Commands.Jalousie_Read, Data => (RCOutputModeClass.en_OutputModes)Data[0]);
        }

        /// <summary>
        /// Configuration: the channel, then HelperClass.GetExtInputDataForUARTWrite's bytes.
        /// </summary>
        public Task<UARTResponseClass> WriteExtInputConfigurationAsync(List<byte> Configuration)
        {
            return SendCommandAsync(Target.Input, Input_Commands.Configuration_Write, Configuration);
        }

        /// <summary>
        /// ResultObject: ExtInputChannel.
        /// </summary>
        public Task<UARTResponseClass> ReadExtInputConfigurationAsync(byte Channel)
        {
            // Data[0] is not read. The timer is a 32-bit value in bytes 4 to 7. Byte 8 is
            // reinterpreted as signed, so 255 becomes −1.
            return ReadAsync(Target.Input, Input_Commands.Configuration_Read, Data => new ExtInputChannel()
            {
                ExternalInputMode = (ExternalInputClass.en_InputMode)Data[1],
                ExternalInputFunction = (ExternalInputClass.en_InputFunction)Data[2],
                ReTrigger = (ExternalInputClass.en_Retrigger)Data[3],
                TimerTime = BitConverter.ToInt32(Data.ToArray(), 4),
                SP_Activation_Number = (sbyte)Data[8],
                StairwayOffWarning = Data[9] == 1
            }, Channel);
        }

        /// <summary>
        /// ActiveState: the channel, then 0/1.
        /// </summary>
        public Task<UARTResponseClass> WriteExtInputActiveStateAsync(List<byte> ActiveState)
        {
            return SendCommandAsync(Target.Input, Input_Commands.Active_Write, ActiveState);
        }

        public async Task<bool> ReadExtInputActiveAsync(byte Channel)
        {
            UARTResponseClass Response = await SendCommandAsync(Target.Input, Input_Commands.Active_Read, new byte[] { Channel });
            // The && means Payload is only read after a successful response. The state comes from
            // Data[1], and only 1 counts as active.
            return Response.IsSuccessful && Payload(Response)[1] == 1;
        }

        /// <summary>
        /// Tells the device the transfer was cancelled (WriteBluetoothTransferComplete: that it is complete).
        /// </summary>
        public Task<UARTResponseClass> WriteTransferCancel()
        {
            return SendCommandAsync(Target.System, System_Commands.TransferCancel);
        }

        public Task<UARTResponseClass> WriteBluetoothTransferComplete()
        {
            return SendCommandAsync(Target.System, System_Commands.TransferComplete);
        }
        #endregion

        #region Remote control: climate, sensor values, channels
        /// <summary>
        /// ValueTarget, ValueType: the two letters of the value ('T','C' comfort temperature, 'H','S' humidity ...).
        /// </summary>
        public Task<UARTResponseClass> WriteClimateSetPointAsync(byte ValueTarget, byte ValueType, float Value)
        {
            List<byte> Data = new List<byte>() { ValueTarget, ValueType };
            // The value follows the two letters, as bytes produced by the helper.
            Data.AddRange(HelperClass<List<byte>>.DecodeFloatToListOfByte(Value));
            return SendCommandAsync(Target.Remote, Remote_Commands.SetPoint_Write, Data);
        }

        public Task<UARTResponseClass> WriteClimateOffsetAsync(byte ValueTarget, byte ValueType, float Value)
        {
            List<byte> Data = new List<byte>() { ValueTarget, ValueType };
            Data.AddRange(HelperClass<List<byte>>.DecodeFloatToListOfByte(Value));
            return SendCommandAsync(Target.Remote, Remote_Commands.Offset_Write, Data);
        }

        /// <summary>
        /// ResultObject: the value (float).
        /// </summary>
        public Task<UARTResponseClass> ReadSensorValueAsync(byte ValueTarget, byte ValueType)
        {
            // The first two payload bytes are skipped before the float is decoded.
            return ReadAsync(Target.Remote, Remote_Commands.Value_Read, Data => HelperClass<float>.DecodeByteToFloat(Data.Skip(2).ToList(), false), ValueTarget, ValueType);
        }

        /// <summary>
        /// ClimateTarget 'T' (temperature) or 'H' (humidity); Data: TranscieveConverter.EncodeClimateSWT's records.
        /// </summary>
        public Task<UARTResponseClass> WriteClimateSWTsAsync(byte ClimateTarget, List<byte> Data, int Index)
        {
            List<byte> Request = new List<byte>() { ClimateTarget };
            // Layout: the target letter, the start index as 16 bits, then the caller's records
            // unchanged.
            Request.AddRange(BitConverter.GetBytes((short)Index));
            Request.AddRange(Data);
            return SendCommandAsync(Target.SWT, SWT_Commands.Climate_Write, Request);
        }

        public async Task<(List<ClimateListStructClass>, UARTResponseClass)> ReadClimateSWTsAsync(byte ClimateTarget)
        {
            UARTResponseClass Response = await SendCommandAsync(Target.SWT, SWT_Commands.Climate_Read, new byte[] { ClimateTarget });
            if (!Response.IsSuccessful)
            {
                return (new List<ClimateListStructClass>(), Response);
            }
            // The first payload byte is skipped before the records are decoded. On failure an
            // empty list comes back together with the failing response.
            return (TranscieveConverter.DecodeClimateSWT(Payload(Response).Skip(1).ToList()), Response);
        }

        /// <summary>
        /// ResultObject: whether the switching times of the target are on (bool).
        /// </summary>
        public Task<UARTResponseClass> ClimateControl_GetSWTEnableAsync(byte ClimateTarget)
        {
            // The enable flag is Data[1]; only 1 counts as on.
            return ReadAsync(Target.SWT, SWT_Commands.ClimateEnable_Read, Data => Data[1] == 1, ClimateTarget);
        }

        public Task<UARTResponseClass> ClimateControl_SetSWTEnableAsync(byte ClimateTarget, bool IsEnabled)
        {
            return SendCommandAsync(Target.SWT, SWT_Commands.ClimateEnable_Write, new byte[] { ClimateTarget, Convert.ToByte(IsEnabled) });
        }

        /// <summary>
        /// State: a switching channel 0 off, 1 on; a shutter 0 stop, 1 up, 2 down.
        /// </summary>
        public Task<UARTResponseClass> WriteRemoteChannelAsync(byte Channel, byte State)
        {
            return SendCommandAsync(Target.Remote, Remote_Commands.ChannelState_Write, new byte[] { Channel, State });
        }

        /// <summary>
        /// ResultObject: the channel's state (byte).
        /// </summary>
        public Task<UARTResponseClass> ReadRemoteChannelAsync(byte Channel)
        {
            return ReadAsync(Target.Remote, Remote_Commands.ChannelState_Read, Data => Data[1], Channel);
        }
        #endregion

        #region Equipment
        public Task<UARTResponseClass> WriteEquipmentConnectionAsync(bool Connect, int EquipmentID)
        {
            // Both values go as single bytes, the equipment id first and then 1 to connect or 0 to
            // disconnect.
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.Connection_Write, new byte[] { (byte)EquipmentID, Convert.ToByte(Connect) });
        }

        /// <summary>
        /// EquipmentData: id, DeviceDataType.en_PinCode, the PIN.
        /// </summary>
        public Task<UARTResponseClass> WriteEquipmentPincodeAsync(List<byte> EquipmentData)
        {
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.Data_Write, EquipmentData);
        }

        /// <summary>
        /// EquipmentData: id, DeviceDataType.en_Name, the name.
        /// </summary>
        public Task<UARTResponseClass> WriteEquipmentTechnicalNameAsync(List<byte> EquipmentData)
        {
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.Data_Write, EquipmentData);
        }

        /// <summary>
        /// EquipmentData: id, DeviceDataType.en_SunProtection, on, threshold (float).
        /// </summary>
        public Task<UARTResponseClass> WriteSunprotectionValueAsync(List<byte> EquipmentData)
        {
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.Data_Write, EquipmentData);
        }

        /// <summary>
        /// EquipmentData: id, DeviceDataType.en_DuskFunction, on, threshold (float).
        /// </summary>
        public Task<UARTResponseClass> WriteDuskprotectionValueAsync(List<byte> EquipmentData)
        {
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.Data_Write, EquipmentData);
        }

        /// <summary>
        /// UARTResponse: the answer [Target, Command, Length (2), id, DataType, data].
        /// </summary>
        public Task<UARTResponseClass> ReadConnectedEquipmentAsync(byte EquipmentID, byte DataType)
        {
            // The answer is returned as it came, without decoding, so the caller parses the
            // equipment data from UARTResponse.
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.Data_Read, new byte[] { EquipmentID, DataType });
        }

        /// <summary>
        /// The equipment restarts into its bootloader and advertises with the name.
        /// </summary>
        public Task<UARTResponseClass> WriteEquipmentUpdateFirmwareAsync(string BootloaderName, int EquipmentID)
        {
            // The id is sent as its low byte, followed by the bootloader name in ASCII.
            List<byte> Data = new List<byte>() { (byte)EquipmentID };
            Data.AddRange(Encoding.ASCII.GetBytes(BootloaderName));
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.FirmwareUpdate_Write, Data);
        }

        public Task<UARTResponseClass> WriteEraseDeviceAsync(byte EquipmentID)
        {
            // The single request byte identifies which equipment is erased.
            return SendCommandAsync(Target.Bluetooh_Central, Bluetooh_Central_Commands.Erase_Write, new byte[] { EquipmentID });
        }
        #endregion
    }
}
