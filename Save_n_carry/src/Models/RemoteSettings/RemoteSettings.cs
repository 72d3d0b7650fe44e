/*
 * Defines the bindable row model for a grouped remote settings list, along with the enums that
 * name which setting a row edits and which cell view draws it. Each RemoteSettings row raises
 * PropertyChanged from its notifying setters so bound views refresh. Three extra events let other
 * code react to the switch state, the switch's enabled state and entry validity. Besides display
 * text, colours and column widths, a row carries its setting id, channel, group id, equipment and
 * a refresh timer. The toggled event fires only on a real change, while the enabled and validity
 * events fire on every assignment.
 */
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using static Save_n_carry.Models.BTDatabase.BT_Device_db;

namespace Save_n_carry.Models.RemoteSettings
{
    /// <summary>
    /// Serves only as a container for the nested types and declares no members of its own.
    /// </summary>
    public class RemoteSettingsClass 
    {
        /// <summary>
        /// Grouped list of settings rows. Settings returns the collection itself so bindings can
        /// address the rows by name.
        /// </summary>
        public class RemoteSettingsList : ObservableCollection<RemoteSettings>
        {
            /// <summary>
            /// Plain auto-property, so assigning it after the group is bound raises no change
            /// notification.
            /// </summary>
            public string GroupName { get; set; }

            public ObservableCollection<RemoteSettings> Settings
            {
                get { return this; }
            }
        }

        /// <summary>
        /// One row of the settings list. Its notifying setters assign the field first, then raise
        /// PropertyChanged, then raise any row-specific event.
        /// </summary>
        public class RemoteSettings : INotifyPropertyChanged
        {
            /// <summary>
            /// All three events pass EventArgs.Empty, so handlers must read the new state from the
            /// sender row.
            /// </summary>
            public event EventHandler SwitchToggledChanged;
            public event EventHandler SwitchEnabledChanged;
            public event EventHandler EntryValidChanged;

            /// <summary>
            /// The text fields start empty rather than null, so a new row shows blank text.
            /// </summary>
            private string _ItemLabel = string.Empty, _ItemValue = string.Empty, _SecondItemValue = string.Empty;
            private MyLayoutOptions _ItemValue_Alignment;
            private bool _IsSwitchToggeld;
            private int _CursorPosition;
            /// <summary>
            /// The IsSwitchToggeld setter does not touch this flag or LastToggleState, so both
            /// change only when outside code assigns them.
            /// </summary>
            public bool NeedToSendNewToggleState { get; set; } = true;
            private bool _IsSwitchEnabled = true, _IsSwitchCellVisible = true, _IsEntryValid = true;
            /// <summary>
            /// The value colour is read from the OEM settings when the row is created, so later OEM
            /// changes do not reach rows that already exist.
            /// </summary>
            private Color _ItemLabelColor = Color.Black, _ItemValueColor = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);
            /// <summary>
            /// One star lets the value column take the width left over after fixed columns.
            /// </summary>
            private GridLength gridWidth_ItemValue = new GridLength(1, GridUnitType.Star);
            /// <summary>
            /// The second value column is zero wide by default, so it is hidden until a width is
            /// assigned.
            /// </summary>
            private GridLength gridWidth_SecondItemValue = new GridLength(0, GridUnitType.Absolute);
            /// <summary>
            /// Starts as a freshly constructed instance rather than null.
            /// </summary>
            private EquipmentDeviceStruct _Equipment = new EquipmentDeviceStruct();
            public string ItemLabel
            {
                get
                {
                    return _ItemLabel;
                }
                set
                {
                    _ItemLabel = value;
                    // The name is passed explicitly instead of relying on the CallerMemberName
                    // default, so renaming a property means changing this string too or its
                    // binding stops refreshing.
                    this.OnPropertyChanged("ItemLabel");
                }
            }

            public string ItemValue
            {
                get
                {
                    return _ItemValue;
                }
                set
                {
                    _ItemValue = value;
                    this.OnPropertyChanged("ItemValue");
                }
            }

            public string SecondItemValue
            {
                get
                {
                    return _SecondItemValue;
                }
                set
                {
                    _SecondItemValue = value;
                    this.OnPropertyChanged("SecondItemValue");
                }
            }

            public MyLayoutOptions ItemValue_Alignment
            {
                get
                {
                    return _ItemValue_Alignment;
                }
                set
                {
                    _ItemValue_Alignment = value;
                    this.OnPropertyChanged("ItemValue_Alignment");
                }
            }

            /// <summary>
            /// Defaults to the first view member (1) rather than the non-member 0.
            /// </summary>
            public en_RemoteSettingsViews ViewItem { get; set; } = en_RemoteSettingsViews.en_MyTextCellView;

            public bool LastToggleState { get; set; }

            public bool IsSwitchToggeld
            {
                get
                {
                    return _IsSwitchToggeld;
                }
                set
                {
                    // Setting the same value returns early, so SwitchToggledChanged fires only on
                    // a real change and cannot loop back through a handler that sets the value
                    // again.
                    if (_IsSwitchToggeld == value)
                        return;
        
                    _IsSwitchToggeld = value;
                    this.OnPropertyChanged("IsSwitchToggeld");
                    // Raised after PropertyChanged, so handlers run once bound views have already
                    // been told of the new value.
                    SwitchToggledChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public bool IsSwitchEnabled
            {
                get
                {
                    return _IsSwitchEnabled;
                }
                // Unlike IsSwitchToggeld, every assignment raises its events, even when the value
                // does not change.
                set
                {
                    _IsSwitchEnabled = value;
                    this.OnPropertyChanged("IsSwitchEnabled");
                    // A handler that assigns IsSwitchEnabled again re-enters this setter, because
                    // there is no equality check here.
                    SwitchEnabledChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public bool IsSwitchCellVisible
            {
                get
                {
                    return _IsSwitchCellVisible;
                }
                set
                {
                    // Raises only PropertyChanged and no row-specific event.
                    _IsSwitchCellVisible = value;
                    this.OnPropertyChanged("IsSwitchCellVisible");
                }
            }

            public int CursorPosition
            {
                get
                {
                    return _CursorPosition;
                }
                set
                {
                    _CursorPosition = value;
                    this.OnPropertyChanged("CursorPosition");
                }
            }

            public bool IsEntryValid
            {
                get
                {
                    return _IsEntryValid;
                }
                // Fires EntryValidChanged on every assignment, whether or not the value changed.
                set
                {
                    _IsEntryValid = value;
                    this.OnPropertyChanged("IsEntryValid");
                    // Raised after the field and PropertyChanged are updated, so a handler reading
                    // IsEntryValid sees the new value.
                    EntryValidChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// The label colour starts as fixed black, unlike the value colour, which comes from
            /// the OEM settings.
            /// </summary>
            public Color ItemLabelColor
            {
                get
                {
                    return _ItemLabelColor;
                }
                set
                {
                    _ItemLabelColor = value;
                    this.OnPropertyChanged("ItemLabelColor");
                }
            }

            public Color ItemValueColor
            {
                get
                {
                    return _ItemValueColor;
                }
                set
                {
                    _ItemValueColor = value;
                    this.OnPropertyChanged("ItemValueColor");
                }
            }

            public GridLength GridWidth_ItemValue
            {
                get
                {
                    return gridWidth_ItemValue;
                }
                set
                {
                    gridWidth_ItemValue = value;
                    this.OnPropertyChanged("GridWidth_ItemValue");
                }
            }

            /// <summary>
            /// For example, giving this column 1 star next to the value column's 1 star would split
            /// their shared width in half.
            /// </summary>
            public GridLength GridWidth_SecondItemValue
            {
                get
                {
                    return gridWidth_SecondItemValue;
                }
                set
                {
                    gridWidth_SecondItemValue = value;
                    this.OnPropertyChanged("GridWidth_SecondItemValue");
                }
            }

            public EquipmentDeviceStruct Equipment
            {
                get
                {
                    return _Equipment;
                }
                set
                {
                    _Equipment = value;
                    this.OnPropertyChanged("Equipment");
                }
            }

            /// <summary>
            /// Defaults to en_undefined (0) when a row never sets it.
            /// </summary>
            public en_Settings ItemSettings { get; set; }

            public en_Channel Channel { get; set; }

            /// <summary>
            /// Each row constructs its own timer when it is created.
            /// </summary>
            public CancelableTimer RefreshTimer { get; set; } = new CancelableTimer();

            public int GroupID { get; set; }

            /// <summary>
            /// Raises no PropertyChanged, so a view bound to it does not refresh when code assigns
            /// it.
            /// </summary>
            public double GradientSliderValue { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Does nothing when there are no subscribers. Every setter in this class passes its
            /// property name explicitly.
            /// </summary>
            private void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The members are numbered implicitly from 0. Inserting or reordering a member shifts the
        /// numbers of everything after it.
        /// </summary>
        public enum en_Settings
        {
            /// <summary>
            /// Used as the default, so a row whose setting id was never assigned reads as
            /// en_undefined.
            /// </summary>
            en_undefined = 0,
            //global
            en_technicalName,
            en_friendlyName,
            en_PinCode,
            en_KNXAdress,
            en_SoftwareRevision,
            en_FactoryReset,
            en_Project,

            //channel
            en_ChannelVisibility,
            /// <summary>
            /// Counting from en_undefined = 0, this member is 9, and en_ChannelName below is also
            /// 9.
            /// </summary>
            en_ChannelFriendlyName,
            en_SWTActive,
            en_RandomActive,
            en_AdvancedSettings,
            en_SunProtectionSwitch,
            en_DuskFunctionSwitch,
            en_DisconnectItem,
            en_SunProtectionValue,
            en_DuskFunctionValue,

            /// <summary>
            /// Each cycle takes three consecutive members: Cycle_1 is 18 with pulse 19 and pause
            /// 20, and Cycle_2 is 21. The blocks stay three apart only while their members stay
            /// together in this order.
            /// </summary>
            en_Cycle_1,
            en_Cycle1_Pulse,
            en_Cycle1_Pause,

            en_Cycle_2,
            en_Cycle2_Pulse,
            en_Cycle2_Pause,

            en_Cycle_3,
            en_Cycle3_Pulse,
            en_Cycle3_Pause,

            en_Cycle_4,
            en_Cycle4_Pulse,
            en_Cycle4_Pause,

            en_SummerWinter,

            en_PosMethod,
            en_PosMethod_Latitude,
            en_PosMethod_Longitude,
            en_PosMethod_TimeZone,
            en_PosMethod_Country,
            en_PosMethod_Zip,


            en_NotEarlierThan,
            en_NotLaterThan,
            en_Runtime,
            en_ReturnImpuls,
            en_Outputfunction,
            en_ExtInput,
            en_ClockLanguage,
            en_DisplayLightTime,

            en_ChannelFunction_A,
            en_ChannelFunction_B,
            en_ChannelFunction_C,
            en_ChannelFunction_D,

            en_Equipment_Position1,
            en_Equipment_Position2,
            en_Equipment_Position3,
            en_Equipment_Position4,
            en_Equipment_Sensor_Outside,
            en_Equipment_Sensor_Inside,

            en_DeviceTime,
            en_ProjectTemperature,
            en_ProjectHumidity,
            en_SWTTemperatur_Active,
            en_SWTHumidity_Active,
            en_ClimateTempVisibility,
            en_ClimateHumidityVisibility,
            en_ClimateTempKomfortValue,
            en_ClimateTempECOValue,
            en_ClimateHumidityThersholdValue,
            en_ClimateTempOffsetValue,
            en_ClimateHumidityOffsetValue,
            en_ChannelFriendlyNameCombined,
            en_AstroDataPage,
            // Other names the app uses for the members above.
            en_ChannelName = en_ChannelFriendlyName,
            en_ChannelName_All = en_ChannelFriendlyNameCombined
        }

        /// <summary>
        /// Numbering starts at 1, so default(en_RemoteSettingsViews) is not a member. It falls to
        /// the default case in RemoteSettingsTemplateSelector.
        /// </summary>
        public enum en_RemoteSettingsViews
        {
            /// <summary>
            /// 0x1 is simply 1. The members after it continue at 2, 3 and so on up to en_Seperator
            /// at 14.
            /// </summary>
            en_MyTextCellView = 0x1,
            en_MyBottonCellView,
            en_MySwitchCellView,
            en_MyOpertingModeCellView,
            en_MyRandomCellView,
            en_MySecondaryTextCell,
            en_MySecondaryEntryCell,
            en_MyCycleSwitchCell,
            en_MyCycleEntryCell,
            en_MyTwoValuesTextCell,
            en_BatteryCellView,
            en_MySoftwareValuesTextCell,
            en_MyCenteredHeadline,
            en_Seperator
        }
    }
}
