/*
 * Plain data classes for decoded Bluetooth LE advertising results, nested in one static container.
 * Device-level results pair a channel ID with a hybrid device type and an IDeviceClockType, which
 * is one of two clock classes that differ only in which clock-type enum they carry. Per-channel
 * results derive from DynAdvDataBase, which adds the channel function; subclasses add switch,
 * shutter or set-point state. Only DynAdvDataTS has logic: its State setter can overwrite
 * SetPoint.
 */
namespace Save_n_carry.Models.BluetoothLE
{
    using Plugin.BLE_ProductDefines;
    using Save_n_carry.Interfaces.AdvertisingInterfaces;
    using Save_n_carry.Models.ClimateHelper;
    using Save_n_carry.Models.Project;
    public static class AdvertisingResultClasses
    {
        /// <summary>
        /// Fallback result whose channel ID starts at -1 rather than 0 until it is set.
        /// </summary>
        public class DefaultClass : IDecodedAdvertisingClockType
        {
            /// <summary>
            /// the channel_ID for the takeover from the first step
            /// </summary>
            public int DecodedDataFromChannel_ID { get; set; } = -1;
            public DefaultClass() { }
        }

        public class DecodedHybridDeviceType : IDecodedAdvertisingClockType
        {
            /// <summary>
            /// the channel_ID for the takeover from the first step
            /// </summary>
            public int DecodedDataFromChannel_ID { get; set; }
            public BLEProductDefines.en_Hybrid_DeviceType DeviceType { get; set; }
            public IDeviceClockType ClockType { get; set; }
        }
        public class DynAdvDataBase : IDecodedAdvertisingChannelData
        {
            /// <summary>
            /// the channel_ID
            /// </summary>
            public int DecodedDataFromChannel_ID { get; set; }
            public en_ChannelFunction function { get; set; }
        }
        public class DynAdvDataSwitch : DynAdvDataBase
        {
            public bool IsOn { get; set; }
            /// <summary>
            /// Stays en_UNKNOWN unless the decoded data assigns a mode.
            /// </summary>
            public OperationModeClass.OperationModes operationModes { get; set; } = OperationModeClass.OperationModes.en_UNKNOWN;
        }
        public class DynAdvDataShutter : DynAdvDataBase
        {
            public bool IsUp { get; set; }
            public bool IsDown { get; set; }
            public OperationModeClass.OperationModes operationModes { get; set; } = OperationModeClass.OperationModes.en_UNKNOWN;
        }
        public class DynAdvDataTS : DynAdvDataBase
        {
            private ClimateState.TS_States state;

            /// <summary>
            /// NaN marks an unknown set-point; NaN never equals itself, so test it with
            /// float.IsNaN.
            /// </summary>
            public float SetPoint { get; set; } = float.NaN;
            public ClimateState.TS_States State
            {
                get
                {
                    return state;
                }
                // Assignment order matters. For building protection the setter writes the minimum
                // temperature, for boost the maximum, and for error NaN; any other state leaves
                // SetPoint as it was. Example: an initializer with SetPoint = 21 followed by State
                // = en_Boost ends with SetPoint at MaxTemperaturValue, but the reverse order keeps
                // 21.
                set
                {
                    state = value;
                    switch (state)
                    {
                        case ClimateState.TS_States.en_BuildingProtection:
                            SetPoint = (float)ClimateMinMaxValues.MinTemperaturValue;
                            break;
                        case ClimateState.TS_States.en_Boost:
                            SetPoint = (float)ClimateMinMaxValues.MaxTemperaturValue;

                            break;
                        case ClimateState.TS_States.en_Error:
                            SetPoint = float.NaN;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Clock-type holder for the SC variant; ClockTypes_RC below has the same shape but uses
        /// the RC clock-type enum.
        /// </summary>
        public class ClockTypes_SC : IDeviceClockType
        {
            public BLEProductDefines.en_Hybrid_DeviceType DeviceType { get; set; }
            public BLEProductDefines.en_Hybrid_ClockType_SC ClockType { get; set; }

        }
        public class ClockTypes_RC : IDeviceClockType
        {
            public BLEProductDefines.en_Hybrid_DeviceType DeviceType { get; set; }
            public BLEProductDefines.en_Hybrid_ClockType_RC ClockType { get; set; }

        }

        /// <summary>
        /// No member has the value 0, so an unassigned function field holds 0, which matches no
        /// named member.
        /// </summary>
        public enum en_ChannelFunction
        {
            en_Switch = 1,
            en_Dimmer = 2,
            en_Shutter = 3,
            en_ValueSender = 4,
            en_ValueDimmer=5,
            en_SceneSwitch=6,
            en_RTR=7,
            en_SENSOR_Temperature=8,
            en_SENSOR_relHumidity=9,
            en_SENSOR_Pressure=10,
            en_SENSOR_CO2=11,
            en_SENSOR_CO=12,
            en_SENSOR_Light=13,
        }
    }
}
