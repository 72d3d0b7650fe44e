/*
 * Backs the NFC transfer popup with bindable text, colour, visibility and progress values, and
 * raises PropertyChanged whenever one of them is set. Each instance subscribes to the shared
 * CrossNFC.Current.OnEventAppeared event when it is built and stays subscribed until Dispose is
 * called. Incoming NFC events are turned into result text, error messages and animation state for
 * the view. When a DetectedClockUsedPassword event arrives, its bytes are stored and looked up in
 * the password list given to the constructor, and the matching clock name is shown. Both cancel
 * commands report back to the owner through CancelClickEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using AppLanguages;
using static Plugin.Clocks.TransferTechnology;
using Plugin.NFC;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.NFC;
using Xamarin.Forms;

namespace Save_n_carry.ViewModels.NFC
{
    public class NFCPopUpViewModel : INotifyPropertyChanged
    {
        private double _ProgressValue;
        private double _ProgressWidth;
        
        private string _SchreibenViaBLE = AppResources.Notifications.NFC.NFCDialog.Transfer_Dialog_Headline;
        private string _BLEConnected = AppResources.Localization.Connected;
        private string _BLEResult = "";
        private string _ErrorDescription = "";
        private bool _ActivityIndicatorIsRunning = true;

        private bool _ProgressIsVisible;
        private bool _IsErrorVisible;

        private bool _IsTransactionVisible;
        private Color _BLEConnectedTextColor = Color.Black;
        private Color _BLEResultTextColor = Color.Gray;
        private Color _ErrorTextColor = Color.Red;
        private bool _IsAnimationRunning = true;
        private string _Transfer = AppResources.Localization.Transfer ?? "";
        private string _NFCDescriptionText = AppResources.Notifications.NFC.NFCDialog.Descr_Dialog_Transceive ?? "";

        /// <summary>
        /// Holds the bytes from the last DetectedClockUsedPassword event, or null when that event
        /// came with indicator false, so readers must handle null.
        /// </summary>
        public List<byte> NFC_UsedPassword { get; set; } = new List<byte>();

        /// <summary>
        /// Lookup table searched for the detected password bytes; the constructor replaces it with
        /// its argument, which must not be null, or the foreach in the lookup throws once a
        /// password event arrives.
        /// </summary>
        private List<EEPROM_Password_Class> EasyPasswordList = new List<EEPROM_Password_Class>();
        private bool _CancelChanged;
        private bool _IsDescriptionVisible = true;

        /// <summary>
        /// Clock name from the last password lookup, or empty when no list entry matched.
        /// </summary>
        private string FoundClockName { get; set; } = string.Empty;
        private Event_Names LastEvent { get; set; } = Event_Names.RW_finished;

        /// <summary>
        /// Raised by both cancel commands with a boxed true as sender and EventArgs.Empty, so
        /// owners should not rely on the sender being this view model.
        /// </summary>
        public event EventHandler CancelClickEvent;

        public string SchreibenViaBLE
        {
            get => _SchreibenViaBLE;
            set
            {
                _SchreibenViaBLE = value;
                OnPropertyChanged("SchreibenViaBLE");
            }
        }

        public string BLEConnected
        {
            get => _BLEConnected;
            set
            {
                _BLEConnected = value;
                OnPropertyChanged("BLEConnected");
            }
        }

        public string BLEResult
        {
            get => _BLEResult;
            set
            {
                _BLEResult = value;
                OnPropertyChanged("BLEResult");
            }
        }

        public string ErrorDescription
        {
            get => _ErrorDescription;
            set
            {
                _ErrorDescription = value;
                OnPropertyChanged("ErrorDescription");
            }
        }

        public bool ActivityIndicatorIsRunning
        {
            get => _ActivityIndicatorIsRunning;
            set
            {
                _ActivityIndicatorIsRunning = value;
                OnPropertyChanged("ActivityIndicatorIsRunning");
            }
        }

        public Color BLEConnectedTextColor
        {
            get => _BLEConnectedTextColor;
            set
            {
                _BLEConnectedTextColor = value;
                OnPropertyChanged("BLEConnectedTextColor");
            }
        }

        public Color BLEResultTextColor
        {
            get => _BLEResultTextColor;
            set
            {
                _BLEResultTextColor = value;
                OnPropertyChanged("BLEResultTextColor");
            }
        }

        public Color ErrorTextColor
        {
            get => _ErrorTextColor;
            set
            {
                _ErrorTextColor = value;
                OnPropertyChanged("ErrorTextColor");
            }
        }

        public double ProgressValue
        {
            get => _ProgressValue;
            set
            {
                _ProgressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public double ProgressWidth
        {
            get => _ProgressWidth;
            set
            {
                _ProgressWidth = value;
                OnPropertyChanged("ProgressWidth");
            }
        }

        public bool ProgressIsVisible
        {
            get => _ProgressIsVisible;
            set
            {
                _ProgressIsVisible = value;
                OnPropertyChanged("ProgressIsVisible");
            }
        }

        public bool IsErrorVisible
        {
            get => _IsErrorVisible;
            set
            {
                _IsErrorVisible = value;
                OnPropertyChanged("IsErrorVisible");
            }
        }

        public bool IsTransactionVisible
        {
            get => _IsTransactionVisible;
            set
            {
                _IsTransactionVisible = value;
                OnPropertyChanged("IsTransactionVisible");
            }
        }

        public bool IsAnimationRunning
        {
            get => _IsAnimationRunning;
            set
            {
                _IsAnimationRunning = value;
                OnPropertyChanged("IsAnimationRunning");
            }
        }

        public ICommand CancelClicked { get; set; }
        private bool CloseInFrontOfOpen { get; set; }

        public string Transfer
        {
            get => _Transfer;
            set
            {
                _Transfer = value;
                OnPropertyChanged("Transfer");
            }
        }

        public ICommand TransActionCancelClicked { get; set; }

        public string NFCDescriptionText
        {
            get => _NFCDescriptionText;
            set
            {
                _NFCDescriptionText = value;
                OnPropertyChanged("NFCDescriptionText");
            }
        }

        /// <summary>
        /// The setter only stores the value and raises no PropertyChanged, so a bound control will
        /// not refresh when it changes.
        /// </summary>
        public bool CancelChanged
        {
            get => _CancelChanged;
            set
            {
                if (_CancelChanged != value)
                {
                    _CancelChanged = value;
                }
            }
        }

        /// <summary>
        /// Decides whether a ClockFound event already counts as the end of the operation (success
        /// text shown, animation stopped).
        /// </summary>
        public bool CloseAfterRead { get; set; }

        public bool IsDescriptionVisible
        {
            get => _IsDescriptionVisible;
            set
            {
                _IsDescriptionVisible = value; OnPropertyChanged("IsDescriptionVisible");
            }
        }

        /// <summary>
        /// Both commands share one handler, so Cancel and the in-transaction cancel behave the
        /// same. The plugin event is shared, so the plugin keeps this instance alive and updating
        /// until Dispose removes the handler.
        /// </summary>
        public NFCPopUpViewModel()
        {
            CancelClicked = new Command(CancelClickedEvent);
            TransActionCancelClicked = new Command(CancelClickedEvent);
            CrossNFC.Current.OnEventAppeared -= Current_OnEventAppeared;
            CrossNFC.Current.OnEventAppeared += Current_OnEventAppeared;
        }

        /// <summary>
        /// Not tied to IDisposable: the owner must call this when the popup closes, or later NFC
        /// events keep changing this view model.
        /// </summary>
        internal void Dispose()
        {
            CrossNFC.Current.OnEventAppeared -= Current_OnEventAppeared;
        }

        /// <summary>
        /// Sizes the progress bar from the main page width, which requires
        /// Application.Current.MainPage to be set. For example, a width of 360 gives 260, a width
        /// of 600 is capped at 400, and a width of 200 or less leaves ProgressWidth at 0.
        /// </summary>
        public NFCPopUpViewModel(Image RotatingIcon, List<EEPROM_Password_Class> easyPasswordList, bool CloseAfterRead = true)
        : this()
        {
            this.CloseAfterRead = CloseAfterRead;
            EasyPasswordList = easyPasswordList;
            double FrameWidth = Application.Current.MainPage.Width;

            if (FrameWidth > 200)
            {
                if (FrameWidth < 500)
                {
                    ProgressWidth = FrameWidth - 100;
                }
                else
                {
                    ProgressWidth = 400;
                }
            }
        }

        /// <summary>
        /// Only shows the error area and message; the result text and the animation are left as
        /// they are.
        /// </summary>
        public void SetWrongClockWarning()
        {
            IsErrorVisible = true;
            ErrorDescription = AppResources.Notifications.NFC.NFCDialog.NFC_WrongTimeSwitch;
        }

        /// <summary>
        /// Puts the short PIN message in BLEResult and the longer explanation in ErrorDescription.
        /// </summary>
        public void SetPinCodeActiveWarning()
        {
            IsErrorVisible = true;
            BLEResult = AppResources.Notifications.NFC.NFCDialog.PinCode_Error;
            ErrorDescription = AppResources.Notifications.NFC.NFCDialog.PinCode_Error_Description;
        }

        /// <summary>
        /// Runs for every NFC plugin event for as long as this instance is subscribed. Only
        /// DetectedClockUsedPassword reads indicator and data; the switch ignores any event it does
        /// not list.
        /// </summary>
        private void Current_OnEventAppeared(Event_Names Name, bool indicator = false, byte[] data = null)
        {

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // Stored before the switch so that the lookup in the matching case sees the new bytes.
            // With indicator true, data must not be null, or ToList throws.
            if (Name == Event_Names.DetectedClockUsedPassword)
            {
                NFC_UsedPassword = indicator == true ? data.ToList() : null;
            }

            switch (Name)
            {
                // Both failure events produce the same red failed result and stop the animation.
                case Event_Names.NoiOSDevice:
                    BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed ?? "";
                    BLEResultTextColor = Color.Red;
                    IsAnimationRunning = false;
                    break;
                case Event_Names.UnfixableProblem:
                    BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed ?? "";
                    BLEResultTextColor = Color.Red;
                    IsAnimationRunning = false;
                    break;
                // While reading or writing, the description is replaced by the transaction view.
                case Event_Names.RW_ongoing:
                    IsDescriptionVisible = false;
                    IsTransactionVisible = true;
                    break;
                case Event_Names.RW_finished:
                    IsAnimationRunning = false;
                    break;
                // When CloseAfterRead is false, finding the clock only marks a step: the animation
                // keeps running until SUCCESS or RW_finished.
                case Event_Names.ClockFound:
                    if (CloseAfterRead)
                    {
                        BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull ?? "";
                        IsAnimationRunning = false;
                    }
                    break;
                case Event_Names.SUCCESS:
                    BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull ?? "";
                    IsAnimationRunning = false;
                    break;
                // Unlike SetPinCodeActiveWarning, this joins both PIN strings into
                // ErrorDescription with a newline and leaves BLEResult untouched.
                case Event_Names.PinCode_NotInPassList:
                    ErrorDescription = AppResources.Notifications.NFC.NFCDialog.PinCode_Error + "\n" +
                                       AppResources.Notifications.NFC.NFCDialog.PinCode_Error_Description;
                    IsErrorVisible = true;
                    IsAnimationRunning = false;
                    break;
                case Event_Names.DetectedClockUsedPassword:
                    (bool isFound, en_NFCPasswords usedPassword, string clockName) = FindEnumPasswordForUsedNFCPassword(NFC_UsedPassword?.ToArray() ?? Array.Empty<byte>());
                    // Replaces the initial Connected text with the clock name, or with an empty
                    // string when no entry matched.
                    BLEConnected = string.IsNullOrWhiteSpace(clockName) ? string.Empty : clockName;
                    FoundClockName = BLEConnected;
                    break;

            }
            stopwatch.Stop();
        }

        /// <summary>
        /// Linear search in list order, where the first entry with equal bytes wins. Its
        /// IntPassword is cast to en_NFCPasswords. When nothing matches, the result is false,
        /// nfc_PinCode_1111 and an empty name.
        /// </summary>
        private (bool isFound, en_NFCPasswords usedPassword, string clockName) FindEnumPasswordForUsedNFCPassword(byte[] UsedNFCPassword)
        {
            en_NFCPasswords FoundPassword = en_NFCPasswords.nfc_PinCode_1111;
            bool IsFound = false;
            string FoundClockname = string.Empty;
            foreach (var i in EasyPasswordList)
            {
                if (CompareUsedNFCPassword(i.BytePassword, UsedNFCPassword))
                {
                    FoundPassword = (en_NFCPasswords)i.IntPassword;
                    IsFound = true;
                    FoundClockname = i.ClockName;
                    break;
                }
            }

            return (IsFound, FoundPassword, FoundClockname);
        }

        /// <summary>
        /// SequenceEqual needs the same length and the same bytes in the same order; for example,
        /// {1,2} does not match {1,2,0}. A null BytePassword in the list throws here.
        /// </summary>
        private bool CompareUsedNFCPassword(byte[] BytePassword, byte[] UsedNFCPassword)
        {
            return BytePassword.SequenceEqual(UsedNFCPassword);
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void CancelClickedEvent(object obj)
        {
            CancelClickEvent?.Invoke(true, EventArgs.Empty);
        }

        //Implement INotifyPropertyChanged
        // Create the OnPropertyChanged method to raise the event
        // The calling member's name will be used as the parameter.

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters pass explicit names, so each string must exactly match its property name, or
        /// bindings to that property will not update.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
