/*
 * Builds the RemoteSettings rows that a remote-device settings list shows, and runs the dialogs
 * and slider pop-ups that change those settings. The Create_ methods only build rows: each pairs a
 * localized label with an en_Settings key, a value text and a cell view type, and a null label
 * resource becomes an empty string. The Change methods take such a row and the connected BLEDevice
 * and show a BTKonfiguration page. When the page succeeds, they write to the device where needed,
 * persist and reload BT_DeviceSettings, update the row's ItemValue and may raise one of the static
 * events. OpenProjectPage maps the device type to a project page and pushes it, guarded by the
 * shared OpenPageInProgress flag.
 */
using AppLanguages;
using Plugin.Clocks;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.Views.MasterDetailPages;
using Save_n_carry.Views.RCPopUpPages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Save_n_carry.Models.BTDatabase.BT_Device_db;

namespace Save_n_carry.Models.Helper
{
    /// <summary>
    /// The class is static, so the three events and OpenPageInProgress are shared by all callers
    /// and all devices. A subscriber therefore receives every change, whichever settings page
    /// triggered it, and has to use the sender to tell rows apart.
    /// </summary>
    public static class StandardSettingsHelper
    {
        #region Zeitumstellung Sommerzeit/Winterzeit

        #region create listitem
        /// <summary>
        /// Daylight-saving row: the enum is shown as the display text from OptionsToUIConverter in
        /// a plain text cell keyed en_SummerWinter.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_SummerTime(SummerTimes.en_SummerTimes en_Summer)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Options.Localization.Options_TextSommerWinter is not null ? AppResources.Options.Localization.Options_TextSommerWinter : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_SummerWinter,
                ItemValue = OptionsToUIConverter.DecodeEnumSommerWinterToString(en_Summer),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        #endregion create listitem

        #endregion Zeitumstellung Sommerzeit/Winterzeit

        #region Extension
        /// <summary>
        /// Raised by ChangeFriendlyName after the new name is persisted and reloaded. The sender is
        /// the new friendly name string, not the settings row.
        /// </summary>
        public static event EventHandler FriendlyNameChangedEvent;
        /// <summary>
        /// Raised by ChangeChannelName after the database update. The sender is the edited
        /// RemoteSettings row, whose ItemValue already holds the new channel name.
        /// </summary>
        public static event EventHandler ChannelFriendlyNameChanged;
        /// <summary>
        /// Raised by ChangeChannelVisibility after the database update. The sender is the row,
        /// carrying its final switch state, label color and channel name.
        /// </summary>
        public static event EventHandler ChannelVisibiliytChanged;
        /// <summary>
        /// Row for the external input. ItemValue holds the generic localized settings text rather
        /// than a stored setting value.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_ExtInput()
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.RC_Localization.Localization.extInputLabel is not null ? AppResources.RC_Localization.Localization.extInputLabel : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_ExtInput,
                ItemValue = AppResources.Localization.Settings is not null ? AppResources.Localization.Settings : "",
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        /// <summary>
        /// Open selected Project Page
        /// </summary>
        /// <param name="_ConnectedDevice"></param>
        public async static void OpenProjectPage(BLEDevice _ConnectedDevice, RemoteSettingsClass.en_Settings ProjectType = RemoteSettingsClass.en_Settings.en_Project)
        {
            // Without an underlying BLE device object, nothing is opened and the progress flag is
            // left as it was.
            if (_ConnectedDevice.myBLEDevice is null)
            {
                return;
            }

            // A call that arrives while an earlier one is still awaiting PushAsync returns at
            // once, so two quick calls push only one page.
            if (OpenPageInProgress)
            {
                return;
            }

            OpenPageInProgress = true;

            if (_ConnectedDevice.GetCurrentMTUSize() != 247)
            {
                _ConnectedDevice.SetMTUSize(247);
            }

            // The project is always a fresh temporary UserProject built from the device struct. It
            // is not looked up among saved projects.
            UserProject MyProject = CreateTempProjectForSettingsOrPojectPage(_ConnectedDevice.BLEDeviceStruct);

            RemoteDeviceProjectClass RemoteDevice = new RemoteDeviceProjectClass
            {
                IsRemoteProject = true,
                CurrentBLEDevice = _ConnectedDevice,
                CurrentBLEDeviceStruct = _ConnectedDevice.BLEDeviceStruct
            };

            MyProject.IsRemoteProject = true;

            // Bundles the temporary project and the remote device for the page constructors. The
            // name dialog is switched off for the start of the page.
            ViewModelHelperClass ViewModelHelper = new()
            {
                Project = MyProject,
                ShowChangeNameDialogAtStart = false,
                RemoteDevice = RemoteDevice
            };

            Xamarin.Forms.Page MyPage = null;

            // The device type decides the page: typ1 gets the project detail page, typ2 the RC
            // detail page, and typ3, typ4 or typ5 a climate page. The checks run in this order, so
            // if a struct matched several types, the first match wins.
            if (ClockTypeCheckerClass.CheckIfEA_TypeIsOf(_ConnectedDevice.BLEDeviceStruct, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.typ1))
            {
                MyPage = new MasterDetailProjectDetail(ViewModelHelper);

            }
            else if (ClockTypeCheckerClass.CheckIfEA_TypeIsOf(_ConnectedDevice.BLEDeviceStruct, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.typ2))
            {
                MyPage = new MasterDetailProjectRCDetail(ViewModelHelper);
            }
            else if (ClockTypeCheckerClass.CheckIfEA_TypeIsOf(_ConnectedDevice.BLEDeviceStruct, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.typ3)
                || ClockTypeCheckerClass.CheckIfEA_TypeIsOf(_ConnectedDevice.BLEDeviceStruct, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.typ5)
                || ClockTypeCheckerClass.CheckIfEA_TypeIsOf(_ConnectedDevice.BLEDeviceStruct, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.typ4))
            {
                // For climate devices, only the temperature and humidity project types produce a
                // page. The default en_Project leaves MyPage null, so a typ4 device opened with
                // the default argument pushes nothing.
                switch (ProjectType)
                {
                    case RemoteSettingsClass.en_Settings.en_ProjectTemperature:
                        MyPage = new MasterDetailClimateProjectView(ViewModelHelper, ClimateHelper.ClimateModesClass.ClimateModes.en_Temperatur);
                        break;
                    case RemoteSettingsClass.en_Settings.en_ProjectHumidity:
                        MyPage = new MasterDetailClimateProjectView(ViewModelHelper, ClimateHelper.ClimateModesClass.ClimateModes.en_Humidity);
                        break;
                    default:
                        break;
                }
            }

            // This path is reached for unmatched device types and unmatched climate project types.
            // The flag is cleared here so that later calls are not blocked.
            if (MyPage is null)
            {
                OpenPageInProgress = false;
                return;
            }

            // The pushed page shows no navigation bar. The flag is cleared only after the push has
            // completed, which keeps repeated calls out during the animation.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(MyPage, false);
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(MyPage);
            OpenPageInProgress = false;
        }

        /// <summary>
        /// Shared by every OpenProjectPage call. It is set before the page is built and cleared on
        /// both return paths that follow.
        /// </summary>
        private static bool OpenPageInProgress = false;

        /// <summary>
        /// Create temp Projet (only for new Connetcion)
        /// </summary>
        /// <param name="_BLEDeviceStruct"></param>
        /// <returns></returns>
        private static UserProject CreateTempProjectForSettingsOrPojectPage(BLEDeviceStruct _BLEDeviceStruct)
        {
            (string ClockName, Plugin.Clocks.ClockFunctions.en_ClockfunctionType ClockType) MyTriple = HelperClass<string>.ConvertBLEDeviceStructToClock(_BLEDeviceStruct);

            // Clock name and clock type come from the device struct. The type enum is passed to
            // the UserProject constructor as its int value, and the project is always named
            // Remote_Temp.
            return new UserProject(MyTriple.ClockName, (int)MyTriple.ClockType)
            {
                ProjectName = "Remote_Temp",
                IsRemoteProject = true
            };
        }

        /// <summary>
        /// Creates the FriendlyName for List
        /// </summary>
        /// <param name="FriendlyName"></param>
        /// <returns></returns>
        public static RemoteSettingsClass.RemoteSettings CreateFriendlyName(string FriendlyName)
        {
            // Text row keyed en_friendlyName that shows the name as passed. ChangeFriendlyName
            // later replaces ItemValue with the edited name.
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Localization.Gerätename is not null ? AppResources.Localization.Gerätename : "",
                ItemValue = FriendlyName,
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = RemoteSettingsClass.en_Settings.en_friendlyName
            };
        }

        /// <summary>
        /// Creates the TechnicalName for List
        /// </summary>
        /// <param name="TechnicalName"></param>
        /// <returns></returns>
        public static RemoteSettingsClass.RemoteSettings CreateTechnicalName(string TechnicalName)
        {
            // Text row keyed en_technicalName that shows the given text unchanged.
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Localization.DeviceNumber is not null ? AppResources.Localization.DeviceNumber : "",
                ItemValue = TechnicalName,
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = RemoteSettingsClass.en_Settings.en_technicalName
            };
        }

        /// <summary>
        /// Creates the For FriendlyName for List
        /// </summary> 
        /// <param name="ChannelSetting"></param>
        /// <param name="CombinedChannel"></param>
        /// <returns></returns>
        public static RemoteSettingsClass.RemoteSettings CreateChannel_FriendlyName(bt_device_ChannelSettings ChannelSetting, bool CombinedChannel = false)
        {
            // A combined row uses the all-channels label. A single row joins the Kanal resource, a
            // space and the channel letter from GetChannel_Short, so Channel_C yields the Kanal
            // text followed by " C".
            string _ChannellLabel = CombinedChannel ? AppResources.Localization.BT_Remote_ChannelName is not null ? AppResources.Localization.BT_Remote_ChannelName : "" : (AppResources.Localization.Kanal + " " + GetChannel_Short(ChannelSetting.Channel));
            string _ItemValue = ChannelSetting.User_ChannelName;

            // Channel is set in both cases so that the change handlers can find the matching
            // channel setting; a combined row carries the channel of the setting that was passed
            // in. The key en_ChannelName_All or en_ChannelName tells the two kinds of row apart.
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = _ChannellLabel is not null ? _ChannellLabel : "",
                ItemValue = _ItemValue,
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = CombinedChannel ? RemoteSettingsClass.en_Settings.en_ChannelName_All : RemoteSettingsClass.en_Settings.en_ChannelName,
                Channel = ChannelSetting.Channel
            };
        }

        /// <summary>
        /// Maps a channel to its letter. Any value outside A to D falls back to "A", so the result
        /// is never null or empty.
        /// </summary>
        private static string GetChannel_Short(BT_Device_db.en_Channel Channel)
        {
            string Short_Channel;

            switch (Channel)
            {
                case BT_Device_db.en_Channel.Channel_A:
                    Short_Channel = "A"; break;
                case BT_Device_db.en_Channel.Channel_B:
                    Short_Channel = "B"; break;
                case BT_Device_db.en_Channel.Channel_C:
                    Short_Channel = "C"; break;
                case BT_Device_db.en_Channel.Channel_D:
                    Short_Channel = "D"; break;
                default:
                    Short_Channel = "A"; break;
            }
            return Short_Channel;
        }

        /// <summary>
        /// Creates the Cell for sperzeit toggle
        /// </summary>
        /// <param name="ChannelSetting"></param>
        /// <returns></returns>
        public static RemoteSettingsClass.RemoteSettings CreateChannel_VisibleItem(bt_device_ChannelSettings ChannelSetting)
        {
            // The label color mirrors the active state: the disable color for an inactive channel
            // and the OEM background color for an active one. ChangeChannelVisibility applies the
            // same rule when the switch changes.
            Xamarin.Forms.Color ItemColor = OEMModel.DisableColor;

            if (ChannelSetting.ChannelActiveState)
            {
                ItemColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
            }

            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Localization.BT_Remote_Sichtbar is not null ? AppResources.Localization.BT_Remote_Sichtbar : "",
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySwitchCellView,
                ItemSettings = RemoteSettingsClass.en_Settings.en_ChannelVisibility,
                Channel = ChannelSetting.Channel,
                IsSwitchToggeld = ChannelSetting.ChannelActiveState,
                ItemLabelColor = ItemColor,
            };
        }

        /// <summary>
        /// IsSwitchEvent says whether the switch itself has already changed IsSwitchToggeld. For
        /// other triggers the method flips the value first. In both cases the label color, the
        /// channel record, the database and the event follow the final switch state.
        /// </summary>
        public static async Task ChangeChannelVisibility(RemoteSettingsClass.RemoteSettings value, BLEDeviceStruct _BLEDeviceStruct, bool IsSwitchEvent = false)
        {
            if (!IsSwitchEvent)
            {
                value.IsSwitchToggeld = !value.IsSwitchToggeld;
            }

            if (value.IsSwitchToggeld)
            {
                value.ItemLabelColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
            }
            else
            {
                value.ItemLabelColor = OEMModel.DisableColor;
            }

            // The channel record is found by the row's Channel in the in-memory device settings
            // and changed in place. Afterwards the whole settings object is written to the
            // database.
            bt_device_ChannelSettings MyChannel = _BLEDeviceStruct.BT_DeviceSettings.ChannelSettings.FirstOrDefault(channel => channel.Channel == value.Channel);
            MyChannel.ChannelActiveState = value.IsSwitchToggeld;
            // ItemValue is refreshed with the channel's user name so that the row shows the
            // current name next to the switch.
            value.ItemValue = MyChannel.User_ChannelName;

            await BTKonfiguration.UpdateDeviceInDataBase(_BLEDeviceStruct.BT_DeviceSettings);
            // The event is raised only after the database write has finished, with the row as
            // sender.
            ChannelVisibiliytChanged?.Invoke(value, EventArgs.Empty);
        }

        /// <summary>
        /// Text row keyed en_PinCode that shows the PIN as passed. ChangePinCode edits this value.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings CreatePinCode(string PinCode)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Localization.PinCode is not null ? AppResources.Localization.PinCode : "",
                ItemValue = PinCode,
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = RemoteSettingsClass.en_Settings.en_PinCode
            };
        }

        /// <summary>
        /// Returns string.Empty when there is no underlying BLE device. Otherwise the name is read
        /// from the device.
        /// </summary>
        public async static Task<string> GetTechnicalNameAsync(BLEDevice device)
        {
            if (device.myBLEDevice is null)
            {
                return string.Empty;
            }

            // Hybrid EA36 devices with software revision 130 or lower are read with the
            // synchronous ReadBLEDeviceName. Newer revisions and all other devices use the async
            // read.
            if (ClockTypeCheckerClass.CheckForHybrid_EA36_XX(device.BLEDeviceStruct))
            {
                if (device.SoftwareRevision <= 130)
                {
                    return device.ReadBLEDeviceName();
                }
            }

            return await device.ReadBLEDeviceNameAsync();
        }

        public async static Task ChangeDeviceNumber(BLEDevice device, RemoteSettingsClass.RemoteSettings SettingsItem)
        {
            (string ClockName, string ClockNumber) = HelperClass<string>.GetClockNameAndClockNumber(device.BLEDeviceStruct);
            // The dialog's initial entry defaults to "0000". When the row has text, four
            // characters are taken from it, and the regex check below resets anything that is not
            // four digits back to "0000".
            string EntryData = "0000"; if (!(SettingsItem.ItemValue == string.Empty)) { string Unwanted = HelperClass<string>.RemoveUnwantedElements(SettingsItem.ItemValue); EntryData = SettingsItem.ItemValue.Substring((Unwanted.Length - 4), 4); }
            // The pattern accepts exactly four characters, each 0 to 9. For example, "0417"
            // passes, while "04A7" or "417" is replaced by "0000".
            var regex = new System.Text.RegularExpressions.Regex("^([0-9]|9)([0-9]|9)([0-9]|9)([0-9]|9)$");                                                         //Nur Zahlen ... Regex Überprüfung
            if (!regex.IsMatch(EntryData)) { EntryData = "0000"; }

            (bool IsResultOK, bt_device_table _BT_device_table) ShowConfigResult = await BTKonfiguration.ShowConfigurationPage(new List<BTKonfiguration.BTKonfigurations>(){
                new()
                {
                    // The device-number page gets the clock name as a fixed prefix and the
                    // four-character number as the editable entry. A null clock name becomes an
                    // empty prefix.
                    ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENUMBER,
                    EntryPreFix = ClockName is not null ? ClockName : "",
                    EntryValue = EntryData
                }}, device.BLEDeviceStruct, device, true);

            // A cancelled or failed dialog leaves the device, the database and the row unchanged.
            if (!ShowConfigResult.IsResultOK)
            {
                return;
            }

            bt_device_table _bt_device_table = ShowConfigResult.Item2;

            // An empty number from the dialog changes nothing. Otherwise the number is
            // upper-cased, so "ab12" becomes "AB12", stored in the settings, and written to the
            // device as its BLE name in the form clock name plus number.
            if (_bt_device_table.technicalName.Length > 0)
            {
                _bt_device_table.technicalName = _bt_device_table.technicalName.ToUpper();
                device.BLEDeviceStruct.BT_DeviceSettings.technicalName = _bt_device_table.technicalName;
                string NewDeviceNumberString = ClockName + _bt_device_table.technicalName;
                device.WriteBLEDeviceName(NewDeviceNumberString);

                // The settings are persisted first and then reloaded: BT_DeviceSettings is
                // replaced by the object read back from the database, so later code works on the
                // stored state.
                await device.BLEDeviceStruct.BT_DeviceSettings.UpdateDatabaseForDevice();
                device.BLEDeviceStruct.BT_DeviceSettings = await device.BLEDeviceStruct.GetUpdatedDatabaseForDevice();

                // The row shows the full written name, prefix included, not just the four
                // characters.
                SettingsItem.ItemValue = NewDeviceNumberString;
            }
        }

        public async static Task ChangeFriendlyName(BLEDevice device, RemoteSettingsClass.RemoteSettings SettingsItem)
        {
            (bool IsResultOK, bt_device_table _BT_device_table) DeviceNameResult = await BTKonfiguration.ShowConfigurationPage(new List<BTKonfiguration.BTKonfigurations>(){
                new()
                {
                    // The dialog starts from the row's current text, with a null value becoming
                    // empty, under the localized device-name headline.
                    ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENAME,
                    EntryHeadline = AppResources.Localization.Gerätename is not null ? AppResources.Localization.Gerätename : "",
                    EntryValue = SettingsItem.ItemValue is not null ? SettingsItem.ItemValue : ""
                }}, device.BLEDeviceStruct, device, true);

            // On cancel, nothing is stored and no event is raised.
            if (!DeviceNameResult.IsResultOK)
            {
                return;
            }

            // Assign, persist and then reload, in the same order as ChangeDeviceNumber and
            // ChangePinCode.
            device.BLEDeviceStruct.BT_DeviceSettings.friendlyName = DeviceNameResult._BT_device_table.friendlyName;
            await device.BLEDeviceStruct.BT_DeviceSettings.UpdateDatabaseForDevice();
            device.BLEDeviceStruct.BT_DeviceSettings = await device.BLEDeviceStruct.GetUpdatedDatabaseForDevice();

            // The event fires before the row's ItemValue changes. A handler that reads the row
            // instead of the sender therefore still sees the old name.
            FriendlyNameChangedEvent?.Invoke(DeviceNameResult._BT_device_table.friendlyName, EventArgs.Empty);
            SettingsItem.ItemValue = DeviceNameResult._BT_device_table.friendlyName;
        }

        public async static Task ChangePinCode(BLEDevice device, RemoteSettingsClass.RemoteSettings SettingsItem)
        {
            (bool IsResultOK, bt_device_table _BT_device_table) DevicePinCodeResult = await BTKonfiguration.ShowConfigurationPage(new List<BTKonfiguration.BTKonfigurations>(){
                new()
                {
                    // The PIN dialog starts from the row's current value under the localized PIN
                    // headline.
                    ConfigPage = BTKonfiguration.en_BTKonfigurations.en_PINCODE,
                    EntryHeadline = AppResources.Localization.PinCode is not null ? AppResources.Localization.PinCode : "",
                    EntryValue = SettingsItem.ItemValue is not null ? SettingsItem.ItemValue : "",
                }}, device.BLEDeviceStruct, device, true);

            if (!DevicePinCodeResult.IsResultOK)
            {
                return;
            }

            // The PIN reaches the settings and the database only after the device reports the
            // write as successful.
            if ((await device?.WritePinCodeAsync(DevicePinCodeResult._BT_device_table.PinCode)).IsSuccessful)
            {
                device.BLEDeviceStruct.BT_DeviceSettings.PinCode = DevicePinCodeResult._BT_device_table.PinCode;

                await device.BLEDeviceStruct.BT_DeviceSettings.UpdateDatabaseForDevice();
                device.BLEDeviceStruct.BT_DeviceSettings = await device.BLEDeviceStruct.GetUpdatedDatabaseForDevice();
            }

            SettingsItem.ItemValue = DevicePinCodeResult._BT_device_table.PinCode;
        }

        public async static Task ChangeChannelName(BLEDevice device, RemoteSettingsClass.RemoteSettings value, bool IsCombinedChannel = false)
        {
            (bool IsResultOK, bt_device_table _BT_device_table) KonfigurationResult = await BTKonfiguration.ShowConfigurationPage(new List<BTKonfiguration.BTKonfigurations>(){
                new()
                {
                    // The headline is the row's label, so a single channel shows its own channel
                    // label and a combined row shows the all-channels label.
                    ConfigPage = BTKonfiguration.en_BTKonfigurations.en_CHANNELNAME,
                    EntryHeadline = value.ItemLabel is not null ? value.ItemLabel : "",
                    EntryValue = value.ItemValue is not null ? value.ItemValue : ""
                }}, device.BLEDeviceStruct, device, true);

            if (!KonfigurationResult.IsResultOK)
            {
                return;
            }

            // The dialog returns the entered channel name in the friendlyName field of the table,
            // and that text becomes the row's new value.
            value.ItemValue = KonfigurationResult._BT_device_table.friendlyName;

            // A combined row copies the same name to every channel in the settings. Otherwise,
            // only the channel matching the row's Channel is renamed.
            if (IsCombinedChannel)
            {
                device.BLEDeviceStruct.BT_DeviceSettings.ChannelSettings.ForEach(channel => channel.User_ChannelName = value.ItemValue);
            }
            else
            {
                device.BLEDeviceStruct.BT_DeviceSettings.ChannelSettings.FirstOrDefault(channel => channel.Channel == value.Channel).User_ChannelName = value.ItemValue;
            }
            // One database write covers both cases, and the event follows it with the row as
            // sender.
            await BTKonfiguration.UpdateDeviceInDataBase(device.BLEDeviceStruct.BT_DeviceSettings);

            ChannelFriendlyNameChanged?.Invoke(value, EventArgs.Empty);
        }

        /// <summary>
        /// Creates the Cells for Cycle
        /// </summary>
        /// <param name="Cycle_No"></param>
        /// <param name="IsActive"></param>
        /// <returns></returns>
        public static RemoteSettingsClass.RemoteSettings CreateCylce_X(int Cycle_No, bool IsActive)
        {
            // These starting values hold only until the switch assigns them, since every Cycle_No
            // reaches one of its branches.
            string _Cycle_Label = string.Empty;
            RemoteSettingsClass.en_Settings _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle_1;
            bool _IsSwitchToggled = false;

            // Values other than 2, 3 or 4, such as 0 or 5, take the cycle 1 branch because default
            // shares its case. Such a call yields a cycle 1 row.
            switch (Cycle_No)
            {
                case 1:
                default:
                    _Cycle_Label = AppResources.Localization.SchaltzeitFunktion_Zyklus1 is not null ? AppResources.Localization.SchaltzeitFunktion_Zyklus1 : "";
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle_1;
                    _IsSwitchToggled = IsActive;
                    break;
                case 2:
                    _Cycle_Label = AppResources.Localization.SchaltzeitFunktion_Zyklus2 is not null ? AppResources.Localization.SchaltzeitFunktion_Zyklus2 : "";
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle_2;
                    _IsSwitchToggled = IsActive;
                    break;
                case 3:
                    _Cycle_Label = AppResources.Localization.SchaltzeitFunktion_Zyklus3 is not null ? AppResources.Localization.SchaltzeitFunktion_Zyklus3 : "";
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle_3;
                    _IsSwitchToggled = IsActive;
                    break;
                case 4:
                    _Cycle_Label = AppResources.Localization.SchaltzeitFunktion_Zyklus4 is not null ? AppResources.Localization.SchaltzeitFunktion_Zyklus4 : "";
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle_4;
                    _IsSwitchToggled = IsActive;
                    break;
            }

            // No ItemValue is set: the cycle's state lives only in IsSwitchToggeld, and the row
            // uses the cycle switch cell.
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = _Cycle_Label,
                ItemSettings = _ItemSettings,
                IsSwitchToggeld = _IsSwitchToggled,
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyCycleSwitchCell
            };
        }

        /// <summary>
        /// ItemValue defaults to "00:00:01", the lower end of the range printed in the label, and
        /// any passed value is used unchecked.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings CreateCycle_x_Pulse(int Cycle_No, string ItemValue = "00:00:01")
        {
            // The label carries the allowed range on two extra lines under the localized pulse
            // text.
            string _Cycle_Label = AppResources.Localization.Puls_Label + "\n00:00:01 -\n09:59:59";
            RemoteSettingsClass.en_Settings _ItemSettings;
            string _ItemValue = ItemValue;

            // Cycle numbers outside 1 to 4 are keyed as the cycle 1 pulse, matching the fallback
            // in CreateCylce_X.
            switch (Cycle_No)
            {
                case 1:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle1_Pulse;
                    break;
                case 2:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle2_Pulse;
                    break;
                case 3:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle3_Pulse;
                    break;
                case 4:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle4_Pulse;
                    break;
                default:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle1_Pulse;
                    break;
            }

            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = _Cycle_Label,
                ItemSettings = _ItemSettings,
                ItemValue = _ItemValue,
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyCycleEntryCell
            };
        }

        /// <summary>
        /// Same layout as the pulse row, but keyed to the pause settings. The default value and the
        /// out-of-range fallback to cycle 1 are identical.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings CreateCycle_x_Pause(int Cycle_No, string ItemValue = "00:00:01")
        {
            string _Cycle_Label = AppResources.Localization.Pause_Label + "\n00:00:01 -\n09:59:59";
            RemoteSettingsClass.en_Settings _ItemSettings;
            string _ItemValue = ItemValue;

            switch (Cycle_No)
            {
                case 1:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle1_Pause;
                    break;
                case 2:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle2_Pause;
                    break;
                case 3:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle3_Pause;
                    break;
                case 4:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle4_Pause;
                    break;
                default:
                    _ItemSettings = RemoteSettingsClass.en_Settings.en_Cycle1_Pause;
                    break;
            }

            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = _Cycle_Label,
                ItemSettings = _ItemSettings,
                ItemValue = _ItemValue,
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyCycleEntryCell
            };
        }

        #endregion Extension

        #region Clocksettings

        #region Standort

        #region create listitem

        /// <summary>
        /// Text row keyed en_PosMethod; OptionsToUIConverter turns the enum into its display text.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_PosMethod(ClockPosMethods.en_PosMethods PosMethod)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Options.Localization.Options_TextPosMethod is not null ? AppResources.Options.Localization.Options_TextPosMethod : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod,
                ItemValue = OptionsToUIConverter.DecodeEnumPosMethodToString(PosMethod),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        /// <summary>
        /// Returns the three coordinate rows in the fixed order latitude, longitude, time zone.
        /// </summary>
        public static System.Collections.Generic.List<RemoteSettingsClass.RemoteSettings> Create_KoorindateItems(int Latitude, int Longitude, double GMT)
        {
            return new()
            {
                Create_Latitude(Latitude),
                Create_Longitude(Longitude),
                Create_TimeZone(GMT)
            };
        }

        /// <summary>
        /// Shows the whole-number latitude with a degree sign, so 48 gives "48°" and a negative
        /// value keeps its minus sign.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_Latitude(int Latitude)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Options.Localization.Options_TextBreite is not null ? AppResources.Options.Localization.Options_TextBreite : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_Latitude,
                ItemValue = string.Format("{0}°", Latitude),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
            };
        }

        /// <summary>
        /// Uses the same format as the latitude, so -7 gives "-7°".
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_Longitude(int Longitude)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Options.Localization.Options_TextLaenge is not null ? AppResources.Options.Localization.Options_TextLaenge : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_Longitude,
                ItemValue = string.Format("{0}°", Longitude),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
            };
        }

        /// <summary>
        /// The value is halved before formatting, so 3 shows as "1.5h" and -2 as "-1h". The decimal
        /// separator follows the current culture.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_TimeZone(double GMT)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.Options.Localization.Options_TextGMT is not null ? AppResources.Options.Localization.Options_TextGMT : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_PosMethod_TimeZone,
                ItemValue = string.Format("{0}h", GMT / 2),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MySecondaryTextCell
            };
        }

        #endregion create listitem

        #endregion Standort

        #region Schaltzeiten

        #region create listitem

        /// <summary>
        /// Returns the morning row first, then the evening row.
        /// </summary>
        public static System.Collections.Generic.List<RemoteSettingsClass.RemoteSettings> Create_BlockingTimes(int SperrzeitMorgens, int SperrzeitAbends)
        {
            return new ()
            {
                Create_BlockingTime_Morning(SperrzeitMorgens),
                Create_BlockingTime_Evening(SperrzeitAbends)
            };
        }

        public static RemoteSettingsClass.RemoteSettings Create_BlockingTime_Morning(int SperrzeitMorgens)
        {
            // The display text comes from OptionsToUIConverter with the NotEarlierThan option. The
            // evening, run-time and return-impulse rows use the same converter with their own
            // option values.
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.RC_Localization.Localization.SperrzeitMorgens is not null ? AppResources.RC_Localization.Localization.SperrzeitMorgens : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_NotEarlierThan,
                ItemValue = OptionsToUIConverter.ConvertRCOptionsIntToString(SperrzeitMorgens, ClockOptions.RCOptionsEnum.NotEarlierThan),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        public static RemoteSettingsClass.RemoteSettings Create_BlockingTime_Evening(int SperrzeitAbends)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.RC_Localization.Localization.SperrzeitAbends is not null ? AppResources.RC_Localization.Localization.SperrzeitAbends : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_NotLaterThan,
                ItemValue = OptionsToUIConverter.ConvertRCOptionsIntToString(SperrzeitAbends, ClockOptions.RCOptionsEnum.NotLaterThan),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        #endregion create listitem

        #endregion Schaltzeiten

        #region Impuls

        #region create listitem

        /// <summary>
        /// Run-time row; the converter formats the raw int for the Runtime option.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_RunTime(int Runtime)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.RC_Localization.Localization.AbfahrDauer is not null ? AppResources.RC_Localization.Localization.AbfahrDauer : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_Runtime,
                ItemValue = OptionsToUIConverter.ConvertRCOptionsIntToString(Runtime, ClockOptions.RCOptionsEnum.Runtime),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        public static RemoteSettingsClass.RemoteSettings Create_ReturnImpuls(int Rückfahrimpuls)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.RC_Localization.Localization.RueckfahrImpuls is not null ? AppResources.RC_Localization.Localization.RueckfahrImpuls : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_ReturnImpuls,
                ItemValue = OptionsToUIConverter.ConvertRCOptionsIntToString(Rückfahrimpuls, ClockOptions.RCOptionsEnum.ReturnImpuls),
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        #endregion create listitem

        #endregion Impuls

        #region Ausgang

        #region create listitem

        /// <summary>
        /// The decoder is called twice, once to test for null and once for the value, and a null
        /// text becomes empty.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_RC_OutputMode(RCOutputModeClass.en_OutputModes OutputMode)
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = AppResources.RC_Localization.Localization.OutputModeLabel is not null ? AppResources.RC_Localization.Localization.OutputModeLabel : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_Outputfunction,
                ItemValue = OptionsToUIConverter.DecodeEnumOuputModesToString(OutputMode) is not null ? OptionsToUIConverter.DecodeEnumOuputModesToString(OutputMode) : "",
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        #endregion create listitem

        #endregion Ausgang

        #region AstroData

        #region create listitem

        /// <summary>
        /// Row keyed en_AstroDataPage. Its label comes from the development texts, and its value is
        /// the generic settings text.
        /// </summary>
        public static RemoteSettingsClass.RemoteSettings Create_AstroDataPageItem()
        {
            return new RemoteSettingsClass.RemoteSettings
            {
                ItemLabel = DevelopmentTexts.DevLocatization.dev_AstroData is not null ? DevelopmentTexts.DevLocatization.dev_AstroData : "",
                ItemSettings = RemoteSettingsClass.en_Settings.en_AstroDataPage,
                ItemValue = AppResources.Localization.Settings is not null ? AppResources.Localization.Settings : "",
                ViewItem = RemoteSettingsClass.en_RemoteSettingsViews.en_MyTextCellView
            };
        }

        #endregion create listitem

        #endregion AstroData

        #region SummerTime

        #region SliderPage

        #region Sperrzeit morgens

        /// <summary>
        /// Öffnet die Einstellungsseite für die Sperrzeit morgens
        /// </summary>
        /// <param name="Sperrzeit"></param>
        /// <returns></returns>
        public async static Task<string> OpenAstroBlockingMorningPage(int Sperrzeit)
        {
            // Minutes since midnight become hh:mm, so 390 gives "06:30". Only the hours component
            // is printed, so 1500 minutes would show as "01:00".
            string SperrzeitMorgens_Value = TimeSpan.FromMinutes(Sperrzeit).ToString(@"hh\:mm");

            double SliderMinValue = 180;   //3 Uhr            
            double SliderMaxValue = 600;  //10 Uhr
            double Step = 1;

            // The UI bounds equal the slider bounds, so the slider covers exactly the range that
            // is shown.
            int UIMinValue = 180,
                UIMaxValue = 600;

            string SliderValue = SperrzeitMorgens_Value,
                   Headline = AppResources.RC_Localization.Localization.SperrzeitMorgens;

            double SliderWitdhRequest = 420;

            // Returns the string the pop-up reports, which is empty when the page reports no
            // string value.
            return await SliderPagePopUp(SperrzeitMorgens_Value, SliderMinValue, SliderMaxValue, Step, UIMinValue, UIMaxValue, SliderValue, Headline, SliderWitdhRequest);
        }

        #endregion Sperrzeit morgens

        #region Sperrzeit abends

        /// <summary>
        /// Öffnet die Einstellungsseite für die Sperrzeit abends
        /// </summary>
        /// <param name="Sperrzeit"></param>
        /// <returns></returns>
        public async static Task<string> OpenAstroBlockingEveningPage(int Sperrzeit)
        {
            // Uses the same conversion as the morning page, so 1200 minutes gives "20:00".
            string SperrzeitAbends_Value = TimeSpan.FromMinutes(Sperrzeit).ToString(@"hh\:mm");

            double SliderMinValue = 960;   //16 Uhr
            double SliderMaxValue = 1380; //23 Uhr
            double Step = 1;

            int UIMinValue = 960,
                UIMaxValue = 1380;

            string SliderValue = SperrzeitAbends_Value,
                Headline = AppResources.RC_Localization.Localization.SperrzeitAbends;

            double SliderWitdhRequest = 420;

            return await SliderPagePopUp(SperrzeitAbends_Value, SliderMinValue, SliderMaxValue, Step, UIMinValue, UIMaxValue, SliderValue, Headline, SliderWitdhRequest);
        }

        #endregion Sperrzeit abends

        #endregion SliderPage

        #region Runtime

        /// <summary>
        /// Öffnet die Sekunden-Einstellungsseite
        /// </summary>
        /// <param name="Runtime"></param>
        /// <returns></returns>
        public async static Task<string> OpenRuntimePage(int Runtime)
        {
            // Seconds become mm:ss, so 240 gives "04:00" and 75 gives "01:15". Only the minutes
            // component is printed, so an hour or more would wrap.
            string SliderPointer = TimeSpan.FromSeconds(Runtime).ToString(@"mm\:ss");

            double SliderMinValue = 5;  //5 Sekunden
            double SliderMaxValue = 240; //4 Minuten
            double Step = 1;

            int UIMinValue = 5,
                UIMaxValue = 240;

            string SliderValue = SliderPointer,
                Headline = AppResources.RC_Localization.Localization.AbfahrDauer;

            double SliderWitdhRequest = 360;

            return await SliderPagePopUp(SliderPointer, SliderMinValue, SliderMaxValue, Step, UIMinValue, UIMaxValue, SliderValue, Headline, SliderWitdhRequest);
        }

        #endregion Runtime

        #region Returnimpls

        /// <summary>
        /// Öffnet die Sekunden-Einstellungsseite
        /// </summary>
        /// <param name="Impuls"></param>
        /// <returns></returns>
        public async static Task<string> OpenReturnImpulsPage(int Impuls)
        {
            string SliderPointer = TimeSpan.FromSeconds(Impuls).ToString(@"mm\:ss");

            // Zero is allowed here, so "00:00" is a valid starting value, unlike on the run-time
            // page whose minimum is 5.
            double SliderMinValue = 0;  //0 Sekunden
            double SliderMaxValue = 30; //30 Sekunden
            double Step = 1;

            int UIMinValue = 0,
                UIMaxValue = 30;

            string SliderValue = SliderPointer,
                Headline = AppResources.RC_Localization.Localization.RueckfahrImpuls;

            // This is the narrowest slider of the four pages: 300, against 360 for the run time
            // and 420 for both blocking times.
            double SliderWitdhRequest = 300;

            return await SliderPagePopUp(SliderPointer, SliderMinValue, SliderMaxValue, Step, UIMinValue, UIMaxValue, SliderValue, Headline, SliderWitdhRequest);
        }

        #endregion Returnimpls

        /// <summary>
        /// Shows one SliderPage, waits until its ValueChanged callback has fired, and returns the
        /// string it reported. The using block disposes the page once the wait has ended.
        /// </summary>
        private async static Task<string> SliderPagePopUp(string SperrzeitMorgens_Value, double SliderMinValue, double SliderMaxValue, double Step, int UIMinValue, int UIMaxValue, string SliderValue, string Headline, double SliderWitdhRequest)
        {
            string valueString = string.Empty;

            using (SliderPage SperrzeitMorgensPage = new(Headline, SliderMinValue, SliderMaxValue, UIMinValue, UIMaxValue, Step, SliderValue, SliderWitdhRequest))
            {
                bool ValueChangedOrCanceled = false;

                // The callback passes a return type: only en_String results are kept. Any other
                // type still ends the wait but leaves the result as string.Empty.
                SperrzeitMorgensPage.ValueChanged += (type, svalue, dvalue) =>
                {
                    if (type == DisplayActionModel.SliderPageReturnValues.en_String)
                    {
                        valueString = svalue;
                    }

                    ValueChangedOrCanceled = true;
                };

                await Task.Factory.StartNew(() =>
                {
                    do { } while (!ValueChangedOrCanceled);
                });
            }

            // Callers receive string.Empty whenever the page reported no string result.
            return valueString;
        }

        #endregion SummerTime
        #endregion Clocksettings
    }
}
