/*
 * Drives a step-by-step Bluetooth configuration dialog whose current step is always the first
 * entry of ListOfConfigurationPages. SetCorrectView hides every panel and shows the one matching
 * that entry. The Save command checks the entry with CheckEntry, then FireCorrectEvent sends pin
 * codes to the BLE device, records the value in CompletedConfigResult and raises the matching
 * instance event. GotoNextView then drops the first entry and shows the next one. When the list is
 * used up, the static ConfigurationFinishedChanged event carries the collected results and the
 * page is popped; a failed pin unlock puts the same page back for up to three attempts in total.
 */
using AppLanguages.AppResources;
using Save_n_carry.Models.BluetoothLE;
using static Save_n_carry.Models.BluetoothLE.BTKonfiguration;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Save_n_carry.ViewModels
{
    /// <summary>
    /// Each validity setter, and the DeviceNameValue setter, writes the shared
    /// CancelSaveButtons.IsSaveVisible, so whichever of them ran last decides whether Save is
    /// shown.
    /// </summary>
    public class BTConfigurationViewModel : INotifyPropertyChanged
    {
        #region Events & Fields
        /// <summary>
        /// Raised after a step is saved, with the saved string as sender and empty event args;
        /// DeviceNameChanged and ChannelNameChanged both send DeviceNameValue.
        /// </summary>
        public event EventHandler PinCodeChanged;
        public event EventHandler DeviceNumberChanged;
        public event EventHandler DeviceNameChanged;
        public event EventHandler ChannelNameChanged;
        /// <summary>
        /// These events are static, so subscribers receive them from every instance and stay
        /// attached until they unsubscribe. The cancel event is raised with a null sender; the
        /// finished event passes the CompletedConfigResult list as its sender.
        /// </summary>
        public static event EventHandler BTConfigurationCancelClicked;
        public static event EventHandler ConfigurationFinishedChanged;
        #endregion Events & Fields

        #region Binding fields
        /// <summary>
        /// Button labels are read from the localization resources when the instance is created.
        /// </summary>
        private string _CancelButtonText = Localization.PopUp_Cancel;

        public string CancelButtonText
        {
            get => _CancelButtonText;
            set
            {
                _CancelButtonText = value;
                OnPropertyChanged(nameof(CancelButtonText));
            }
        }

        private string _SaveButtonText = Localization.PopUp_Save;

        public string SaveButtonText
        {
            get => _SaveButtonText;
            set
            {
                _SaveButtonText = value;
                OnPropertyChanged(nameof(SaveButtonText));
            }
        }

        private bool _IsPinCodePageVisible;

        /// <summary>
        /// Is pin code page visible.
        /// </summary>
        public bool IsPinCodePageVisible
        {
            get => _IsPinCodePageVisible;
            set
            {
                _IsPinCodePageVisible = value;
                OnPropertyChanged(nameof(IsPinCodePageVisible));
            }
        }

        /// <summary>
        /// Nothing in this class assigns this flag; CheckEntry reads it for both pin page types.
        /// True paints the save colour from the OEM background colour string and shows Save; false
        /// uses the OEM disabled colour and hides Save. SetCorrectView does not reset it, so the
        /// value carries over to a following pin page, including a retry.
        /// </summary>
        private bool _IsPinCodeValid;
        /// <summary>
        /// Checks and enables the save button.
        /// </summary>
        public bool IsPinCodeValid
        {
            get => _IsPinCodeValid;
            set
            {
                _IsPinCodeValid = value;
                if (value == true)
                {
                    PinCodeSaveColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
                    CancelSaveButtons.IsSaveVisible = true;
                }
                else
                {
                    PinCodeSaveColor = OEMModel.DisableColor;
                    CancelSaveButtons.IsSaveVisible = false;
                }
                OnPropertyChanged(nameof(IsPinCodeValid));
            }
        }

        /// <summary>
        /// Sent to the device as given for an ordinary pin, or as ASCII bytes for an equipment pin;
        /// it is also filled from the device when a pin page opens on an unlocked device.
        /// </summary>
        private string _PinCodeValue;
        /// <summary>
        /// Entry values for pin code.
        /// </summary>
        public string PinCodeValue
        {
            get => _PinCodeValue;
            set
            {
                _PinCodeValue = value;
                OnPropertyChanged(nameof(PinCodeValue));
            }
        }

        private string _PinCodeEntryHeadline;
        /// <summary>
        /// Headline of the pin code entry page.
        /// </summary>
        public string PinCodeEntryHeadline
        {
            get => _PinCodeEntryHeadline;
            set
            {
                _PinCodeEntryHeadline = value;
                OnPropertyChanged(nameof(PinCodeEntryHeadline));
            }
        }

        /// <summary>
        /// Starts in the disabled colour so Save looks inactive until IsPinCodeValid becomes true.
        /// </summary>
        private Color _PinCodeSaveColor = OEMModel.DisableColor;
        /// <summary>
        /// Pins the code save color.
        /// </summary>
        public Color PinCodeSaveColor
        {
            get => _PinCodeSaveColor;
            set
            {
                _PinCodeSaveColor = value;
                OnPropertyChanged(nameof(PinCodeSaveColor));
            }
        }

        private bool _IsPinCodeTryVisible;
        /// <summary>
        /// Is pin code try visible, If the entered pin code cant be send to the device.
        /// </summary>
        public bool IsPinCodeTryVisible
        {
            get => _IsPinCodeTryVisible;
            set
            {
                _IsPinCodeTryVisible = value;
                OnPropertyChanged(nameof(IsPinCodeTryVisible));
            }
        }

        /// <summary>
        /// Holds the attempt counter text such as "2/3", copied from the page entry by
        /// SetCorrectView.
        /// </summary>
        private string _PinCodeTryLabel;
        /// <summary>
        /// Pin code try label.
        /// </summary>
        public string PinCodeTryLabel
        {
            get => _PinCodeTryLabel;
            set
            {
                _PinCodeTryLabel = value;
                OnPropertyChanged(nameof(PinCodeTryLabel));
            }
        }

        /// <summary>
        /// Entry Margin setting.
        /// </summary>
        public Thickness EntryMargin => OEMModel.ConfigurationMargin;

        private bool _IsDeviceNumberPageVisible;
        /// <summary>
        /// Is device number page visible.
        /// </summary>
        public bool IsDeviceNumberPageVisible
        {
            get => _IsDeviceNumberPageVisible;
            set
            {
                _IsDeviceNumberPageVisible = value;
                OnPropertyChanged(nameof(IsDeviceNumberPageVisible));
            }
        }

        /// <summary>
        /// Same pattern as IsPinCodeValid, but it drives DeviceNumberColor; CheckEntry reads it for
        /// the device number page.
        /// </summary>
        private bool _IsDeviceNumberValid;
        /// <summary>
        /// Checks and enables the save button.
        /// </summary>
        public bool IsDeviceNumberValid
        {
            get => _IsDeviceNumberValid;
            set
            {
                _IsDeviceNumberValid = value;
                if (value == true)
                {
                    DeviceNumberColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
                    CancelSaveButtons.IsSaveVisible = true;
                }
                else
                {
                    DeviceNumberColor = OEMModel.DisableColor;
                    CancelSaveButtons.IsSaveVisible = false;
                }
                OnPropertyChanged(nameof(IsDeviceNumberValid));
            }
        }

        private string _DeviceNumberValue;
        /// <summary>
        /// Device number value.
        /// </summary>
        public string DeviceNumberValue
        {
            get => _DeviceNumberValue;
            set
            {
                _DeviceNumberValue = value;
                OnPropertyChanged(nameof(DeviceNumberValue));
            }
        }

        /// <summary>
        /// A null localization string falls back to empty, so the initial headline is not null.
        /// </summary>
        private string _DeviceNumberEntryHeadline = Localization.DeviceNumber ?? "";
        /// <summary>
        /// Device number entry headline.
        /// </summary>
        public string DeviceNumberEntryHeadline
        {
            get => _DeviceNumberEntryHeadline;
            set
            {
                _DeviceNumberEntryHeadline = value;
                OnPropertyChanged(nameof(DeviceNumberEntryHeadline));
            }
        }

        /// <summary>
        /// Set from the page's EntryPreFix when the device number page opens, or from the helper in
        /// GetAndSetClockNumberName.
        /// </summary>
        private string _ClockTypeName;
        /// <summary>
        /// Name prefix of the clock type.
        /// </summary>
        public string ClockTypeName
        {
            get => _ClockTypeName;
            set
            {
                _ClockTypeName = value;
                OnPropertyChanged(nameof(ClockTypeName));
            }
        }

        private Color _DeviceNumberColor = OEMModel.DisableColor;
        /// <summary>
        /// Device number color.
        /// </summary>
        public Color DeviceNumberColor
        {
            get => _DeviceNumberColor;
            set
            {
                _DeviceNumberColor = value;
                OnPropertyChanged(nameof(DeviceNumberColor));
            }
        }

        private bool _ISDeviceNamePageVisible;
        /// <summary>
        /// Is device name page visible.
        /// </summary>
        public bool ISDeviceNamePageVisible
        {
            get => _ISDeviceNamePageVisible;
            set
            {
                _ISDeviceNamePageVisible = value;
                OnPropertyChanged(nameof(ISDeviceNamePageVisible));
            }
        }

        /// <summary>
        /// Shared by the device name page and the channel name page; SetCorrectView fills it from
        /// whichever of the two is current.
        /// </summary>
        private string _DeviceNameHeadline = Localization.Gerätename ?? "";
        /// <summary>
        /// Device name headline.
        /// </summary>
        public string DeviceNameHeadline
        {
            get => _DeviceNameHeadline;
            set
            {
                _DeviceNameHeadline = value;
                OnPropertyChanged(nameof(DeviceNameHeadline));
            }
        }

        private string _DeviceNameValue;
        /// <summary>
        /// Device name value.
        /// </summary>
        public string DeviceNameValue
        {
            get => _DeviceNameValue;
            set
            {
                _DeviceNameValue = value;
                OnPropertyChanged(nameof(DeviceNameValue));
                // Here validity comes from the value itself: one or more characters enables Save
                // and the OEM colour, and an empty string disables both. CheckEntry repeats the
                // same length test when Save is pressed.
                if (_DeviceNameValue.Length > 0)
                {
                    DeviceNameColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
                    CancelSaveButtons.IsSaveVisible = true;
                }
                else
                {
                    DeviceNameColor = OEMModel.DisableColor;
                    CancelSaveButtons.IsSaveVisible = false;
                }
            }
        }

        private Color _DeviceNameColor = OEMModel.DisableColor;
        /// <summary>
        /// Device name color.
        /// </summary>
        public Color DeviceNameColor
        {
            get => _DeviceNameColor;
            set
            {
                _DeviceNameColor = value;
                OnPropertyChanged(nameof(DeviceNameColor));
            }
        }

        private bool _IsChannelPageVisible;
        /// <summary>
        /// Is channel page visible.
        /// </summary>
        public bool IsChannelPageVisible
        {
            get => _IsChannelPageVisible;
            set
            {
                _IsChannelPageVisible = value;
                OnPropertyChanged(nameof(IsChannelPageVisible));
            }
        }

        /// <summary>
        /// Gets or sets the focus entry binding.
        /// </summary>
        public ICommand FocusEntryBinding { get; set; }

        /// <summary>
        /// One entry is appended for each step saved successfully, in the order saved; failed pin
        /// attempts add nothing. GotoNextView uses its count to end a pin-only sequence early.
        /// </summary>
        public List<Configuration> CompletedConfigResult { get; set; } = new List<Configuration>();

        private CancelSaveButtonClass _CancelSaveButtons = new CancelSaveButtonClass();
        /// <summary>
        /// Gets and sets cancel save buttons.
        /// </summary>
        public CancelSaveButtonClass CancelSaveButtons
        {
            get => _CancelSaveButtons;
            set => _CancelSaveButtons = value;
        }

        #endregion Binding fields

        #region Class fields
        /// <summary>
        /// The current step is always index 0. The constructor stores the caller's list itself, so
        /// the removals and retry insertions made here change that same list.
        /// </summary>
        public List<BTKonfigurations> ListOfConfigurationPages { get; set; } = new List<BTKonfigurations>();
        private BLEDevice BLE { get; set; }
        private BLEDeviceStruct DeviceToConnectTo { get; set; }
        /// <summary>
        /// When true, a pin page reads the current pin from the device as it opens, and saving that
        /// page skips the unlock write.
        /// </summary>
        private bool IsDeviceUnlocked { get; set; }
        private int NoOfChannels { get; set; }
        #endregion Class fields

        #region Binding Fields
        private string _MiPuckLabel = OEMModel.MiPuckLabel;

        /// <summary>
        /// Mi puck label.
        /// </summary>
        /// <value>The mi puck label.</value>
        public string MiPuckLabel
        {
            get => _MiPuckLabel;
            set
            {
                _MiPuckLabel = value;
                OnPropertyChanged(nameof(MiPuckLabel));
            }
        }

        /// <summary>
        /// Only HomeTapped is wired, in the constructor.
        /// </summary>
        private ButtonBarClass _ButtonBar = new ButtonBarClass();
        /// <summary>
        /// Gets the button bar.
        /// </summary>
        /// <value>The button bar.</value>
        public ButtonBarClass ButtonBar
        {
            get => _ButtonBar;
            set
            {
                _ButtonBar = value;
                OnPropertyChanged(nameof(ButtonBar));
            }
        }
        #endregion Binding Fields

        #region Constructor

        /// <summary>
        /// Fields are assigned before SetCorrectView because it reads the page list and
        /// IsDeviceUnlocked. The list must hold at least one page, since First() throws on an empty
        /// list. SetCorrectView is async void, so for a pin page on an unlocked device the
        /// constructor returns before the pin has been read.
        /// </summary>
        public BTConfigurationViewModel(List<BTKonfigurations> ListOfConfigurationPages, BLEDeviceStruct deviceToConnectTo, BLEDevice currentBLEDevice, bool IsDeviceUnlocked = false, int NoOfChannels = 1)
        {
            this.ListOfConfigurationPages = ListOfConfigurationPages;
            this.DeviceToConnectTo = deviceToConnectTo;
            this.BLE = currentBLEDevice;
            this.IsDeviceUnlocked = IsDeviceUnlocked;
            this.NoOfChannels = NoOfChannels;
            // This is a get-only property, so it can only be set here. With CurrentRetry starting
            // at 1, a value of 3 allows three attempts in total.
            PincodeRetries = 3;
            SetCorrectView();

            CancelSaveButtons.ButtonPressed = new Command(ButtonWasPressed);

            // Home leaves the dialog outright: listeners are told it was cancelled before the app
            // returns to the home page.
            ButtonBar.HomeTapped = new Command(() =>
            {
                BTConfigurationCancelClicked?.Invoke(null, EventArgs.Empty);
                GoBackToHomePageClass.GoBackToHomePage();
            });

            // The parameter is expected to be the Entry to focus.
            FocusEntryBinding = new Command(FocusEntryHasChanged);

        }

        #endregion Constructor

        #region private Methods

        /// <summary>
        /// Hides all panels first so only the current step's panel is visible, then copies that
        /// step's texts into the bound properties. Both pin types share the pin panel, and the name
        /// and channel types share the name value and headline. A page type that is not listed
        /// leaves every panel hidden. Values typed on earlier panels are not cleared.
        /// </summary>
        private async void SetCorrectView()
        {
            BTKonfigurations View = ListOfConfigurationPages.First();
            DisableAllViews();
            switch (View.ConfigPage)
            {
                case en_BTKonfigurations.en_EQUIPMENTPINCODE:
                    IsPinCodePageVisible = true;
                    PinCodeEntryHeadline = View.EntryHeadline;
                    IsPinCodeTryVisible = View.IsEntryReTryVisible;
                    PinCodeTryLabel = View.EntryRetryLabel;

                    break;

                case en_BTKonfigurations.en_PINCODE:
                    IsPinCodePageVisible = true;
                    PinCodeEntryHeadline = View.EntryHeadline;
                    if (IsDeviceUnlocked)
                    {
                        // The awaited read runs before the retry fields are set, so those two
                        // update only after the device answers.
                        await ReadPinCodeFromDevice();
                    }
                    IsPinCodeTryVisible = View.IsEntryReTryVisible;
                    PinCodeTryLabel = View.EntryRetryLabel;
                    break;

                case en_BTKonfigurations.en_DEVICENUMBER:
                    IsDeviceNumberPageVisible = true;
                    ClockTypeName = View.EntryPreFix;
                    DeviceNumberValue = View.EntryValue;
                    break;

                case en_BTKonfigurations.en_DEVICENAME:
                    ISDeviceNamePageVisible = true;
                    DeviceNameHeadline = View.EntryHeadline;
                    DeviceNameValue = View.EntryValue;
                    break;

                case en_BTKonfigurations.en_CHANNELNAME:
                    IsChannelPageVisible = true;
                    DeviceNameHeadline = View.EntryHeadline;
                    DeviceNameValue = View.EntryValue;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// CurrentRetry counts attempts and starts at 1. IsPinCodeCancelled tells ButtonWasPressed
        /// that FireCorrectEvent gave up after the last attempt, so it must not advance.
        /// IsSaveInProgress blocks a second Save while one is still running.
        /// </summary>
        private int CurrentRetry = 1;
        private int PincodeRetries { get; }
        private bool IsPinCodeCancelled;
        private bool IsSaveInProgress;
        /// <summary>
        /// Puts the current pin page back for another attempt. It inserts the same object at index
        /// 1, so when GotoNextView removes index 0 that page becomes current again, now showing the
        /// retry label. Trace with three allowed attempts: the first failure raises CurrentRetry to
        /// 2 and shows "2/3", the second shows "3/3", and the third returns false. CurrentRetry is
        /// never reset in this class, so the count spans every pin page in the list.
        /// </summary>
        private bool CheckIfPinCodePageIsMultipleTimesAvailable()
        {
            if(CurrentRetry < PincodeRetries)
            {
                CurrentRetry++;
                BTKonfigurations PinCodeConfigPage = ListOfConfigurationPages.First();
                PinCodeConfigPage.IsEntryReTryVisible = true;
                PinCodeConfigPage.EntryRetryLabel = $"{CurrentRetry}/{PincodeRetries}";
                ListOfConfigurationPages.Insert(1, PinCodeConfigPage);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disables all views.
        /// </summary>
        private void DisableAllViews()
        {
            IsPinCodePageVisible = false;
            IsDeviceNumberPageVisible = false;
            ISDeviceNamePageVisible = false;
            IsChannelPageVisible = false;
        }

        /// <summary>
        /// Reads the pin code from device.
        /// </summary>
        /// <returns>The pin code from device.</returns>
        private async Task ReadPinCodeFromDevice()
        {
            // On success ResultObject is cast straight to string. On failure the method returns
            // without a change, and the entry keeps its current value.
            BLEDevice.UARTResponseClass result = await BLE.ReadPinCodeAsync();
            if (result.IsSuccessful == false)
            {
                return;
            }

            PinCodeValue = (string)result.ResultObject;
        }

        /// <summary>
        /// Uns the lock with user pin code.
        /// </summary>
        /// <returns>The lock with user pin code.</returns>
        private async Task<bool> UnlockWithUserPinCode(BTKonfigurations configPage)
        {
            // Picks the write by page type: an ordinary pin goes to the unlock-by-pin write, and
            // an equipment pin is framed as a byte list. Any other type sends nothing. The method
            // returns the response's IsSuccessful flag.
            var result = new BLEDevice.UARTResponseClass();
            switch (configPage.ConfigPage)
            {
                case en_BTKonfigurations.en_PINCODE:
                    result = await BLE.WriteUnlockViaPinCodeAsync(this.PinCodeValue);
                    break;

                case en_BTKonfigurations.en_EQUIPMENTPINCODE:
                    // Payload layout is the equipment ID byte, the data type byte, then one ASCII
                    // byte per pin character. For ID 2, type 5 and pin "1234" that gives 2, 5,
                    // 0x31, 0x32, 0x33, 0x34. Encoding.ASCII writes any non-ASCII character as '?'
                    // (0x3F).
                    var EquipmentData = new List<byte>();
                    EquipmentData.Add((byte)configPage.EquipmentID);
                    EquipmentData.Add((byte)configPage.EquipmentDeviceDataType);
                    Encoding.ASCII.GetBytes(this.PinCodeValue).ToList().ForEach(x =>
                    {
                        EquipmentData.Add(x);
                    });

                    result = await BLE.WriteEquipmentPincodeAsync(EquipmentData);
                    break;

                default:
                    break;
            }

            if (result.IsSuccessful == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets a clock name and number for the target device through the helper and shows them on
        /// the device number page. Any number that is not exactly four characters becomes "0000":
        /// "123" and "12345" both do, while "0420" is kept.
        /// </summary>
        private void GetAndSetClockNumberName()
        {
            (string ClockName, string ClockNumber) ClockNumberAndName = HelperClass<string>.GetClockNameAndClockNumber(this.DeviceToConnectTo);
            if (ClockNumberAndName.ClockNumber.Length != 4)
            {
                ClockNumberAndName.ClockNumber = "0000";
            }
            DeviceNumberValue = ClockNumberAndName.ClockNumber;
            ClockTypeName = ClockNumberAndName.ClockName;
        }


        /// <summary>
        /// Moves to the next step or ends the dialog. Ending raises ConfigurationFinishedChanged
        /// with the collected results and pops the current page from the main page's navigation
        /// stack.
        /// </summary>
        private async void GotoNextView()
        {
            // The All test also holds when several pin pages remain, so a caller list of two pin
            // pages ends after the first success without showing the second.
            if (ListOfConfigurationPages.All(p => p.ConfigPage == en_BTKonfigurations.en_PINCODE) &&
                CompletedConfigResult.Count() > 0)
            {
                //if we only have a pin code view and we have already something in our CompleteConfigResult list
                //we do not need to read back settings from device
                ConfigurationFinishedChanged?.Invoke(CompletedConfigResult, EventArgs.Empty);

                //and we have to make sure, we are returning back
                await Application.Current.MainPage.Navigation.PopAsync();
                return;
            }

            // With more than one page left, the finished step is dropped so the next page, or a
            // reinserted retry page, becomes index 0.
            if (ListOfConfigurationPages.Count > 1)
            {
                ListOfConfigurationPages.RemoveAt(0);
                SetCorrectView();
            }
            else
            {
                ConfigurationFinishedChanged?.Invoke(CompletedConfigResult, EventArgs.Empty);
                await Application.Current.MainPage.Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Decides whether Save may proceed for the current step. Pin and number pages rely on
        /// validity flags that this class does not assign, while name and channel pages need at
        /// least one character. Any other page type returns false, so Save does nothing for it.
        /// </summary>
        private bool CheckEntry()
        {
            bool CanContinue = false;

            BTKonfigurations ConfigurationPage = this.ListOfConfigurationPages.First();
            switch (ConfigurationPage.ConfigPage)
            {
                case en_BTKonfigurations.en_PINCODE:
                case en_BTKonfigurations.en_EQUIPMENTPINCODE:
                    CanContinue = IsPinCodeValid;
                    break;

                case en_BTKonfigurations.en_DEVICENUMBER:
                    CanContinue = IsDeviceNumberValid;
                    break;

                case en_BTKonfigurations.en_DEVICENAME:
                case en_BTKonfigurations.en_CHANNELNAME:
                    if (DeviceNameValue.Length > 0)
                    {
                        CanContinue = true;
                    }
                    break;

                default:
                    break;
            }

            return CanContinue;
        }

        /// <summary>
        /// Performs the side effect of the current step. A pin step must unlock the device before
        /// its value is recorded. On failure it either queues a retry page and returns, or, after
        /// the last attempt, sets IsPinCodeCancelled and raises the static cancel event. Each
        /// successful step appends one Configuration and raises its instance event; the page list
        /// changes here only through a retry.
        /// </summary>
        private async Task FireCorrectEvent()
        {
            BTKonfigurations ConfigurationPage = this.ListOfConfigurationPages.First();
            switch (ConfigurationPage.ConfigPage)
            {
                case en_BTKonfigurations.en_EQUIPMENTPINCODE:
                    bool IsUnlocked = await UnlockWithUserPinCode(ConfigurationPage);
                    if (IsUnlocked == false)
                    {
                        if (CheckIfPinCodePageIsMultipleTimesAvailable())
                        {
                            return;
                        }
                        IsPinCodeCancelled = true;
                        BTConfigurationCancelClicked?.Invoke(null, EventArgs.Empty);
                        return;
                    }

                    CompletedConfigResult.Add(new Configuration()
                    {
                        en_Config = en_BTKonfigurations.en_EQUIPMENTPINCODE,
                        ConfigValue = PinCodeValue
                    });

                    PinCodeChanged?.Invoke(PinCodeValue, EventArgs.Empty);

                    break;

                case en_BTKonfigurations.en_PINCODE:
                    // On a device that is already unlocked, the pin is recorded without being
                    // written to the device.
                    if (IsDeviceUnlocked == false)
                    {
                        //Send this pin to the device
                        IsUnlocked = await UnlockWithUserPinCode(ConfigurationPage);
                        // IsUnlocked is the local declared in the equipment case. Switch sections
                        // share one scope, so removing that case would break this one.
                        if (IsUnlocked == false)
                        {
                            if (CheckIfPinCodePageIsMultipleTimesAvailable())
                            {
                                return;
                            }
                            IsPinCodeCancelled = true;
                            BTConfigurationCancelClicked?.Invoke(null, EventArgs.Empty);
                            return;
                        }
                    }

                    CompletedConfigResult.Add(new Configuration()
                    {
                        en_Config = en_BTKonfigurations.en_PINCODE,
                        ConfigValue = PinCodeValue
                    });

                    PinCodeChanged?.Invoke(PinCodeValue, EventArgs.Empty);
                    break;

                case en_BTKonfigurations.en_DEVICENUMBER:
                    CompletedConfigResult.Add(new Configuration()
                    {
                        en_Config = en_BTKonfigurations.en_DEVICENUMBER,
                        ConfigValue = DeviceNumberValue
                    });

                    DeviceNumberChanged?.Invoke(DeviceNumberValue, EventArgs.Empty);
                    break;

                case en_BTKonfigurations.en_DEVICENAME:
                    CompletedConfigResult.Add(new Configuration()
                    {
                        en_Config = en_BTKonfigurations.en_DEVICENAME,
                        ConfigValue = DeviceNameValue
                    });

                    DeviceNameChanged?.Invoke(DeviceNameValue, EventArgs.Empty);
                    break;

                // Channel names come from the shared name entry, DeviceNameValue, but are tagged
                // en_CHANNELNAME and raise ChannelNameChanged.
                case en_BTKonfigurations.en_CHANNELNAME:
                    CompletedConfigResult.Add(new Configuration()
                    {
                        en_Config = en_BTKonfigurations.en_CHANNELNAME,
                        ConfigValue = DeviceNameValue
                    });
                    ChannelNameChanged?.Invoke(DeviceNameValue, EventArgs.Empty);
                    break;

                default:
                    break;
            }
        }

        #endregion private Methods

        #region Button Bindings methods
        /// <summary>
        /// Buttons the was pressed.
        /// </summary>
        /// <param name="obj">Object.</param>
        private async void ButtonWasPressed(object obj)
        {
            //We have to cast first
            if (obj is null)
            {
                return;
            }
            // The parameter must be a boxed BTConfigurationButtons value; unboxing any other type
            // throws InvalidCastException.
            var myAction = (BTConfigurationButtons)obj;

            switch (myAction)
            {
                // Cancel does not navigate here; it only raises the static event.
                case BTConfigurationButtons.Cancel:
                    BTConfigurationCancelClicked?.Invoke(null, EventArgs.Empty);
                    break;

                case BTConfigurationButtons.Save:
                    // A Save tap that arrives while an earlier save is still waiting for the
                    // device is dropped, so the same step is not recorded twice.
                    if (IsSaveInProgress)
                    {
                        break;
                    }
                    if (CheckEntry())
                    {
                        // GotoNextView runs after this unless the pin attempts ran out. That is how
                        // a retry page inserted at index 1 becomes the current page.
                        IsSaveInProgress = true;
                        try
                        {
                            // Cleared before each attempt so a cancel left from an earlier save
                            // cannot block this one.
                            IsPinCodeCancelled = false;
                            await FireCorrectEvent();

                            //Now we are navigating back
                            if (IsPinCodeCancelled == false)
                            {
                                // GotoNextView is async void and is not awaited, so the finally
                                // block clears IsSaveInProgress once navigation has started, not
                                // when it has finished.
                                GotoNextView();
                            }
                        }
                        finally
                        {
                            IsSaveInProgress = false;
                        }

                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Focuses the entry has changed.
        /// </summary>
        /// <param name="obj">Object.</param>
        void FocusEntryHasChanged(object obj)
        {
            // A null parameter, or any type other than Entry, is ignored.
            if (obj is null)
            {
                return;
            }

            (obj as Entry)?.Focus();
        }
        #endregion Button Bindings methods

        #region INotifyPropertyChanged implementation
        /// <summary>
        /// Event for Notify property values to the main form
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to cause the Event for property to change if value changes
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // PropertyChanged is null until a binding subscribes, and in that case nothing is
            // raised. Every caller here passes nameof explicitly, so the CallerMemberName default
            // is not relied on.
            if (PropertyChanged is null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged implementation
    }
}
