/*
 * Turns raw advertising payload bytes into typed result objects along two paths. Device-level
 * packets, marked by a leading 0, go through DecodeData, which reads a device-type byte and then a
 * clock-type byte. Channel-level packets go through Decode_ChannelData, which switches on a
 * leading channel-type byte and fills a switch, shutter or thermostat result. The decoders consume
 * bytes from the front of the caller's list with RemoveAt, so each step reads index 0 and the
 * passed list ends up shortened. Empty or unrecognised input gives an ID of -1 or a default
 * object; only a missing clock type comes back as null.
 */
using Plugin.BLE_ProductDefines;
using Save_n_carry.Interfaces.AdvertisingInterfaces;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// Stateless helpers: every method works only on the list it is given, and the channel and mode
    /// nibble helpers at the end serve Decode_ChannelData.
    /// </summary>
    public static class AdvertisingDecoderClass
    {

        /// <summary>
        /// Decodeits Data from Advertising from Device Level on top
        /// </summary>
        /// <param name="DataToDecode"></param>
        /// <returns></returns>
        public static AdvertisingResultClasses.DecodedHybridDeviceType DecodeDeviceTypeDataFromAdvertising(List<Byte> DataToDecode)
        {
            // The ID of -1 marks "nothing decoded" for callers; a successful decode sets it to 0
            // in DecodeData.
            AdvertisingResultClasses.DecodedHybridDeviceType OkResponse = new AdvertisingResultClasses.DecodedHybridDeviceType
            {
                DecodedDataFromChannel_ID = -1
            };


            if (DataToDecode == null) return OkResponse;
            if (DataToDecode.Count == 0) return OkResponse;

            // Checked here as well as in DecodeData, so that the cast below only ever sees
            // DecodedHybridDeviceType. DecodeData would otherwise return a DefaultClass, which
            // would not cast.
            if (DataToDecode.ElementAt(0) != 0) return OkResponse; // 0 is the ID for a Device store packet

            // DecodeData removes bytes from DataToDecode, so the caller's list is shortened by one
            // or two bytes after this call.
            return (AdvertisingResultClasses.DecodedHybridDeviceType)DecodeData(DataToDecode);
        }

        /// <summary>
        /// Decodeits Data from Advertising from Channel_Level on top
        /// </summary>
        /// <param name="DataToDecode"></param>
        /// <returns></returns>
        public static IDecodedAdvertisingChannelData DecodeChannelFunctionFromAdvertising(List<Byte> DataToDecode)
        {
            // The -1 ID is returned only for null or empty input. Decode_ChannelData's own empty
            // checks return a DynAdvDataBase with its default ID instead, so this wrapper is what
            // gives callers the -1 marker.
            AdvertisingResultClasses.DynAdvDataBase OkResponse = new AdvertisingResultClasses.DynAdvDataBase
            {
                DecodedDataFromChannel_ID = -1
            };

            if (DataToDecode == null) return OkResponse;
            if (DataToDecode.Count == 0) return OkResponse;

            return Decode_ChannelData(DataToDecode);
        }



        /// <summary>
        /// Decodeits Data from Advertising into an interface
        /// In front of IDecodedAdvertisingChannelData can be either a Hybrid Clock or 
        /// An Ordinary clock
        /// </summary>
        /// <param name="DataToDecode"></param>
        /// <returns></returns>
        public static IDecodedAdvertisingClockType DecodeData(List<Byte> DataToDecode)
        {

            // The return type is the clock-type interface, so both DefaultClass and
            // DecodedHybridDeviceType can be returned from here.
            if (DataToDecode == null) return new AdvertisingResultClasses.DefaultClass();
            if (DataToDecode.Count == 0) return new AdvertisingResultClasses.DefaultClass();

            if (DataToDecode.ElementAt(0) != 0) // 0 is the ID for a Device store packet
            {
                // A non-device packet reports its leading byte as the ID, and the list is left
                // untouched.
                return new AdvertisingResultClasses.DefaultClass
                {
                    DecodedDataFromChannel_ID = DataToDecode.ElementAt(0)
                };
            }


            // Drops the packet marker so Decode_HybridDeviceType can read the device byte at index
            // 0. Example: [0,1,2] becomes [1,2].
            DataToDecode.RemoveAt(0);


            AdvertisingResultClasses.DecodedHybridDeviceType ret = new AdvertisingResultClasses.DecodedHybridDeviceType();
            ret.DecodedDataFromChannel_ID = 0;


            // For input [0] the list is now empty, so the type is en_InvalidDevice and ClockType
            // stays unset.
            BLEProductDefines.en_Hybrid_DeviceType DeviceType = Decode_HybridDeviceType(DataToDecode);
            ret.DeviceType = DeviceType;
            if (DeviceType != BLEProductDefines.en_Hybrid_DeviceType.en_InvalidDevice)
            {
                // The device byte is removed only after a valid type is found, so the clock byte
                // moves to index 0. Continuing the example, [1,2] becomes [2], which decodes as
                // SmartClock with en_DuoT1_Energy_Harvesting.
                DataToDecode.RemoveAt(0);
                // Returns null when no clock byte follows, or when the device type is not a smart
                // or radio clock.
                IDeviceClockType ClockType = Decode_HybridClockType(DataToDecode, DeviceType);
                ret.ClockType = ClockType;
            }
            return ret;
        }

        
        public static IDecodedAdvertisingChannelData Decode_ChannelData(List<Byte> DataToDecode)
        {
            if (DataToDecode == null) return new AdvertisingResultClasses.DynAdvDataBase();
            if (DataToDecode.Count == 0) return new AdvertisingResultClasses.DynAdvDataBase();
            // The leading byte selects the layout: 1 is switch, 3 is shutter, 8 is thermostat;
            // anything else falls to default.
            byte ChannelType = DataToDecode.ElementAt(0);
            switch (ChannelType)
            {
                case 1:
                    {
                        // Switch layout is [1, channel/mode byte, on byte], so at least three
                        // bytes are needed for the reads below.
                        DataToDecode.RemoveAt(0);
                        AdvertisingResultClasses.DynAdvDataSwitch switchData = new AdvertisingResultClasses.DynAdvDataSwitch();


                        switchData.function = AdvertisingResultClasses.en_ChannelFunction.en_Switch;
                        // Channel number and operation mode share one byte; both are read before
                        // it is removed.
                        switchData.DecodedDataFromChannel_ID = GetChannelNo(DataToDecode.ElementAt(0));
                        switchData.operationModes = GetOperationModes(DataToDecode.ElementAt(0));

                        DataToDecode.RemoveAt(0);
                        // BitConverter.ToBoolean treats any non-zero first byte as true, so
                        // [1,0x23,5] gives channel 3, mode value 1 and IsOn true.
                        switchData.IsOn = BitConverter.ToBoolean(DataToDecode.ToArray(), 0);
                        return switchData;
                    }
                case 3:
                    {
                        // Shutter layout is [3, channel/mode byte, state byte], the same prefix as
                        // the switch.
                        DataToDecode.RemoveAt(0);
                        AdvertisingResultClasses.DynAdvDataShutter dataShutter = new AdvertisingResultClasses.DynAdvDataShutter();

                        dataShutter.function = AdvertisingResultClasses.en_ChannelFunction.en_Shutter;
                        dataShutter.DecodedDataFromChannel_ID = GetChannelNo(DataToDecode.ElementAt(0));
                        dataShutter.operationModes = GetOperationModes(DataToDecode.ElementAt(0));

                        DataToDecode.RemoveAt(0);
                        byte shutterState = DataToDecode.ElementAt(0);
                        // 0 means neither end, 1 means up and 2 means down. Any other value
                        // matches no case and leaves IsUp and IsDown as the new object set them.
                        switch (shutterState)
                        {
                            case 0:
                                {
                                    dataShutter.IsDown = false;
                                    dataShutter.IsUp = false;
                                    break;
                                }
                            case 1:
                                {
                                    dataShutter.IsDown = false;
                                    dataShutter.IsUp = true;
                                    break;
                                }
                            case 2:
                                {
                                    dataShutter.IsDown = true;
                                    dataShutter.IsUp = false;
                                    break;
                                }
                        }

                        return dataShutter;
                    }
                case 8:
                    {
                        // The thermostat layout has no channel/mode byte, so
                        // DecodedDataFromChannel_ID keeps its default here.
                        AdvertisingResultClasses.DynAdvDataTS dataTS = new AdvertisingResultClasses.DynAdvDataTS();
                        dataTS.function = AdvertisingResultClasses.en_ChannelFunction.en_RTR;
                        // After this removal the state byte sits at index 0 and is not removed,
                        // which is why the set point below starts at Skip(1).
                        DataToDecode.RemoveAt(0);
                        dataTS.State = (ClimateState.TS_States)DataToDecode.ElementAt(0);
                        var TSstate = dataTS.State;

                        // A set point follows only in these three states. Other states return with
                        // SetPoint unset, and no further bytes are read.
                        if ((TSstate == ClimateState.TS_States.en_ProgramMode_1) ||
                            (TSstate == ClimateState.TS_States.en_ProgramMode_2) ||
                            (TSstate == ClimateState.TS_States.en_Individual))
                        {
                            // Reads the four bytes after the state byte; a list with fewer bytes
                            // after the state gives Take fewer than four.
                            dataTS.SetPoint = HelperClass<float>.DecodeByteToFloat(DataToDecode.Skip(1).Take(4).ToList(), false);
                        }

                        return dataTS;
                    }


                default:
                    {
                        // Unknown channel types report the type byte as the ID and leave the list
                        // unmodified.
                        return new AdvertisingResultClasses.DynAdvDataBase()
                        {
                            DecodedDataFromChannel_ID = DataToDecode.ElementAt(0)
                        };
                    }
            }
        }

        /// <summary>
        /// This function receives a List<byte> with Data and tryes to Decode if for  
        /// en_Hybrid_DeviceType on the Data.
        /// The function return an enum for en_Hybrid_DeviceType
        /// </summary>
        /// <param name="DataToDecode">data set which should be analyzed</param>
        /// <returns>en_Hybrid_DeviceType</returns>
        public static BLEProductDefines.en_Hybrid_DeviceType Decode_HybridDeviceType(List<byte> DataToDecode)
        {
            // Reads index 0 without removing it; DecodeData removes the byte itself afterwards.
            BLEProductDefines.en_Hybrid_DeviceType ret = BLEProductDefines.en_Hybrid_DeviceType.en_InvalidDevice;

            if (DataToDecode == null) return ret;
            if (DataToDecode.Count == 0) return ret;

            // Values 1 to 5 map to device types; 0 and anything above 5 stay en_InvalidDevice.
            switch (DataToDecode.ElementAt(0))
            {
                case 1:
                    {
                        ret = BLEProductDefines.en_Hybrid_DeviceType.en_SmartClock;
                        break;
                    }
                case 2:
                    {
                        ret = BLEProductDefines.en_Hybrid_DeviceType.en_RadioClock;
                        break;
                    }
                case 3:
                    {
                        ret = BLEProductDefines.en_Hybrid_DeviceType.en_EnOceanConfigurator;
                        break;
                    }
                case 4:
                    {
                        ret = BLEProductDefines.en_Hybrid_DeviceType.en_VoltageMeter;
                        break;
                    }
                case 5:
                    {
                        ret = BLEProductDefines.en_Hybrid_DeviceType.en_AdvertisingOnly;
                        break;
                    }
                case 0:
                default: break;
            }

            return ret;
        }
        /// <summary>
        /// This function receives a List<byte> with Data and tryes to Decode if for  
        /// en_Hybrid_ClockType on the Data.
        /// The function return an enum for en_Hybrid_ClockType
        /// </summary>
        /// <param name="DataToDecode">data set which should be analyzed</param>
        /// <returns>en_Hybrid_ClockType</returns>
        public static IDeviceClockType Decode_HybridClockType(List<byte> DataToDecode, BLEProductDefines.en_Hybrid_DeviceType DeviceType)
        {
            // Null means no clock type could be decoded: an empty list, or a device type other
            // than smart clock or radio clock.
            IDeviceClockType ret = null;

            if (DataToDecode == null) return ret;
            if (DataToDecode.Count == 0) return ret;

            // The device type comes from the caller, not from the list, and is copied into the
            // result next to the decoded clock byte.
            switch (DeviceType)
            {
                case BLEProductDefines.en_Hybrid_DeviceType.en_SmartClock:
                    {
                        ret = new AdvertisingResultClasses.ClockTypes_SC()
                        {
                            ClockType = Decode_HybridClockType_SC(DataToDecode),
                            DeviceType = DeviceType
                        };
                        break;
                    }
                case BLEProductDefines.en_Hybrid_DeviceType.en_RadioClock:
                    {
                        ret = new AdvertisingResultClasses.ClockTypes_RC()
                        {
                            ClockType = Decode_HybridClockType_RC(DataToDecode),
                            DeviceType = DeviceType
                        };
                        break;
                    }


            }

            return ret;
        }
        /// <summary>
        /// This function receives a List<byte> with Data and tryes to Decode if for  
        /// en_Hybrid_DeviceType SMART CLOCK on the Data.
        /// The function return an enum for en_Hybrid_DeviceType
        /// </summary>
        /// <param name="DataToDecode">data set which should be analyzed</param>
        /// <returns>en_Hybrid_DeviceType</returns>
        private static BLEProductDefines.en_Hybrid_ClockType_SC Decode_HybridClockType_SC(List<byte> DataToDecode)
        {
            BLEProductDefines.en_Hybrid_ClockType_SC ret = BLEProductDefines.en_Hybrid_ClockType_SC.en_NotDefiend;

            // No null or empty check here; Decode_HybridClockType has already ensured at least one
            // byte. 1 maps to battery, 2 to energy harvesting, and any other value to
            // en_NotDefiend.
            switch (DataToDecode.ElementAt(0))
            {
                case 1:
                    {
                        ret = BLEProductDefines.en_Hybrid_ClockType_SC.en_DuoT1_Battery;
                        break;
                    }
                case 2:
                    {
                        ret = BLEProductDefines.en_Hybrid_ClockType_SC.en_DuoT1_Energy_Harvesting;
                        break;
                    }
                case 0:
                default: break;
            }

            return ret;
        }
        /// <summary>
        /// This function receives a List<byte> with Data and tryes to Decode if for  
        /// en_Hybrid_DeviceType RADIO CLOCK on the Data.
        /// The function return an enum for en_Hybrid_DeviceType
        /// </summary>
        /// <param name="DataToDecode">data set which should be analyzed</param>
        /// <returns>en_Hybrid_DeviceType</returns>
        private static BLEProductDefines.en_Hybrid_ClockType_RC Decode_HybridClockType_RC(List<byte> DataToDecode)
        {
            BLEProductDefines.en_Hybrid_ClockType_RC ret = BLEProductDefines.en_Hybrid_ClockType_RC.en_NotDefiend;
            // Only 1 is recognised; 0 and every other value keep en_NotDefiend. Like the
            // smart-clock decoder, it relies on the caller's non-empty check.
            switch (DataToDecode.ElementAt(0))
            {
                case 0:
                    {
                        break;
                    }
                case 1:
                    {
                        ret = BLEProductDefines.en_Hybrid_ClockType_RC.en_DuoT1_PLUS;
                        break;
                    }


            }

            return ret;
        }



        private static int GetChannelNo(byte Data)
        {
            // Low nibble gives 0 to 15; for 0x23 the channel is 3.
            return (Data & 0x0F);
        }
        private static OperationModeClass.OperationModes GetOperationModes(byte Data)
        {
            OperationModeClass.OperationModes ret = OperationModeClass.OperationModes.en_UNKNOWN;

            try
            {
                // The high nibble minus one gives -1 to 14. For 0x23 it is 2 - 1 = 1, and a high
                // nibble of 0 gives -1 cast to the enum.
                ret = (OperationModeClass.OperationModes)(((Data >> 4) & 0x0F) - 1);
            }
            catch { }

            return ret;
        }

    }
}
