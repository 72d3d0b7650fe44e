/*
 * Drives the user-facing setup of a Bluetooth LE device record. It prompts through popups or a
 * configuration page for the pin code, device number and friendly name, writes the pin and name to
 * the device where needed, and fills a bt_device_table record. CreateNewConfigurationForBTDevice
 * asks in a fixed order (pin, or the pin read from an unlocked device, then device number, then
 * friendly name) and stops at the first prompt that is not saved. CreateNewConfiguration instead
 * pushes BTConfigurationPage and waits on static view-model events. Both paths can then attach
 * default channel settings and store the record through BT_Device_db, while other helpers match
 * scanned devices against the stored list.
 */
using AppLanguages.AppResources;
using Plugin.BLE_ProductDefines;
using Plugin.Clocks;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.DisplayActionModel;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.Project;
using Save_n_carry.ViewModels;
using Save_n_carry.Views;
using Save_n_carry.Views.MasterDetailPages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace Save_n_carry.Models.BluetoothLE
{
    public static class BTKonfiguration
    {
        /// <summary>
        /// Identifies which kind of value a configuration page collects. ShowConfigurationPage maps
        /// PINCODE and EQUIPMENTPINCODE to the pin code, DEVICENUMBER to the technical name, and
        /// DEVICENAME and CHANNELNAME to the friendly name.
        /// </summary>
        public enum en_BTKonfigurations
        {
            en_PINCODE,
            en_DEVICENUMBER,
            en_DEVICENAME,
            en_CHANNELNAME,
            en_EQUIPMENTPINCODE
        }

        /// <summary>
        /// Describes one page handed to BTConfigurationPage: which value it collects and the texts
        /// shown for it.
        /// </summary>
        public class BTKonfigurations
        {
            public en_BTKonfigurations ConfigPage { get; set; }
            public string EntryHeadline { get; set; } = string.Empty; 
            public bool IsEntryReTryVisible { get; set; } = false;//show retry Button
            public string EntryPlaceholder { get; set; } = string.Empty; //used as placaholder 
            public string EntryValue { get; set; } = string.Empty; //Value to show
            public string EntryPreFix { get; set; } = string.Empty; //If Channel is Modus Group
            public string EntryRetryLabel { get; set; } = string.Empty;
            public int EquipmentID { get; set; } = 255;
            public DeviceDataType EquipmentDeviceDataType { get; set; } = DeviceDataType.en_PinCode; 
        }
        /// <summary>
        /// One value the user entered, tagged with the page type it came from; a list of these
        /// arrives as the sender of ConfigurationFinishedChanged.
        /// </summary>
        public class Configuration
        {
            public en_BTKonfigurations  en_Config { get; set; }
            public string ConfigValue { get; set; }
        }
            /// <summary>
            /// Sets up the Configuration for directly Device with Pincode + Friendly name
            /// </summary>
            public static async Task<(bool ConfigFinished ,BT_Device_db.bt_device_table deviceKonfiguration)> CreateNewConfigurationForBTDevice(BLEDeviceStruct deviceToConnectTo, BLEDevice currentBLEDevice, bool IsDeviceUnlocked = false, int NoOfChannels = 1)
        {
            // Starts with only the MAC address. Every early return below hands back this partial
            // record with ConfigFinished false, so a false result can carry a record that lacks
            // the pin or names.
            BT_Device_db.bt_device_table deviceKonfiguration = new BT_Device_db.bt_device_table();
            var Mac = deviceToConnectTo.MacAdress;
            deviceKonfiguration.MacAdress = Mac;
            // A locked device gets a new pin written to it, while an unlocked one has its current
            // pin read back. Either way the pin is in the record before naming starts.
            if (!IsDeviceUnlocked)
            {
                var NewConfigResult = await CreatePinCodeAsync();
                if (NewConfigResult.Result == DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                {
                    //New Pincode is set on device --> try to write Pincode
                    deviceKonfiguration.PinCode = NewConfigResult.NewPinCode;
                    // The pin is stored in the record before the write, so if the write fails the
                    // returned record still carries the new pin while the method reports false.
                    var WriteBTResponse = await currentBLEDevice.WriteUnlockViaPinCodeAsync(NewConfigResult.NewPinCode);
                    if (!WriteBTResponse.IsSuccessful)//if not successfuö  -> Couldnt write , Notification is already beeing displayed
                    {
                        return (false, deviceKonfiguration);
                    }
                }
                else
                {
                    return (false, deviceKonfiguration);
                }
            }
            else
            {
                // Despite its name, WriteBTResponse here holds the read result; ResultObject is
                // cast to string, so it must hold the pin as text.
                var WriteBTResponse = await currentBLEDevice.ReadPinCodeAsync();
                if (!WriteBTResponse.IsSuccessful)
                {
                    return (false, deviceKonfiguration);
                }
                deviceKonfiguration.PinCode = (string)WriteBTResponse.ResultObject;
            }

            (string ClockName, string ClockNumber) GetClockNameAndId = HelperClass<string>.GetClockNameAndClockNumber(deviceToConnectTo);
            (string NewClockNumber, DisplayActionModel.DisplayActionDefines.DisplayActionEnum Result) GetNewClockNumber_Result = await CreateDeviceNumber(GetClockNameAndId.ClockName, GetClockNameAndId.ClockNumber);
            // The technical name is the clock name followed by the entered number. For example,
            // ClockName "X" and number "0042" give "X0042"; CreateDeviceNumber has already cut any
            // number longer than 12 characters.
            if (GetNewClockNumber_Result.Result == DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                //New ClockNumber is set --> write device name
                deviceKonfiguration.technicalName = GetClockNameAndId.ClockName + GetNewClockNumber_Result.NewClockNumber;
                // The device is renamed before the friendly-name prompt, so cancelling that prompt
                // returns false with the device already renamed and nothing stored.
                currentBLEDevice.WriteBLEDeviceName(deviceKonfiguration.technicalName);

                var NewUserFriendlyName = await CreateFriendlyName(deviceToConnectTo.DeviceName);
                // Assigned before the result check; on cancel CreateFriendlyName hands back the
                // scanned name unchanged.
                deviceKonfiguration.friendlyName = NewUserFriendlyName.NewFriendlyName;
                if (NewUserFriendlyName.Result != DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                {
                    return (false, deviceKonfiguration);
                }
                //Create and Save ChannelSettings in deivce
                CreateChannelSettingsForConfiguration(NoOfChannels, (true, deviceKonfiguration));
                // The record reaches the database only after all three prompts were confirmed.
                var SaveSucess = await AddNewDeviceToDataBase(deviceKonfiguration);

                return (SaveSucess, deviceKonfiguration);
            }
            else
            {
                return (false, deviceKonfiguration);
            }
        }

        /// <summary>
        /// Shows the pin entry popup and returns the typed pin with SAVE_CLICKED. A null popup
        /// result or any other button returns the literal "Empty" with NOT_DEFINED, so callers must
        /// test Result rather than the pin text.
        /// </summary>
        public static async Task<(string NewPinCode, DisplayActionModel.DisplayActionDefines.DisplayActionEnum Result)> CreatePinCodeAsync()
        {
            DisplayActionModel.DisplayActionDefines.DisplayActionEnum actionEnum = DisplayActionModel.DisplayActionDefines.DisplayActionEnum.NOT_DEFINED;
            string PinCode = "Empty";

                var Result = await DisplayActionModel.DisplayActionModel.CreatePinCodeInputPageAsync(Localization.PinCode, Localization.Pincode_Enter);
                
                if (Result == null)
                {
                    return (PinCode,actionEnum);
                }
                if(Result.en_PopUpResult != DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                {
                    return (PinCode, actionEnum);
                }
                
                PinCode = Result.ItemText;
                actionEnum = Result.en_PopUpResult;
            return (PinCode, actionEnum);
        }

        /// <summary>
        /// Asks for the device number, passing DeviceName as the second popup argument and
        /// DeviceNumber (default "0000") as the third. On a null or non-save result it returns
        /// DeviceName itself with NOT_DEFINED, so the text is a number only when Result is
        /// SAVE_CLICKED.
        /// </summary>
        public static async Task<(string NewClockNumber, DisplayActionModel.DisplayActionDefines.DisplayActionEnum Result)> CreateDeviceNumber(string DeviceName, string DeviceNumber = "0000" )
        {
            DisplayActionModel.DisplayActionDefines.DisplayActionEnum actionEnum = DisplayActionModel.DisplayActionDefines.DisplayActionEnum.NOT_DEFINED;
            
            string temp_DeviceNumber = DeviceName; 

            var Result = await DisplayActionModel.DisplayActionModel.CreateInputPageAsync(Localization.DeviceNumber ?? "", temp_DeviceNumber, DeviceNumber, true);

            if (Result == null)
            {
                return (DeviceName, actionEnum);
            }
            if (Result.en_PopUpResult != DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                return (DeviceName, actionEnum);
            }
            // Caps the saved number at 12 characters; a 16-character entry keeps only its first
            // 12.
            if (Result.ItemText.Length > 12)
            {
                Result.ItemText = Result.ItemText.Substring(0, 12);
            }
            DeviceName = Result.ItemText;
            actionEnum = Result.en_PopUpResult;
            
            return (DeviceName, actionEnum);
        }

        /// <summary>
        /// Shows the friendly-name popup prefilled with the given name. On a null or non-save
        /// result it returns that name unchanged with NOT_DEFINED; otherwise it returns the typed
        /// text with SAVE_CLICKED.
        /// </summary>
        public static async Task<(string NewFriendlyName, DisplayActionModel.DisplayActionDefines.DisplayActionEnum Result)> CreateFriendlyName(string friendlyName)
        {
            DisplayActionModel.DisplayActionDefines.DisplayActionEnum actionEnum = DisplayActionModel.DisplayActionDefines.DisplayActionEnum.NOT_DEFINED;

                var Result = await DisplayActionModel.DisplayActionModel.CreateInputPageAsync(Localization.BT_Remote_FriendlyName ?? "", friendlyName);

                if (Result == null)
                {
                    return (friendlyName, actionEnum);
                }
                if (Result.en_PopUpResult != DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                {
                    return (friendlyName, actionEnum);
                }

                friendlyName = Result.ItemText;
                actionEnum = Result.en_PopUpResult;
            return (friendlyName, actionEnum);
        }

        /// <summary>
        /// Pushes BTConfigurationPage onto the navigation stack and waits until its view model
        /// raises either the finished event or the cancel event. It then merges the collected
        /// values into a record.
        /// </summary>
        public static async Task<(bool ConfigFinished , BT_Device_db.bt_device_table deviceKonfiguration)> ShowConfigurationPage(List<BTKonfigurations> ListOfConfigPages, BLEDeviceStruct deviceToConnectTo, BLEDevice currentBLEDevice, bool IsDeviceUnlocked = false, int NoOfChannels = 1)
        {
            var ConfigPage = new BTConfigurationPage(ListOfConfigPages, deviceToConnectTo,currentBLEDevice,IsDeviceUnlocked, NoOfChannels);
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(ConfigPage);

            bool IsConfigFinished = false;
            bool IsConfigCanceld = false;
            List<Configuration> ConfigToSave = new List<Configuration>();

            // The sender carries the entered values as a List<Configuration>. A null sender is
            // ignored, so the wait goes on until a non-null list or a cancel arrives.
            BTConfigurationViewModel.ConfigurationFinishedChanged += (s, e) =>
            {
                if(s == null)
                {
                    return;
                }
                ConfigToSave = (List<Configuration>)s; 
                IsConfigFinished = true;
            };

            BTConfigurationViewModel.BTConfigurationCancelClicked += (s, e) =>
            {
                IsConfigCanceld = true;
            };
            // Spins on a thread-pool thread until one of the two handlers sets its flag. Awaiting
            // it suspends this method without holding the calling thread.
            await Task.Factory.StartNew(() =>
            {
                while (!IsConfigFinished && !IsConfigCanceld) ;
            });
            // After a cancel, this empty record is returned with false.
            BT_Device_db.bt_device_table DeviceKonfiguration = new BT_Device_db.bt_device_table();
            if (IsConfigFinished)
            {
                if (deviceToConnectTo != null)
                {
                    // The MAC comes from the native device, not from the MacAdress field that
                    // CreateNewConfigurationForBTDevice reads from the same struct.
                    DeviceKonfiguration.MacAdress = CoreBLE.GetMacAdressFromNativeDevice(deviceToConnectTo.BLEDevice);
                    // Known records without a MAC are dropped from the loaded list first, because
                    // the lookup calls Equals on each MAC. A match replaces the new record with
                    // the stored one, so its other fields are kept and only the entered values
                    // change.
                    List<BT_Device_db.bt_device_table> ListOfKnownDevices = await LoadKnownDevices();
                    ListOfKnownDevices.FindAll(x => x.MacAdress == null).ForEach(item => ListOfKnownDevices.Remove(item));
                    BT_Device_db.bt_device_table ExistingDevice = ListOfKnownDevices.FirstOrDefault(x => x.MacAdress.Equals(DeviceKonfiguration.MacAdress));
                    //if device Already exists
                    if(ExistingDevice!= null)
                    {
                        DeviceKonfiguration = ExistingDevice;
                    }
                }
                // Values are applied in list order, so a later entry for the same field overwrites
                // an earlier one; for example, a CHANNELNAME after a DEVICENAME decides the
                // friendly name.
                foreach(var item in ConfigToSave)
                {
                    switch (item.en_Config)
                    {
                        case en_BTKonfigurations.en_PINCODE:
                        case en_BTKonfigurations.en_EQUIPMENTPINCODE:
                            DeviceKonfiguration.PinCode = item.ConfigValue;
                            break;

                        case en_BTKonfigurations.en_DEVICENUMBER:
                            DeviceKonfiguration.technicalName = item.ConfigValue;
                            break;

                        case en_BTKonfigurations.en_DEVICENAME:
                        case en_BTKonfigurations.en_CHANNELNAME:
                            DeviceKonfiguration.friendlyName = item.ConfigValue;
                            break;
                    }
                }
                return (true, DeviceKonfiguration);
            }
            return (false, DeviceKonfiguration);
        }

        /// <summary>
        /// Runs ShowConfigurationPage, then optionally replaces the record's channel settings and
        /// optionally saves it. With SaveInDataBase false, a finished page returns true without
        /// touching the database.
        /// </summary>
        public static async Task<(bool ConfigFinished , BT_Device_db.bt_device_table deviceKonfiguration)> CreateNewConfiguration(List<BTKonfigurations> ListOfConfigPages, BLEDeviceStruct deviceToConnectTo, BLEDevice currentBLEDevice, bool IsDeviceUnlocked = false, int NoOfChannels = 1,bool CreateNewChannelSettings = true, bool SaveInDataBase = true)
        {
            var Result = await ShowConfigurationPage(ListOfConfigPages, deviceToConnectTo, currentBLEDevice, IsDeviceUnlocked, NoOfChannels);
            if (Result.Item1)
            {
                //Set newChannelSettings if No PinCodeUnlock for bluetooth devices has to be added
                if (CreateNewChannelSettings)
                {
                    //if newEA clock is UEB - a new Feuchteregler Channel is set 
                    if (Project.ClockTypeCheckerClass.CheckIfEA_TypeIsOf(deviceToConnectTo, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.UEB))
                    {
                        // Clocks of hybrid type UEB get every channel named with the
                        // RelativFeuchteRegler text. URB clocks below get the Temperatureregler
                        // text, and all others get Channel A, Channel B and so on.
                        CreateChannelSettingsForRTR_RHR_Configuration(NoOfChannels, Result, Localization.RelativFeuchteRegler);

                    }//if newEA clock is URB - a new Temperaturregler Channel is set 
                    else if (Project.ClockTypeCheckerClass.CheckIfEA_TypeIsOf(deviceToConnectTo, Plugin.BLE_ProductDefines.BLEProductDefines.en_Hybrid_DeviceType.URB))
                    {
                        CreateChannelSettingsForRTR_RHR_Configuration(NoOfChannels, Result, Localization.Temperatureregler);
                    }
                    else
                    {
                        CreateChannelSettingsForConfiguration(NoOfChannels, Result);
                    }
                }

                if (SaveInDataBase)
                {
                    // AddNewDeviceToDataBase reports true whenever the save call returns; an
                    // exception from the database reaches the caller.
                    var Success = await AddNewDeviceToDataBase(Result.deviceKonfiguration);
                    return (Success, Result.deviceKonfiguration);
                }
                else
                {
                    return (true, Result.deviceKonfiguration);
                }              
            }
            else
            {
                // Carries the record from ShowConfigurationPage, which is empty after a cancel.
                return (false, Result.deviceKonfiguration);
            }
        }

        
        /// <summary>
        /// Wraps the record in a one-item list for Save_BTDevices_db. The result is a constant
        /// true, so a failed save shows up only as an exception.
        /// </summary>
        private static async Task<bool> AddNewDeviceToDataBase(BT_Device_db.bt_device_table deviceKonfiguration)
        {
            await BT_Device_db.Save_BTDevices_db(new List<BT_Device_db.bt_device_table>() { deviceKonfiguration });
            return true;
        }
        public static async Task<bool> UpdateDeviceInDataBase(BT_Device_db.bt_device_table SettingsToUpdate)
        {
            return await BT_Device_db.Update_BTDevice_db(SettingsToUpdate);
        }
        /// <summary>
        /// ToList builds a new list, so callers can remove entries from it without touching the
        /// database.
        /// </summary>
        public static async Task<List<BT_Device_db.bt_device_table>> LoadKnownDevices()
        {
            return (await BT_Device_db.Read_BTDevices_db()).ToList();
        }
        /// <summary>
        /// Compares the MacAdress argument, not the device's own address, against the known
        /// records. An empty list gives false at once.
        /// </summary>
        public static bool CheckIfDeviceIsKnown(Plugin.BluetoothLE.IDevice Device, string MacAdress , List<BT_Device_db.bt_device_table> ListOfKnownDevices)
        {
            string DeviceAdress = CoreBLE.GetMacAdressFromNativeDevice(Device);
            if (ListOfKnownDevices.Count == 0)
            {
                return false;
            }
            try
            {
                // Removes records with a null MAC or null technical name from the caller's list
                // itself, so that list is shorter after the call.
                ListOfKnownDevices.FindAll(x => x.MacAdress == null || x.technicalName == null).ForEach(item => ListOfKnownDevices.Remove(item));
                if (ListOfKnownDevices.Exists(x => x.MacAdress.Equals(MacAdress)))
                {
                    return true;
                }
               
            }
            catch (Exception)
            {
                // If the lookup still throws, one record with a null MAC is removed and the device
                // is reported as unknown.
                var item = ListOfKnownDevices.FirstOrDefault(x => x.MacAdress == null);
                if(item != null) { ListOfKnownDevices.Remove(item); }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Marks the scanned device as known and replaces its display name with the stored friendly
        /// name when a record's MAC equals the native device address; otherwise the device is
        /// returned unchanged. Unlike CheckIfDeviceIsKnown, this expects every record to have a
        /// MAC, since Equals is called on each one.
        /// </summary>
        public static BLEDeviceStruct GetDeviceKonfiguration(BLEDeviceStruct currentScannedDevice, List<BT_Device_db.bt_device_table> ListOfKnownDevices)
        {
            string DeviceAdress = CoreBLE.GetMacAdressFromNativeDevice(currentScannedDevice.BLEDevice);
            if (ListOfKnownDevices.Count == 0)
            {
                return currentScannedDevice;
            }

            if (ListOfKnownDevices.Exists(x => x.MacAdress.Equals(DeviceAdress)))
            {
                currentScannedDevice.IsDeviceKnown = true;
                // Find returns the first match, so with duplicate MACs the earliest record wins.
                currentScannedDevice.BT_DeviceSettings = ListOfKnownDevices.Find(p => p.MacAdress.Equals(DeviceAdress));
                currentScannedDevice.DeviceName = currentScannedDevice.BT_DeviceSettings.friendlyName;
            }
            return currentScannedDevice;
        }
        /// <summary>
        /// Returns true only for NX_RW_S_TH modules and for NX_PK100 modules whose Device_ID equals
        /// the one terminal type checked. Clock_EA and every other module type give false.
        /// </summary>
        public static bool CheckIfKonfigurationIsNecessary(BLEDeviceStruct deviceToConnectTo)
        {
            bool TakeOverPinDeviceSettings = false;
            switch (deviceToConnectTo.DeviceType)
            {
                //TH Config - nur PK100
                case (int)BLEProductDefines.en_BTModule_Type.NX_PK100:
                    if (deviceToConnectTo.Device_ID == (int)BLEProductDefines.en_Elsavio_Veldafen_KlimaTerminal_Type.HlosksTerminal)
                    {
                        TakeOverPinDeviceSettings = true;

                    }
                    break;
                case (int)BLEProductDefines.en_BTModule_Type.Clock_EA:
                    TakeOverPinDeviceSettings = false;
                    break;
                //TH Große - TH Klein
                case(int)BLEProductDefines.en_BTModule_Type.NX_RW_S_TH:
                    TakeOverPinDeviceSettings = true;
                    break;
                default:
                    TakeOverPinDeviceSettings = false; 
                    break;
            }
            return TakeOverPinDeviceSettings;
        }
        /// <summary>
        /// Converts the scanned device to clock settings, builds a UserProject from them and offers
        /// every hybrid subtype of its available hybrid device types in one list. It returns the
        /// chosen item only when the item is non-null, has text and was saved; every other outcome,
        /// including an incompatible clock, gives null.
        /// </summary>
        public static async Task<Item> GetUserChoiceOfHybridKonfig(BLEDeviceStruct DeviceToConnectTo, bool IsReadProject = false)
        {
            var ClockSettings = HelperClass<string>.ConvertBLEDeviceStructToClock(DeviceToConnectTo);
            if (ClockSettings.clockName == null)
            {
                // An unknown clock name shows an error popup before null is returned.
                await DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync("Error", AppLanguages.AppResources.Notifications.Localization.UhrNichtKompatibel ?? "");
                return null;
            }

            UserProject UProject = new UserProject(ClockSettings.clockName, (int)ClockSettings.clockFunctionType);
            List<CustomDisplayActionList> ItemsToChooseFrom = new List<CustomDisplayActionList>();

            //Generate DisplayActionList of hybrid Typlist
            UProject.ClockSettings.clockFunctions.Available_HybridDeviceTypes.ForEach(x =>
            {
                //Get Dependent Subtypes of hybrid Types
                var ListOfHybridTypes = OptionsToUIConverter.DecodeEnumHybridDeviceTypeForUI(x);
                // One hybrid type can expand into several entries, and IntEnum carries each
                // subtype's enum value into the popup list.
                foreach (var item in ListOfHybridTypes)
                {
                    ItemsToChooseFrom.Add(new CustomDisplayActionList()
                    {// Translated names are not displayed --> if display names are translated in the future then updgrade from "DisplayText = item.Label," to "DisplayText = AppLanguages.AppResources.Hybrid.Localization....."
                        DisplayText = item.Label,
                        DescriptionText = item.DescriptionLabel,
                        IntEnum = item.IntEnum,
                    });
                }
            });
            Item DisplayActionResult = await DisplayActionModel.DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Hybrid.Localization.DeviceType_Headline??"", ItemsToChooseFrom);
            if (DisplayActionResult == null)
            {
                return null;
            }
            else if (DisplayActionResult.ItemText == null)
            {
                return null;
            }
            else if (DisplayActionResult.en_PopUpResult != DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                return null;
            }
            return DisplayActionResult;
        }
        /// <summary>
        /// Blocks the calling thread until the pin popup closes, then returns the same pair that
        /// CreatePinCodeAsync gives.
        /// </summary>
        public static (string NewPinCode, DisplayActionModel.DisplayActionDefines.DisplayActionEnum Result) CreatePinCodeSync()
        {
            (string NewPinCode, DisplayActionModel.DisplayActionDefines.DisplayActionEnum Result) Result = (string.Empty, DisplayActionModel.DisplayActionDefines.DisplayActionEnum.NOT_DEFINED);
            // Unwrap gives a Task that completes when the async lambda has finished, so WaitAll
            // returns only once Result holds the pin code.
            Task Task = Task.Factory.StartNew(async () => { Result = await CreatePinCodeAsync(); }).Unwrap();
            Task.WaitAll(new Task[] { Task });
            return Result;
        }

        /// <summary>
        /// Maps indexes 0 to 3 to A to D. Any other index, negative or 4 and above, falls back to
        /// "A".
        /// </summary>
        private static string GetChannelSuffixFromIndex(int i)
        {
            string ChannelSuffix = "A";
            switch (i)
            {
                case 0:
                    ChannelSuffix = "A";
                    break;

                case 1:
                    ChannelSuffix = "B";
                    break;

                case 2:
                    ChannelSuffix = "C";
                    break;

                case 3:
                    ChannelSuffix = "D";
                    break;
            }
            return ChannelSuffix;
        }
        /// <summary>
        /// Builds one active entry per channel, with channel i cast to en_Channel and named
        /// "Channel " plus its suffix. For example, three channels give Channel A, Channel B and
        /// Channel C, and six would give A, B, C, D, A, A. A NoOfChannels of zero or less yields an
        /// empty list, which still replaces the record's ChannelSettings.
        /// </summary>
        private static void CreateChannelSettingsForConfiguration(int NoOfChannels,(bool ConfigFinished, BT_Device_db.bt_device_table deviceKonfiguration) ConfigResult)
        {
            List<BT_Device_db.bt_device_ChannelSettings> NewChannelSettings = new List<BT_Device_db.bt_device_ChannelSettings>();
            for (int i = 0; i < NoOfChannels; i++)
            {
                var ChannelSuffix = GetChannelSuffixFromIndex(i);
                NewChannelSettings.Add(new BT_Device_db.bt_device_ChannelSettings()
                {
                    Channel = (BT_Device_db.en_Channel)i,
                    ChannelActiveState = true,
                    User_ChannelName = "Channel " + ChannelSuffix
                });
            }
            ConfigResult.deviceKonfiguration.ChannelSettings = NewChannelSettings;
        }
        /// <summary>
        /// Works like CreateChannelSettingsForConfiguration, except that every channel gets
        /// DefaultChannelName; two channels, for example, are both named with the Temperatureregler
        /// text.
        /// </summary>
        private static void CreateChannelSettingsForRTR_RHR_Configuration(int NoOfChannels, (bool ConfigFinished, BT_Device_db.bt_device_table deviceKonfiguration) ConfigResult, string DefaultChannelName)
        {
            List<BT_Device_db.bt_device_ChannelSettings> NewChannelSettings = new List<BT_Device_db.bt_device_ChannelSettings>();
            for (int i = 0; i < NoOfChannels; i++)
            {
                NewChannelSettings.Add(new BT_Device_db.bt_device_ChannelSettings()
                {
                    Channel = (BT_Device_db.en_Channel)i,
                    ChannelActiveState = true,
                    User_ChannelName = DefaultChannelName,
                });
            }
            ConfigResult.deviceKonfiguration.ChannelSettings = NewChannelSettings;
        }
    }
}
