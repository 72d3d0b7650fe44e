/*
 * Shows and edits the external-input settings of up to four channels held in a UserProject's clock
 * options, and in remote mode reads them from and writes them to a connected BLE device. The
 * project constructor fills the mode and per-channel function choice lists, then
 * InitListViewValues, through FillUIList and CreateChX, builds one ExtInputList group per channel
 * with rows for mode, function and the settings that function needs. A row tap arrives through the
 * static ListViewITemTappedEvent and becomes SelectedItem, which runs ItemSelected. ItemSelected
 * shows a choice popup, writes the result with ChangeValuesInProjekt, sends it with
 * SendValuesIfRemote, rebuilds the list and saves the project in the background. Switch and entry
 * rows report through their own events, which are ignored until OnAppearing sets
 * IsFinishedLoading. CheckIfSaveForAllExtInputChannels decides whether a change targets all four
 * channels (ID -1) or only the row's GroupID.
 */
using Plugin;
using Plugin.BLE_ProductDefines;
using Plugin.Clocks;
using Save_n_carry.Models;
using Save_n_carry.Models.BaseClasses.Properties;
using Save_n_carry.Models.BluetoothLE;
using static Save_n_carry.Models.DisplayActionModel.DisplayActionDefines;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.RCPopUpPages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Plugin.BLE_ProductDefines.BLEProductDefines;
using static Plugin.Clocks.ExternalInputClass;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailExternInputDetail : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Kinds of cell a row can be drawn as: plain text, switch or entry. Numbering starts at 1,
        /// so this enum has no zero member and default(en_ExtInputViews) matches none of them.
        /// </summary>
        public enum en_ExtInputViews
        {
            en_MyTextCellView = 1,
            en_MySwitchCellView = 2,
            en_MyEntryCellView = 3
        }

        /// <summary>
        /// The setting a row stands for. en_NOTDEFINED is the zero value, but ExtInputView below
        /// starts every row at en_Function unless its initializer says otherwise.
        /// </summary>
        public enum en_ExtInputCurrentEnum
        {
            en_NOTDEFINED = 0,
            en_Function = 1,
            en_Mode = 2,
            en_StairwayTimer = 3,
            en_OffWarning = 4,
            en_Timer = 5,
            en_Retrigger = 6,
            en_SP_Activation = 7
        }

        /// <summary>
        /// Row model for one setting line. ItemLabel and ItemValue carry the text, GroupID the
        /// 1-based channel number and CurrentEnum the setting. IsTimeValid and SwitchState also
        /// raise a dedicated event, so a page can react to entry and switch edits without filtering
        /// PropertyChanged by name.
        /// </summary>
        public class ExtInputView : INotifyPropertyChanged
        {

            public string ItemLabel { get; set; } = string.Empty;
            public string ItemValue { get; set; } = string.Empty;

            private bool _IsTimeValid;
            public bool IsTimeValid
            {
                // Plain getter; only the setter has side effects.
                get { return _IsTimeValid; }
                // Fires on every assignment, even when the value does not change: first
                // PropertyChanged, then EntryStateHasChanged.
                set { _IsTimeValid = value; OnPropertyChanged(); EntryStateHasChanged?.Invoke(this, EventArgs.Empty); }
            }

            private bool _SwitchState;
            public bool SwitchState
            {
                get { return _SwitchState; }
                // Same pattern as IsTimeValid: PropertyChanged, then SwitchStateHasChanged, on
                // every assignment. Setting it inside an object initializer before any handler is
                // attached reaches no handler.
                set { _SwitchState = value; OnPropertyChanged(); SwitchStateHasChanged?.Invoke(this, EventArgs.Empty); }
            }
            /// <summary>
            /// Plain auto-properties without change notification, so a binding does not refresh
            /// when these are reassigned.
            /// </summary>
            public int iShownEnum { get; set; }
            public int GroupID { get; set; }

            /// <summary>
            /// Defaults make a new row a text cell editing the function unless the initializer sets
            /// other values.
            /// </summary>
            public en_ExtInputViews ViewItem { get; set; } = en_ExtInputViews.en_MyTextCellView;
            public en_ExtInputCurrentEnum CurrentEnum { get; set; } = en_ExtInputCurrentEnum.en_Function;

            /// <summary>
            /// Raised by the SwitchState and IsTimeValid setters with this row as sender and empty
            /// event args.
            /// </summary>
            public event EventHandler SwitchStateHasChanged;
            public event EventHandler EntryStateHasChanged;

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName fills in the calling property's name, so setters call it without
            /// arguments.
            /// </summary>
            void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Backing fields for the per-channel label and value properties below, laid out in four
        /// blocks for CH1 to CH4.
        /// </summary>
        private string _extInputFunction_Label_CH1;
        private string _StairwayTimer_Label_CH1;
        private string _OffWarning_Label_CH1;
        private string _SchalterOrTaster_Label_CH1;
        private string _extInputFunction_Value_CH1;
        private string _StairwayTimer_Value_CH1;
        private string _SchalterOrTaster_Value_CH1;
        private string _extInputFunction_Label_CH2;
        private string _StairwayTimer_Label_CH2;
        private string _OffWarning_Label_CH2;
        private string _SchalterOrTaster_Label_CH2;
        private string _extInputFunction_Value_CH2;
        private string _StairwayTimer_Value_CH2;
        private string _SchalterOrTaster_Value_CH2;
        private string _extInputFunction_Label_CH3;
        private string _StairwayTimer_Label_CH3;
        private string _OffWarning_Label_CH3;
        private string _SchalterOrTaster_Label_CH3;
        private string _extInputFunction_Value_CH3;
        private string _StairwayTimer_Value_CH3;
        private string _SchalterOrTaster_Value_CH3;
        private string _extInputFunction_Label_CH4;
        private string _StairwayTimer_Label_CH4;
        private string _OffWarning_Label_CH4;
        private string _SchalterOrTaster_Label_CH4;
        private string _extInputFunction_Value_CH4;
        private string _StairwayTimer_Value_CH4;
        private string _SchalterOrTaster_Value_CH4;
        /// <summary>
        /// Backing field of ListOfExtInputChannels; replaced as a whole by FillUIList.
        /// </summary>
        private List<ExtInputList> _listOfExtInputChannels;

        /// <summary>
        /// Guard that keeps a second popup from opening while one is awaited. ItemSelected sets it
        /// before and clears it after each popup, and OnBackButtonPressed reads it to decide
        /// whether a back press should close the popup instead of the page.
        /// </summary>
        private bool IsUserChoicePopAlreadyOpen { get; set; }
        /// <summary>
        /// Function choices for each channel, filled by LoadAvailableInputFunctions from the
        /// definition that matches the channel's current mode. GetAvailableFunctionsForGroup hands
        /// out these same list instances, so clearing or refilling one is seen by every holder.
        /// </summary>
        private List<CustomListClass.CustomDisplayActionList> AvailableFunctionsList_Ch1 { get; set; } = new List<CustomListClass.CustomDisplayActionList>();
        private List<CustomListClass.CustomDisplayActionList> AvailableFunctionsList_Ch2 { get; set; } = new List<CustomListClass.CustomDisplayActionList>();
        private List<CustomListClass.CustomDisplayActionList> AvailableFunctionsList_Ch3 { get; set; } = new List<CustomListClass.CustomDisplayActionList>();
        private List<CustomListClass.CustomDisplayActionList> AvailableFunctionsList_Ch4 { get; set; } = new List<CustomListClass.CustomDisplayActionList>();
        /// <summary>
        /// Mode choices shared by all channels. LoadAvailableInputModes appends to it from the
        /// constructor, and nothing in this class clears it.
        /// </summary>
        private List<CustomListClass.CustomDisplayActionList> AvailableModeList { get; set; } = new List<CustomListClass.CustomDisplayActionList>();


        /// <summary>
        /// Backing field of SelectedItem; null between selections, which SetSelectedItem relies on
        /// to stop its re-entry.
        /// </summary>
        Models.BaseClasses.Properties.ExtInputView _SelectedItem;

        /// <summary>
        /// Send and settings buttons are hidden; only the Home command is wired, by
        /// InitRelayCommands.
        /// </summary>
        private ButtonBarClass _ButtonBar = new ButtonBarClass() { IsSendButtonVisible= false, IsSettingsButtonVisible = false };
        public ButtonBarClass ButtonBar { get { return _ButtonBar; } set { _ButtonBar = value; OnPropertyChanged("ButtonBar"); } }

        /// <summary>
        /// Defaults to true and is overwritten from clockOptions in the project constructor.
        /// </summary>
        private bool _IsExtInputDeactivatable = true;
        public bool IsExtInputDeactivatable
        {
            get 
            {
                return _IsExtInputDeactivatable; 
            }
            set
            {
                _IsExtInputDeactivatable = value;
                OnPropertyChanged("IsExtInputDeactivatable");
            }
        }


        /// <summary>
        /// Each of these properties passes its own name to OnPropertyChanged through the base
        /// class's caller-member-name parameter, so a binding to it refreshes on assignment.
        /// </summary>
        public string extInputFunction_Label_CH1
        {
            get { return _extInputFunction_Label_CH1; }
            set { _extInputFunction_Label_CH1 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Label_CH1
        {
            get { return _StairwayTimer_Label_CH1; }
            set { _StairwayTimer_Label_CH1 = value; OnPropertyChanged(); }
        }

        public string OffWarning_Label_CH1
        {
            get { return _OffWarning_Label_CH1; }
            set { _OffWarning_Label_CH1 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Label_CH1
        {
            get { return _SchalterOrTaster_Label_CH1; }
            set { _SchalterOrTaster_Label_CH1 = value; OnPropertyChanged(); }
        }

        public string extInputFunction_Value_CH1
        {
            get { return _extInputFunction_Value_CH1; }
            set { _extInputFunction_Value_CH1 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Value_CH1
        {
            get { return _StairwayTimer_Value_CH1; }
            set { _StairwayTimer_Value_CH1 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Value_CH1
        {
            get { return _SchalterOrTaster_Value_CH1; }
            set { _SchalterOrTaster_Value_CH1 = value; OnPropertyChanged(); }
        }

        public string extInputFunction_Label_CH2
        {
            get { return _extInputFunction_Label_CH2; }
            set { _extInputFunction_Label_CH2 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Label_CH2
        {
            get { return _StairwayTimer_Label_CH2; }
            set { _StairwayTimer_Label_CH2 = value; OnPropertyChanged(); }
        }

        public string OffWarning_Label_CH2
        {
            get { return _OffWarning_Label_CH2; }
            set { _OffWarning_Label_CH2 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Label_CH2
        {
            get { return _SchalterOrTaster_Label_CH2; }
            set { _SchalterOrTaster_Label_CH2 = value; OnPropertyChanged(); }
        }

        public string extInputFunction_Value_CH2
        {
            get { return _extInputFunction_Value_CH2; }
            set { _extInputFunction_Value_CH2 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Value_CH2
        {
            get { return _StairwayTimer_Value_CH2; }
            set { _StairwayTimer_Value_CH2 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Value_CH2
        {
            get { return _SchalterOrTaster_Value_CH2; }
            set { _SchalterOrTaster_Value_CH2 = value; OnPropertyChanged(); }
        }

        public string extInputFunction_Label_CH3
        {
            get { return _extInputFunction_Label_CH3; }
            set { _extInputFunction_Label_CH3 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Label_CH3
        {
            get { return _StairwayTimer_Label_CH3; }
            set { _StairwayTimer_Label_CH3 = value; OnPropertyChanged(); }
        }

        public string OffWarning_Label_CH3
        {
            get { return _OffWarning_Label_CH3; }
            set { _OffWarning_Label_CH3 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Label_CH3
        {
            get { return _SchalterOrTaster_Label_CH3; }
            set { _SchalterOrTaster_Label_CH3 = value; OnPropertyChanged(); }
        }

        public string extInputFunction_Value_CH3
        {
            get { return _extInputFunction_Value_CH3; }
            set { _extInputFunction_Value_CH3 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Value_CH3
        {
            get { return _StairwayTimer_Value_CH3; }
            set { _StairwayTimer_Value_CH3 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Value_CH3
        {
            get { return _SchalterOrTaster_Value_CH3; }
            set { _SchalterOrTaster_Value_CH3 = value; OnPropertyChanged(); }
        }

        public string extInputFunction_Label_CH4
        {
            get { return _extInputFunction_Label_CH4; }
            set { _extInputFunction_Label_CH4 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Label_CH4
        {
            get { return _StairwayTimer_Label_CH4; }
            set { _StairwayTimer_Label_CH4 = value; OnPropertyChanged(); }
        }

        public string OffWarning_Label_CH4
        {
            get { return _OffWarning_Label_CH4; }
            set { _OffWarning_Label_CH4 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Label_CH4
        {
            get { return _SchalterOrTaster_Label_CH4; }
            set { _SchalterOrTaster_Label_CH4 = value; OnPropertyChanged(); }
        }

        public string extInputFunction_Value_CH4
        {
            get { return _extInputFunction_Value_CH4; }
            set { _extInputFunction_Value_CH4 = value; OnPropertyChanged(); }
        }

        public string StairwayTimer_Value_CH4
        {
            get { return _StairwayTimer_Value_CH4; }
            set { _StairwayTimer_Value_CH4 = value; OnPropertyChanged(); }
        }
        public string SchalterOrTaster_Value_CH4
        {
            get { return _SchalterOrTaster_Value_CH4; }
            set { _SchalterOrTaster_Value_CH4 = value; OnPropertyChanged(); }
        }


        /// <summary>
        /// Falls back to an empty string when the localized text is null.
        /// </summary>
        private string _ExtInputPageHeadline = AppLanguages.AppResources.RC_Localization.Localization.extInputLabel ?? "";
        public string ExtInputPageHeadline { get { return _ExtInputPageHeadline; } set { _ExtInputPageHeadline = value; OnPropertyChanged("ExtInputPageHeadline"); } }

        /// <summary>
        /// Initial value taken from OEMModel when the page object is created.
        /// </summary>
        private string _MiPuckLabel = OEMModel.MiPuckLabel;
        public string MiPuckLabel { get { return _MiPuckLabel; } set { _MiPuckLabel = value; OnPropertyChanged("MiPuckLabel"); } }

        /// <summary>
        /// Project whose clockOptions.ExtInput_Ch1 to ExtInput_Ch4 this page edits in place.
        /// SaveChangedValues and ChangeChannelActiveStateinProject persist this same object, and
        /// CreateChX may correct values in it while building rows.
        /// </summary>
        UserProject project { get; set; }

        /// <summary>
        /// FillUIList replaces the whole list instead of changing it, so the view gets one change
        /// notification per rebuild. In remote mode the assignment is made from the thread-pool
        /// task started in InitListViewValues.
        /// </summary>
        public List<ExtInputList> ListOfExtInputChannels { get => _listOfExtInputChannels; set { _listOfExtInputChannels = value; OnPropertyChanged(); } }

        /// <summary>
        /// Set only by the project constructor. When true, channel settings are read from
        /// ConnectedBLEDevice on load and written back by SendValuesIfRemote.
        /// </summary>
        public bool IsRemote { get; set; }
        /// <summary>
        /// Stays false until OnAppearing. The switch, entry and active-switch handlers and
        /// SendValuesIfRemote do nothing while it is false, so events raised while the page is
        /// still being built have no effect.
        /// </summary>
        private bool IsFinishedLoading { get; set; }

        /// <summary>
        /// Device used for the remote reads and writes; may be null, in which case the remote
        /// branch of InitListViewValues builds nothing.
        /// </summary>
        public BLEDevice ConnectedBLEDevice { get; set; }

        /// <summary>
        /// Wires the Home command before the XAML is loaded and then binds the page to itself, so
        /// XAML bindings resolve against the properties of this class.
        /// </summary>
        public MasterDetailExternInputDetail()
        {
            InitRelayCommands();
            InitializeComponent();
            BindingContext = this;
        }

        /// <summary>
        /// Shows a list built elsewhere. No project is set on this path, so nothing that reads
        /// project is prepared here.
        /// </summary>
        public MasterDetailExternInputDetail(List<ExtInputList> ExtInputs) : this()
        {
            ListOfExtInputChannels = ExtInputs;
        }

        /// <summary>
        /// Order matters: the project must be set before LoadAllAvailableDialogs, and the choice
        /// lists it fills must exist before InitListViewValues, because CreateChX reads each
        /// channel's function list to pick the rows.
        /// </summary>
        public MasterDetailExternInputDetail(UserProject project, bool IsRemote = false, BLEDevice ConnectedBLEDevice = null) : this()
        {
            this.IsRemote = IsRemote;
            this.ConnectedBLEDevice = ConnectedBLEDevice;

            Stopwatch sw_init = new Stopwatch();
            sw_init.Start();
            this.project = project;
            // Copied once; later changes to the project's flag are not reflected on this page.
            IsExtInputDeactivatable = project.ClockSettings.clockOptions.IsExtInputDeactivatable;

            // Removing before adding keeps a single subscription on the static event; OnAppearing
            // repeats the same pair.
            Views.ContentViews.ExtInputView.ListViewITemTappedEvent -= ItemSelectedChanged;
            Views.ContentViews.ExtInputView.ListViewITemTappedEvent += ItemSelectedChanged;

            // Blocks the constructor until both choice lists are filled.
            LoadAllAvailableDialogs();

            // In remote mode this only starts a background read, so the constructor returns before
            // the list exists.
            InitListViewValues();
        }

        /// <summary>
        /// Runs before InitializeComponent, so the Home command already sits on the ButtonBar
        /// object when the XAML loads.
        /// </summary>
        void InitRelayCommands()
        {
            ButtonBar.HomeTapped = new Command(HomeWasTapped);
        }

        /// <summary>
        /// Leaves this page through the shared home navigation helper.
        /// </summary>
        void HomeWasTapped(object obj)
        {
            GoBackToHomePageClass.GoBackToHomePage();
        }

        /// <summary>
        /// The tapped row comes in as the sender and must be a
        /// Models.BaseClasses.Properties.ExtInputView; a null sender is ignored.
        /// </summary>
        void ItemSelectedChanged(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            // Assigning here, not calling ItemSelected directly, goes through the SelectedItem
            // setter and its reset logic.
            SelectedItem = (Models.BaseClasses.Properties.ExtInputView)sender;
           
        }
        
        /// <summary>
        /// Assigning a row starts the popup flow in SetSelectedItem. The flow ends by assigning
        /// null, which passes through this setter again and stops at the null check.
        /// </summary>
        public Models.BaseClasses.Properties.ExtInputView SelectedItem
        {
            get { 
                return _SelectedItem; 
            }
            set
            {
                _SelectedItem = value;
                SetSelectedItem(value);
            }
        }

        private CancellationTokenSource ClosePopUpPageToken = new CancellationTokenSource();
        /// <summary>
        /// A fresh token source per selection means a token cancelled by an earlier back press
        /// cannot close the new popup at once.
        /// </summary>
        async void SetSelectedItem(Models.BaseClasses.Properties.ExtInputView value)
        {
            // Also catches the second pass made by the null assignment at the end of this method.
            if (_SelectedItem == null)
                return;
            ClosePopUpPageToken = new CancellationTokenSource();
            await ItemSelected(value);
            // Resetting lets the same row be tapped again and start a new flow.
            SelectedItem = null;
        }


        /// <summary>
        /// Handles a channel's active switch. It is attached in FillUIList only where the switch is
        /// visible, and it changes the project only for the SC88x0pro4/SC44xxpro and SC98x0pro4
        /// types; other types leave the project as it is.
        /// </summary>
        void ExtInputAciteSwitchHasChanged(object sender, EventArgs e)
        {
            // Ignores changes made while the page has not appeared yet.
            if (!IsFinishedLoading)
                return;

            if (sender == null)
                return;

            try
            {
                // The sender is the channel group, whose GroupID is the 1-based channel number.
                ExtInputList VM = (ExtInputList)sender;

                if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) ||
                    ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                {
                    // Updates IsExtInputActive and starts a background save; no BLE write happens
                    // in this handler.
                    ChangeChannelActiveStateinProject(VM.GroupID, VM.IsActiveSwitchToggeld);
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Handles the off-warning switch rows attached in CreateChX. The change goes to all
        /// channels or only to the row's GroupID, then to the device if remote, then to storage;
        /// any exception is caught and dropped, so nothing is shown on failure.
        /// </summary>
        async void SwitchButtonHasChanged(object sender, EventArgs e)
        {
            if (!IsFinishedLoading) return;

            if (sender == null) return;

            try
            {
                Models.BaseClasses.Properties.ExtInputView SetValue = (Models.BaseClasses.Properties.ExtInputView)sender;

                // For SC types and for channel groups without a headline this is true, so a switch
                // in one group sets the value for all four channels.
                if (CheckIfSaveForAllExtInputChannels()) 
                {
                    //To all Channels
                    ChangeValuesInProjekt(-1, SetValue.CurrentEnum, SetValue.SwitchState, SetValue.GroupID);
                    // Remote writes are awaited before the save starts, so the device and the
                    // stored project are updated in that order.
                    await SendValuesIfRemote(-1);
                }
                else
                {
                    //Only to selected Channel
                    ChangeValuesInProjekt(SetValue.GroupID, SetValue.CurrentEnum, SetValue.SwitchState, SetValue.GroupID);
                    await SendValuesIfRemote(SetValue.GroupID);
                }

                // Starts a background save of the whole project and returns without waiting for
                // it.
                SaveChangedValues();

            }
            catch (Exception)
            {
            }
        }

        

        /// <summary>
        /// Handles edits of the timed-function entry row. It is the setting of IsTimeValid that
        /// raises this event, so ItemValue must already hold the new text at that moment.
        /// </summary>
        async void EntryInputHasChanged(object sender, EventArgs e)
        {
            if (!IsFinishedLoading)
                return;

            if (sender == null)
                return;

            try
            {
                Models.BaseClasses.Properties.ExtInputView SetValue = (Models.BaseClasses.Properties.ExtInputView)sender;

                // Invalid text leaves the project, the device and storage unchanged.
                if (!SetValue.IsTimeValid)
                    return;

                // ItemValue is passed as a string; ChangeValuesInProjekt parses it with
                // TimeSpan.Parse and stores seconds, for example "00:02:30" becomes 150.
                if (CheckIfSaveForAllExtInputChannels())
                {
                    //To all Channels
                    ChangeValuesInProjekt(-1, SetValue.CurrentEnum, SetValue.ItemValue, SetValue.GroupID);
                    await SendValuesIfRemote(-1);
                }
                else
                {
                    //Only to selected Channel
                    ChangeValuesInProjekt(SetValue.GroupID, SetValue.CurrentEnum, SetValue.ItemValue, SetValue.GroupID);
                    await SendValuesIfRemote(SetValue.GroupID);
                }
            
                SaveChangedValues();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Rebuilds the channel groups. Locally it builds at once from the project. Remotely it
        /// first reads channel configuration from the device on a thread-pool task and builds when
        /// the reads are done; with no connected device, or a device outside the EA36, EA46 and
        /// EA40 checks, no rebuild happens.
        /// </summary>
        private void InitListViewValues()
        {
            // A new list on every call; FillUIList fills it and then assigns it to
            // ListOfExtInputChannels.
            List<ExtInputList> fullList = new List<ExtInputList>() { };

            if (IsRemote)
            {
                if (ConnectedBLEDevice != null)
                {
                    // EA36 and EA46 devices share one branch and are then split by device type.
                    if ((ClockTypeCheckerClass.CheckIfEAx6Type(ConnectedBLEDevice.BLEDeviceStruct, en_Hybrid_Device.EA36) || ClockTypeCheckerClass.CheckIfEAx6Type(ConnectedBLEDevice.BLEDeviceStruct, en_Hybrid_Device.EA46)))
                    {
                        // These three EA46 types read only device channel index 0 into
                        // ExtInput_Ch1; the other EA36 and EA46 devices read indices 0 and 1.
                        if (ClockTypeCheckerClass.CheckIfEA_TypeIsOf(ConnectedBLEDevice.BLEDeviceStruct, en_Hybrid_DeviceType.EA46_T5_VelvoRa) || ClockTypeCheckerClass.CheckIfEA_TypeIsOf(ConnectedBLEDevice.BLEDeviceStruct, en_Hybrid_DeviceType.EA46_T4_SysaLia) ||
                            ClockTypeCheckerClass.CheckIfEA_TypeIsOf(ConnectedBLEDevice.BLEDeviceStruct, en_Hybrid_DeviceType.EA46_T2_PelveNo))
                        {
                            // StartNew with an async lambda returns before the reads finish and
                            // the result is not awaited, so callers continue while the read runs.
                            Task.Factory.StartNew(async () =>
                            { 
                                BLEDevice.UARTResponseClass uARTResponseClass = await ConnectedBLEDevice.ReadExtInputConfigurationAsync(0);
                                // A failed read keeps the channel values already in the project,
                                // and the list is still built from them.
                                if (uARTResponseClass.IsSuccessful)
                                {
                                    ExtInputChannel ExtInput = uARTResponseClass.ResultObject as ExtInputChannel;
                                    // Device index 0 maps to ExtInput_Ch1 and index 1 to
                                    // ExtInput_Ch2; the read result is stored as the project's
                                    // channel object.
                                    project.ClockSettings.clockOptions.ExtInput_Ch1 = ExtInput;
                                }

                                FillUIList(fullList);
                            });
                        }
                        else
                        {
                            Task.Factory.StartNew(async () =>
                            {
                                BLEDevice.UARTResponseClass uARTResponseClass = await ConnectedBLEDevice.ReadExtInputConfigurationAsync(0);
                                if (uARTResponseClass.IsSuccessful)
                                {
                                    ExtInputChannel ExtInput = uARTResponseClass.ResultObject as ExtInputChannel;
                                    project.ClockSettings.clockOptions.ExtInput_Ch1 = ExtInput;
                                }
                                // The second read is started only after the first has finished,
                                // never in parallel.
                                BLEDevice.UARTResponseClass uARTResponseClass2 = await ConnectedBLEDevice.ReadExtInputConfigurationAsync(1);
                                if (uARTResponseClass2.IsSuccessful)
                                {
                                    ExtInputChannel ExtInput = uARTResponseClass2.ResultObject as ExtInputChannel;
                                    project.ClockSettings.clockOptions.ExtInput_Ch2 = ExtInput;
                                }

                                FillUIList(fullList);
                            });
                        }
                    }
                    else if(ClockTypeCheckerClass.CheckIfEAx6Type(ConnectedBLEDevice.BLEDeviceStruct, en_Hybrid_Device.EA40))
                    {
                        // EA40 devices read one channel, index 0.
                        Task.Factory.StartNew(async () =>
                        {
                            BLEDevice.UARTResponseClass uARTResponseClass = await ConnectedBLEDevice.ReadExtInputConfigurationAsync(0);
                            if (uARTResponseClass.IsSuccessful)
                            {
                                ExtInputChannel ExtInput = uARTResponseClass.ResultObject as ExtInputChannel;
                                project.ClockSettings.clockOptions.ExtInput_Ch1 = ExtInput;
                            }
                            FillUIList(fullList);
                        });
                    }


                }
            }
            else
            {
                // Not remote: the list is built synchronously from the project.
                FillUIList(fullList);
            }
        }

        /// <summary>
        /// Walks channel numbers 1 to ExtInputChannelCount, takes the matching ExtInput_ChN from
        /// the project and wraps it in an ExtInputList with headline, active switch and, where
        /// CheckIfExtInputNeedsToBeAddedToList allows, the setting rows from CreateChX. Channel
        /// numbers above 4 get a new default ExtInputChannel.
        /// </summary>
        private void FillUIList(List<ExtInputList> fullList)
        {
            // With ExtInputChannelCount 0 the loop does not run and an empty list is assigned.
            for (int i = 1; i <= project.ClockSettings.clockOptions.ExtInputChannelCount; i++)
            {
                // Replaced by the project's channel for numbers 1 to 4, so rows refer to the
                // project objects themselves and CreateChX's corrections land in the project.
                ExtInputChannel eINPUT = new ExtInputChannel();

                switch (i)
                {
                    case 1: eINPUT = project.ClockSettings.clockOptions.ExtInput_Ch1;
                        break;

                    case 2: eINPUT = project.ClockSettings.clockOptions.ExtInput_Ch2;
                        break;

                    case 3: eINPUT = project.ClockSettings.clockOptions.ExtInput_Ch3;
                        break;

                    case 4: eINPUT = project.ClockSettings.clockOptions.ExtInput_Ch4;
                        break;

                    default:
                        break;
                }

                // An empty ChannelName from CreateChannelHeadline is what later makes
                // CheckIfSaveForAllExtInputChannels apply edits to all channels.
                ExtInputList ExtIn = new ExtInputList() { GroupID = i, ChannelName = CreateChannelHeadline(i), IsChannelSwitchVisible = CreateSwitchVisibility() };
                if (ExtIn.IsChannelSwitchVisible)
                {
                    // The handler is attached only after IsActiveSwitchToggeld gets its start
                    // value, so filling the group does not count as a user change.
                    ExtIn.IsActiveSwitchToggeld = eINPUT.IsExtInputActive;
                    ExtIn.ExtInputActiveSwitchHasChanged += ExtInputAciteSwitchHasChanged;
                }

                // Groups that fail this test still appear, with headline and switch but no setting
                // rows.
                if (CheckIfExtInputNeedsToBeAddedToList(i))
                {
                    CreateChX(eINPUT, i).ForEach(x => ExtIn.Channels.Add(x));
                }

                fullList.Add(ExtIn);
            }

            // One assignment, so bindings see the finished list rather than each added group.
            ListOfExtInputChannels = fullList;
        }

        /// <summary>
        /// Decides which channel groups get setting rows. Hybrid EA36 RC and EA46 T2, T4 and T5
        /// show rows only for channel 1; EA36 SC, EA46 T1 and T3 and EA40 show rows for every
        /// channel. SC88x0pro4/SC44xxpro and SC98x0pro4 show rows only for the last channel; every
        /// other type gets no rows.
        /// </summary>
        private bool CheckIfExtInputNeedsToBeAddedToList(int Index)
        {
            bool retVal = false;
            if (ClockTypeCheckerClass.CheckIfHybridType(project))
            {
                if (ClockTypeCheckerClass.CheckIfEA36Type(project) || ClockTypeCheckerClass.CheckIfEA46Type(project))
                {
                    if (ClockTypeCheckerClass.CheckForHybrid_EA36_RC(project) || ClockTypeCheckerClass.CheckIfEA46_TType(project, en_Hybrid_DeviceType.EA46_T2_PelveNo) ||
                    ClockTypeCheckerClass.CheckIfEA46_TType(project, en_Hybrid_DeviceType.EA46_T4_SysaLia) || ClockTypeCheckerClass.CheckIfEA46_TType(project, en_Hybrid_DeviceType.EA46_T5_VelvoRa))
                    {
                        if (Index == 1)
                        {
                            retVal = true;
                        }
                    }
                    else if (ClockTypeCheckerClass.CheckIfEA36_SCType(project) || ClockTypeCheckerClass.CheckIfEA46_TType(project, en_Hybrid_DeviceType.EA46_T1_EvmeRix) || ClockTypeCheckerClass.CheckIfEA46_TType(project, en_Hybrid_DeviceType.EA46_T3_VelnoLor))
                    {
                        retVal = true;
                    }
                }
                else if (ClockTypeCheckerClass.CheckIfEAx6Type(project, en_Hybrid_Device.EA40))
                {
                    retVal = true;
                }
            }
            else if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
            {
                // Example: with ExtInputChannelCount 4 only index 4 passes, so groups 1 to 3 show
                // only headline and switch, and edits made in group 4 go to all channels through
                // CheckIfSaveForAllExtInputChannels.
                if (Index == project.ClockSettings.clockOptions.ExtInputChannelCount)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The per-channel active switch is shown only for SC_Plus clocks that are
        /// SC88x0pro4/SC44xxpro or SC98x0pro4; every Solar_Clock device type and every other clock
        /// type ends with false.
        /// </summary>
        private bool CreateSwitchVisibility()
        {
            bool retVal = false;
            switch (project.ClockSettings.transferTechnology.OEM_ClockType)
            {
                case en_Clock_type.SC_Plus:
                    if(ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) ||
                        ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                    {
                        retVal = true;
                    }
                    break;

                case en_Clock_type.Solar_Clock:
                    switch (project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType)
                    {
                        case en_Hybrid_DeviceType.EA46_T1_EvmeRix:
                        case en_Hybrid_DeviceType.EA46_T3_VelnoLor:
                        case en_Hybrid_DeviceType.EA46_T4_SysaLia:
                        case en_Hybrid_DeviceType.EA46_T5_VelvoRa:
                            retVal = false;
                            break;

                        case en_Hybrid_DeviceType.EA46_T2_PelveNo:
                            retVal = false;
                            break;
                        default:
                            break;
                    }
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// SC_Plus clocks and the EA36_R device get a headline made of the localized channel word,
        /// a space and the number, so index 2 ends in " 2"; every other type gets an empty string.
        /// </summary>
        private string CreateChannelHeadline(int index)
        {
            string ChannelHeadline = string.Empty;
            switch (project.ClockSettings.transferTechnology.OEM_ClockType)
            {
                case en_Clock_type.SC_Plus:
                    ChannelHeadline = string.Format("{0} {1}", AppLanguages.AppResources.Localization.Kanal, index);
                    break;

                case en_Clock_type.Solar_Clock:
                    switch (project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType)
                    {
                        case en_Hybrid_DeviceType.EA36_R:
                            ChannelHeadline = string.Format("{0} {1}", AppLanguages.AppResources.Localization.Kanal, index);
                            break;

                        default:
                            break;
                    }
                    break;
            }
            return ChannelHeadline;
        }

        /// <summary>
        /// Shows a SliderPage preset to the current stairway time and waits for its result. Returns
        /// (true, chosen time) when the page reports a string value, and (false, zero) on
        /// cancellation, on any other result type or on an exception.
        /// </summary>
        private async Task<(bool, TimeSpan)> CreateStairWayTimerPage(TimeSpan Time, CancellationToken cancelToken = default)
        {
            TimeSpan UserChoose = new TimeSpan();
            bool ValueValid = false;
            bool ValueChangedOrCanceled;
            try
            {
                string StairwayTime = null;
                // For a TimeSpan under one day ToString gives hh:mm:ss and the first five
                // characters are hh:mm, for example 01:30:00 becomes "01:30".
                StairwayTime = Time.ToString();
                if (StairwayTime == null) { return (false, new TimeSpan()); }
                StairwayTime = StairwayTime.Substring(0, 5);

                // Both pairs of limits run from 1 to 90 and drop to 59 for the SC types; they are
                // passed to SliderPage in that order.
                double minimum_Hours = 1;
                double maximum_Hours = 90;
                
                int minimum_square = 1;
                int maximum_square = 90;

                if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                {
                    maximum_Hours = 59;
                    maximum_square = 59;
                }

                // The using block disposes the slider page when the method returns from inside it.
                using (SliderPage StairwayTimerPage = new SliderPage(AppLanguages.AppResources.RC_Localization.Localization.StairwayTimer,
                    minimum_Hours,
                    maximum_Hours,
                    minimum_square,
                    maximum_square,
                    1,
                    StairwayTime,
                    360,
                    true,cancelToken : cancelToken))
                {
                    // Shared with the handler and the polling loop below; the handler sets it, the
                    // loop reads it.
                    ValueChangedOrCanceled = false;
                    // Runs when the page reports; only a string result is parsed into UserChoose
                    // and marks the value valid, while any result ends the wait.
                    StairwayTimerPage.ValueChanged += (type, svalue, dvalue) =>
                    {
                        if (type == Models.DisplayActionModel.SliderPageReturnValues.en_String)
                        {
                            string sliderResult = svalue;
                            UserChoose = TimeSpan.Parse(sliderResult);

                            ValueValid = true;
                        }
                        ValueChangedOrCanceled = true;
                    };

                    // Polls on a thread-pool thread until the handler sets the flag or the token
                    // is cancelled, so the await resumes only then. OnBackButtonPressed cancels
                    // this token when a popup is open.
                    await Task.Factory.StartNew(() => {
                        while (!ValueChangedOrCanceled)
                        {
                            if (cancelToken.IsCancellationRequested)
                                ValueChangedOrCanceled = true;
                        }
                    });

                    // ValueValid is set only by a string result, so a cancelled wait falls to the
                    // zero result.
                    if (ValueValid)
                    {
                        return (true, UserChoose);
                    }
                    else
                    {
                        return (false, new TimeSpan());
                    }
                }
            }
            catch 
            {
                return (false, new TimeSpan());
            }
        }

        /// <summary>
        /// Fire-and-forget save of the whole project on a thread-pool task; callers do not wait for
        /// it and do not learn whether it succeeded.
        /// </summary>
        private void SaveChangedValues()
        {
            Task.Factory.StartNew(async() => {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                await SaveNLoad.SaveData(project);

                sw.Stop();
            });
        }


        /// <summary>
        /// Runs the action only when no popup is open, holding the flag for the time of the await.
        /// </summary>
        public async void OpenPopUpOrPageOnce(object obj, Func<object, Task> myAction)
        {
            if (!IsUserChoicePopAlreadyOpen)
            {
                IsUserChoicePopAlreadyOpen = true;
                await myAction(obj);
                IsUserChoicePopAlreadyOpen = false;
            }
        }

        /// <summary>
        /// Fills the mode list and the per-channel function lists on two thread-pool tasks and
        /// blocks until both finish; the two loaders write different lists. Always returns true.
        /// </summary>
        private bool LoadAllAvailableDialogs()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Task.WaitAll(new List<Task>() { 
                Task.Run(() => { return LoadAvailableInputModes(); }),
                Task.Run(() => { return LoadAvailableInputFunctions(); })
            }.ToArray());

            sw.Stop();
            return true;
        }

        private Task LoadAvailableInputModes()
        {
            // One entry per definition: DisplayText comes from the converter and IntEnum is the
            // mode as an int.
            project.ClockSettings.clockOptions.ExternalInputDefinitions.ForEach(x => { AvailableModeList.Add(new Models.Helper.CustomListClass.CustomDisplayActionList() { DisplayText = OptionsToUIConverter.DecodeExtInputModeToString(x.InputMode), IntEnum = (int)x.InputMode }); });
            // The work is done synchronously; the returned task is already complete.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Loads all available InputFunctions into the matching Channel Selection List
        /// </summary>
        private Task LoadAvailableInputFunctions()
        {
            // For channel index i (0 to ExtInputChannelCount-1, mapped to ExtInput_Ch1 to Ch4),
            // every definition whose InputMode equals that channel's current mode clears the
            // channel's list and refills it with the definition's functions. The last match wins,
            // and a channel with no match keeps its previous list. ItemSelected calls this again
            // after each saved change so a new mode gets its own function list.
            for (int i = 0; i < project.ClockSettings.clockOptions.ExtInputChannelCount; i++)
            {
                // The lambda captures i but runs synchronously inside ForEach, so each pass sees
                // the current loop value.
                project.ClockSettings.clockOptions.ExternalInputDefinitions.ForEach(x =>
                {
                    switch (i)
                    {
                        case 0:
                            if (x.InputMode == project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputMode)
                            {
                                // Cleared only when a definition matches, so a reload does not
                                // append to the old entries.
                                AvailableFunctionsList_Ch1.Clear();
                                foreach (en_InputFunction inputFunction in x.AvailableInputfunctionsForMode)
                                {
                                    AvailableFunctionsList_Ch1.Add(new Models.Helper.CustomListClass.CustomDisplayActionList() { DisplayText = OptionsToUIConverter.DecodeExtInputFunctionToString(inputFunction), IntEnum = (int)inputFunction });
                                }
                            }
                            break;
                        case 1:
                            if (x.InputMode == project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputMode)
                            {
                                AvailableFunctionsList_Ch2.Clear();
                                foreach (en_InputFunction inputFunction in x.AvailableInputfunctionsForMode)
                                {
                                    AvailableFunctionsList_Ch2.Add(new Models.Helper.CustomListClass.CustomDisplayActionList() { DisplayText = OptionsToUIConverter.DecodeExtInputFunctionToString(inputFunction), IntEnum = (int)inputFunction });
                                }
                            }
                            break;
                        case 2:
                            if (x.InputMode == project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputMode)
                            {
                                AvailableFunctionsList_Ch3.Clear();
                                foreach (en_InputFunction inputFunction in x.AvailableInputfunctionsForMode)
                                {
                                    AvailableFunctionsList_Ch3.Add(new Models.Helper.CustomListClass.CustomDisplayActionList() { DisplayText = OptionsToUIConverter.DecodeExtInputFunctionToString(inputFunction), IntEnum = (int)inputFunction });
                                }
                            }
                            break;
                        case 3:
                            if (x.InputMode == project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputMode)
                            {
                                AvailableFunctionsList_Ch4.Clear();
                                foreach (en_InputFunction inputFunction in x.AvailableInputfunctionsForMode)
                                {
                                    AvailableFunctionsList_Ch4.Add(new Models.Helper.CustomListClass.CustomDisplayActionList() { DisplayText = OptionsToUIConverter.DecodeExtInputFunctionToString(inputFunction), IntEnum = (int)inputFunction });
                                }
                            }
                            break;
                    }
                });
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// Builds the rows of one channel: always a mode row, then, when functions are available, a
        /// function row and the rows that depend on the function. It may change Channel: an unknown
        /// function is replaced by the first available one and an SP_Activation_Number of -1
        /// becomes 1, and because Channel is the project's object these changes are saved with the
        /// next save.
        /// </summary>
        private List<Models.BaseClasses.Properties.ExtInputView> CreateChX(Plugin.Clocks.ExtInputChannel Channel, int GroupID)
        {
            List<Models.BaseClasses.Properties.ExtInputView> retVal = new List<Models.BaseClasses.Properties.ExtInputView>() { };

            // The trailing " >" marks rows that open a choice popup.
            Models.BaseClasses.Properties.ExtInputView ModeView = new Models.BaseClasses.Properties.ExtInputView() { ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.extInput_Bedienmodus_Label, ItemValue = OptionsToUIConverter.DecodeExtInputModeToString(Channel.ExternalInputMode) + " >", GroupID = GroupID, CurrentEnum = Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Mode, ViewItem = Models.BaseClasses.Properties.en_ExtInputViews.en_MyTextCellView };

            retVal.Add(ModeView);

            // The same list instance that the function popup offers, so the row and the popup
            // agree on what is valid.
            List<CustomListClass.CustomDisplayActionList> AvailableInputFunctionsForGroup = GetAvailableFunctionsForGroup(GroupID);

            // No function choices: only the mode row is shown.
            if (AvailableInputFunctionsForGroup.Count < 1)
                return retVal;

            // Hybrid RC devices with a single function also show only the mode row, as there is
            // nothing to pick.
            if (ClockTypeCheckerClass.CheckForHybridRC(project) && AvailableInputFunctionsForGroup.Count <= 1)
                return retVal;
          
            //am I valid??
            bool isValid = false;

            // Compares the stored function against the group's choices by int value.
            foreach (var add in AvailableInputFunctionsForGroup)
            {
                if (add.IntEnum == (int)Channel.ExternalInputFunction)
                {
                    isValid = true;
                }
            }

            // Example: choices [A, B] and a stored C: the stored function becomes A and the
            // function row shows A.
            if (!isValid)
            {
                //Im not, give me the first element of the list
                Channel.ExternalInputFunction = (en_InputFunction)AvailableInputFunctionsForGroup.First().IntEnum;
            }

            // Built as a text cell by default, so tapping it opens the function popup in
            // ItemSelected.
            Models.BaseClasses.Properties.ExtInputView FunctionView = new Models.BaseClasses.Properties.ExtInputView() { ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.extInput_Funktion, ItemValue = OptionsToUIConverter.DecodeExtInputFunctionToString(Channel.ExternalInputFunction) + " >", GroupID = GroupID , CurrentEnum = Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Function };
            retVal.Add(FunctionView);

            switch (Channel.ExternalInputFunction)
            {
                case en_InputFunction.en_StairwayLightning:
                    // ItemSelected later parses the first five characters of this ItemValue as a
                    // TimeSpan, so the converted text must start with hh:mm.
                    Models.BaseClasses.Properties.ExtInputView timerView = new Models.BaseClasses.Properties.ExtInputView() { ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.StairwayTimer, ItemValue = OptionsToUIConverter.ConvertIntTimeToStringTime(Channel.TimerTime, OptionsToUIConverter.en_TimeFormats.FROM_MINUTES, OptionsToUIConverter.en_TargetFormats.HOURS_MINUTES) + " [hh:mm]", GroupID = GroupID , CurrentEnum = Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_StairwayTimer };
                    retVal.Add(timerView);
                    break;
                case en_InputFunction.en_Timed:
                    // Shown as an entry cell; edits arrive through EntryStateHasChanged, and
                    // ItemSelected does nothing for en_Timer taps.
                    Models.BaseClasses.Properties.ExtInputView TimedTimerView = new Models.BaseClasses.Properties.ExtInputView() { ItemLabel = AppLanguages.AppResources.Localization.ExtInputTimer, ItemValue = OptionsToUIConverter.ConvertIntTimeToStringTime(Channel.TimerTime, OptionsToUIConverter.en_TimeFormats.FROM_SECONDS, OptionsToUIConverter.en_TargetFormats.HOURS_MINUTES_SECONDS) ?? "", GroupID = GroupID , CurrentEnum = Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Timer, ViewItem = Models.BaseClasses.Properties.en_ExtInputViews.en_MyEntryCellView };
                    // Removing before adding keeps one subscription per row.
                    TimedTimerView.EntryStateHasChanged -= EntryInputHasChanged;
                    TimedTimerView.EntryStateHasChanged += EntryInputHasChanged;
                    retVal.Add(TimedTimerView);
                    break;
                case en_InputFunction.en_Replication:
                    // A stored -1 is shown and stored as 1; any other value is kept as it is.
                    Channel.SP_Activation_Number = Channel.SP_Activation_Number == -1 ? 1 : Channel.SP_Activation_Number;
                    Models.BaseClasses.Properties.ExtInputView SPActivationView = new Models.BaseClasses.Properties.ExtInputView() { ItemLabel = AppLanguages.AppResources.Localization.ExtInput_SP_Activation, ItemValue = string.Format("{0}", Channel.SP_Activation_Number), GroupID = GroupID, CurrentEnum = Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_SP_Activation, ViewItem = Models.BaseClasses.Properties.en_ExtInputViews.en_MyTextCellView };
                    retVal.Add(SPActivationView);
                    break;
                default:
                    break;
            }
            // Only the SC types get the retrigger row, and only for stairway lighting.
            if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
            {
                if (Channel.ExternalInputFunction == en_InputFunction.en_StairwayLightning)
                {
                    Models.BaseClasses.Properties.ExtInputView timerView = new Models.BaseClasses.Properties.ExtInputView()
                    {
                        ItemLabel = AppLanguages.AppResources.Localization.ExtInputRetriggerLabel,
                        ItemValue = OptionsToUIConverter.DecodeExtInputRetriggerFunctionToString(Channel.ReTrigger) + " >",
                        GroupID = GroupID,
                        CurrentEnum = Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Retrigger
                    };
                    retVal.Add(timerView);
                }
            }

            // Every stairway-lighting channel gets the off-warning switch, added last. SwitchState
            // is set in the initializer before the handler is attached, so building the row calls
            // no handler.
            if (Channel.ExternalInputFunction == en_InputFunction.en_StairwayLightning)
            {
                Models.BaseClasses.Properties.ExtInputView warningActive = new Models.BaseClasses.Properties.ExtInputView() { ItemLabel = AppLanguages.AppResources.RC_Localization.Localization.OffWarning, SwitchState = Channel.StairwayOffWarning, ViewItem = Models.BaseClasses.Properties.en_ExtInputViews.en_MySwitchCellView, GroupID = GroupID, CurrentEnum = Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_OffWarning };
                warningActive.SwitchStateHasChanged -= SwitchButtonHasChanged;
                warningActive.SwitchStateHasChanged += SwitchButtonHasChanged;
                retVal.Add(warningActive);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the stored list for groups 1 to 4, not a copy, and a new empty list for any
        /// other GroupID.
        /// </summary>
        private List<CustomListClass.CustomDisplayActionList> GetAvailableFunctionsForGroup(int GoupID)
        {
            List<CustomListClass.CustomDisplayActionList> AvailableInputFunctionsForGroup = new List<CustomListClass.CustomDisplayActionList>() { };
            switch (GoupID)
            {
                case 1: AvailableInputFunctionsForGroup = AvailableFunctionsList_Ch1; break;
                case 2: AvailableInputFunctionsForGroup = AvailableFunctionsList_Ch2; break;
                case 3: AvailableInputFunctionsForGroup = AvailableFunctionsList_Ch3; break;
                case 4: AvailableInputFunctionsForGroup = AvailableFunctionsList_Ch4; break;
                default:
                    break;
            }
            return AvailableInputFunctionsForGroup;
        }

        /// <summary>
        /// Opens the popup for the tapped row's setting, or toggles the off-warning directly, and
        /// applies a saved result. Each popup case skips when another popup is open. After
        /// SAVE_CLICKED the value goes to one channel or all, then to the device if remote; the
        /// function lists are reloaded, the rows rebuilt and the project saved.
        /// </summary>
        private async Task ItemSelected(Models.BaseClasses.Properties.ExtInputView SelectedItem)
        {
            // Starts as a non-null Item, so cases that open no popup reach the result checks with
            // whatever this fresh Item holds.
            Item UserChoice = new Item();
            List<CustomListClass.CustomDisplayActionList> AvailableInputFunctionsForGroup = new List<CustomListClass.CustomDisplayActionList>() { };

            // Looked up before the switch: the Function case offers this list, and the Retrigger
            // case replaces it with its own two options.
            AvailableInputFunctionsForGroup = GetAvailableFunctionsForGroup(SelectedItem.GroupID);

            switch (SelectedItem.CurrentEnum)
            {
                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Mode:
                    if (IsUserChoicePopAlreadyOpen)
                        break;

                    IsUserChoicePopAlreadyOpen = true;
                    UserChoice = await UserChoiceActions<Item>.AwaitForUserChoice(AppLanguages.AppResources.RC_Localization.Localization.InputMode_Label, AvailableModeList, cancelToken : ClosePopUpPageToken.Token);
                    IsUserChoicePopAlreadyOpen = false;
                    break;

                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Function:
                    if (IsUserChoicePopAlreadyOpen)
                        break;

                    IsUserChoicePopAlreadyOpen = true;
                    UserChoice = await UserChoiceActions<Item>.AwaitForUserChoice(AppLanguages.AppResources.RC_Localization.Localization.extInput_Funktion, AvailableInputFunctionsForGroup, cancelToken: ClosePopUpPageToken.Token);
                    IsUserChoicePopAlreadyOpen = false;
                    break;

                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_StairwayTimer:
                    if (IsUserChoicePopAlreadyOpen)
                        break;

                    IsUserChoicePopAlreadyOpen = true;
                    // If the row text is "01:30 [hh:mm]", the first five characters parse to
                    // 01:30:00, which presets the slider.
                    TimeSpan tCurrentTimerValue = TimeSpan.Parse(SelectedItem.ItemValue.Substring(0,5));
                    var (success, result) = await CreateStairWayTimerPage(tCurrentTimerValue, cancelToken: ClosePopUpPageToken.Token);
                    // A zero time is rejected as well as a cancelled or failed slider, leaving
                    // UserChoice without SAVE_CLICKED.
                    if (success && result.TotalSeconds > 0)
                    {
                        UserChoice.en_PopUpResult = DisplayActionEnum.SAVE_CLICKED;
                        UserChoice.ObjectOfItem = result;
                    }

                    IsUserChoicePopAlreadyOpen = false;
                    break;

                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Retrigger:
                    if (IsUserChoicePopAlreadyOpen)
                        break;

                    // Retrigger offers exactly two choices, NEW_TRIGGER and IGNORE_TRIGGER, built
                    // on each tap.
                    AvailableInputFunctionsForGroup = new List<CustomListClass.CustomDisplayActionList>() { };
                    AvailableInputFunctionsForGroup.Add(new  CustomListClass.CustomDisplayActionList() { DisplayText = OptionsToUIConverter.DecodeExtInputRetriggerFunctionToString(en_Retrigger.NEW_TRIGGER) ?? "", IntEnum = (int)en_Retrigger.NEW_TRIGGER });
                    AvailableInputFunctionsForGroup.Add(new  CustomListClass.CustomDisplayActionList() { DisplayText = OptionsToUIConverter.DecodeExtInputRetriggerFunctionToString(en_Retrigger.IGNORE_TRIGGER) ?? "", IntEnum = (int)en_Retrigger.IGNORE_TRIGGER });
                    
                    IsUserChoicePopAlreadyOpen = true;
                    UserChoice = await UserChoiceActions<Item>.AwaitForUserChoice(AppLanguages.AppResources.Localization.ExtInputRetriggerLabel, AvailableInputFunctionsForGroup, cancelToken: ClosePopUpPageToken.Token);
                    IsUserChoicePopAlreadyOpen = false;
                    break;

                // No popup: the tap itself saves the inverse of the current switch state.
                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_OffWarning:
                    UserChoice.en_PopUpResult = DisplayActionEnum.SAVE_CLICKED;
                    bool tmp = SelectedItem.SwitchState;
                    tmp = !tmp;
                    UserChoice.ObjectOfItem = tmp;
                    break;

                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_SP_Activation:

                    // Ten choices, "SP 1" to "SP 10" with IntEnum 1 to 10; built before the
                    // open-popup check, so a blocked tap still builds it.
                    List<CustomListClass.CustomDisplayActionList> SPActivationList = new List<Models.Helper.CustomListClass.CustomDisplayActionList>() { };
                    for (int i = 0; i <= 9; i++)
                    {
                        SPActivationList.Add(new Models.Helper.CustomListClass.CustomDisplayActionList() { DisplayText = string.Format("SP {0}",(i + 1)), IntEnum = i + 1 });
                    }
                    if (IsUserChoicePopAlreadyOpen)
                        break;
                    IsUserChoicePopAlreadyOpen = true;
                    UserChoice = await UserChoiceActions<Item>.AwaitForUserChoice(AppLanguages.AppResources.Localization.ExtInput_SP_Activation, SPActivationList, cancelToken: ClosePopUpPageToken.Token);
                    IsUserChoicePopAlreadyOpen = false;
                    break;

                // Timer rows are edited in place and handled by EntryInputHasChanged.
                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Timer:
                    break;

                // Any other setting ends here without touching the project.
                default:
                    return;
            }

            // A null result from the popup helper rebuilds the list from the project and changes
            // nothing.
            if (UserChoice == null)
            {
                InitListViewValues();
                return;
            }

            if (UserChoice.en_PopUpResult == DisplayActionEnum.SAVE_CLICKED)
            {
                // Same rule as the switch and entry handlers, so every kind of edit reaches the
                // same set of channels.
                bool SaveForAllChannels = CheckIfSaveForAllExtInputChannels();
                // -1 is the all-channels ID understood by ChangeValuesInProjekt and
                // SendValuesIfRemote.
                int ChannelID = -1;
                if (!SaveForAllChannels)
                {
                    ChannelID = SelectedItem.GroupID;
                }
                ChangeValuesInProjekt(ChannelID, SelectedItem.CurrentEnum, UserChoice.ObjectOfItem, SelectedItem.GroupID);
                await SendValuesIfRemote(ChannelID);
                // Mode changes need this reload so the next CreateChX checks the function against
                // the new mode's list; for a mode change ChangeValuesInProjekt has picked the
                // first function of the list as it was before the reload.
                await LoadAvailableInputFunctions();
                // Rebuilds from the project, so the rows show the stored value and any correction
                // CreateChX makes.
                InitListViewValues();
                SaveChangedValues();
            }
        }

        /// <summary>
        /// Sends a changed channel to the device when the page is remote and has appeared;
        /// otherwise returns true without sending. ID -1 sends every channel through
        /// SendAllChannelsViaBLE. Its callers in this class ignore the result.
        /// </summary>
        private async Task<bool> SendValuesIfRemote(int ExtInputChannelsToChange)
        {
            if (IsRemote && IsFinishedLoading)
            {
                List<byte> ExtInputConfiguration = new List<byte>() { };
                List<byte> ChannelActiveState = new List<byte>() { };
                if (ExtInputChannelsToChange == -1)
                {
                    //All Changed
                    return await SendAllChannelsViaBLE();
                }
                else
                { 
                    // The first payload byte is the zero-based channel index: channel 3 sends 2,
                    // followed by the bytes GetExtInputDataForUARTWrite makes from that channel.
                    ExtInputConfiguration.Add((byte)(ExtInputChannelsToChange - 1));
                    switch (ExtInputChannelsToChange)
                    {
                        case 1:
                            HelperClass<List<byte>>.GetExtInputDataForUARTWrite( project.ClockSettings.clockOptions.ExtInput_Ch1).ForEach(x => ExtInputConfiguration.Add(x));
                            // The active-state payload is two bytes: the same index, then 1 or 0
                            // for IsExtInputActive.
                            ChannelActiveState.Add((byte)(ExtInputChannelsToChange - 1));
                            ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch1.IsExtInputActive));
                            break;
                        case 2:
                            HelperClass<List<byte>>.GetExtInputDataForUARTWrite( project.ClockSettings.clockOptions.ExtInput_Ch2).ForEach(x => ExtInputConfiguration.Add(x));
                            ChannelActiveState.Add((byte)(ExtInputChannelsToChange - 1));
                            ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch2.IsExtInputActive));
                            break;
                        case 3:
                            HelperClass<List<byte>>.GetExtInputDataForUARTWrite( project.ClockSettings.clockOptions.ExtInput_Ch3).ForEach(x => ExtInputConfiguration.Add(x));
                            ChannelActiveState.Add((byte)(ExtInputChannelsToChange - 1));
                            ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch3.IsExtInputActive));
                            break;
                        case 4:
                            HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch4).ForEach(x => ExtInputConfiguration.Add(x));
                            ChannelActiveState.Add((byte)(ExtInputChannelsToChange - 1));
                            ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch4.IsExtInputActive));
                            break;
                    }

                    // Configuration and active state go out as separate writes, the configuration
                    // first.
                    BLEDevice.UARTResponseClass uARTResponseClass = await ConnectedBLEDevice?.WriteExtInputConfigurationAsync(ExtInputConfiguration);

                    // Returns true when the configuration write reports failure and false after a
                    // successful one; the active state is written only after a successful
                    // configuration write and only for the SC types.
                    if (!uARTResponseClass.IsSuccessful)
                    {
                        return true;
                    }
                    else if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) ||
                        ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                    {
                        await ConnectedBLEDevice?.WriteExtInputActiveStateAsync(ChannelActiveState);
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes every channel from index 0 to ExtInputChannelCount-1 one after another, each as
        /// its own message with the index as first byte. Stops at the first failed configuration
        /// write and returns false; returns true when all writes succeeded.
        /// </summary>
        private async Task<bool> SendAllChannelsViaBLE()
        {
            List<byte> ExtInputConfiguration = new List<byte>() { };
            List<byte> ChannelActiveState = new List<byte>() { };
            for (int i = 0; i < project.ClockSettings.clockOptions.ExtInputChannelCount; i++)
            {
                // The two buffers are reused, so they are cleared before each channel.
                ExtInputConfiguration.Clear();
                ChannelActiveState.Clear();
                ExtInputConfiguration.Add((byte)i);
                switch (i)
                {
                    case 0:
                        HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch1).ForEach(x => ExtInputConfiguration.Add(x));
                        ChannelActiveState.Add((byte)i);
                        ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch1.IsExtInputActive));
                        break;
                    case 1:
                        HelperClass<List<byte>>.GetExtInputDataForUARTWrite( project.ClockSettings.clockOptions.ExtInput_Ch2).ForEach(x => ExtInputConfiguration.Add(x));
                        ChannelActiveState.Add((byte)i);
                        ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch2.IsExtInputActive));
                        break;
                    case 2:
                        HelperClass<List<byte>>.GetExtInputDataForUARTWrite( project.ClockSettings.clockOptions.ExtInput_Ch3).ForEach(x => ExtInputConfiguration.Add(x));
                        ChannelActiveState.Add((byte)i);
                        ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch3.IsExtInputActive));
                        break;
                    case 3:
                        HelperClass<List<byte>>.GetExtInputDataForUARTWrite( project.ClockSettings.clockOptions.ExtInput_Ch4).ForEach(x => ExtInputConfiguration.Add(x));
                        ChannelActiveState.Add((byte)i);
                        ChannelActiveState.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch4.IsExtInputActive));
                        break;
                }

                BLEDevice.UARTResponseClass UARTResponse = await ConnectedBLEDevice?.WriteExtInputConfigurationAsync(ExtInputConfiguration);

                // A failure on channel index 1 leaves index 0 already written and later channels
                // unsent.
                if (!UARTResponse.IsSuccessful)
                {
                    return false;
                }
                else if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) ||
                        ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                {
                    await ConnectedBLEDevice?.WriteExtInputActiveStateAsync(ChannelActiveState);
                }
            }
            return true;
        }

        /// <summary>
        /// Applies one setting to the project's channel objects: ChannelID -1 writes all four
        /// ExtInput_Ch fields regardless of ExtInputChannelCount, 1 to 4 write one channel, and 0
        /// or any other ID writes nothing. ObjectOfItem must be of the type each setting casts to,
        /// and GroupID picks the function list used by mode changes.
        /// </summary>
        private void ChangeValuesInProjekt(int ChannelID, Models.BaseClasses.Properties.en_ExtInputCurrentEnum ExtInputValueToChange, object ObjectOfItem, int GroupID = 0)
        {
            switch (ExtInputValueToChange)
            {
                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Mode:
                    List<CustomListClass.CustomDisplayActionList> AvailableInputFunctionsForGroup = GetAvailableFunctionsForGroup(GroupID);

                    // With no function choices for the group the mode is left unchanged.
                    if (AvailableInputFunctionsForGroup.Count == 0)
                        return;

                    switch (ChannelID)
                    {
                        case 0:
                            break;
                        case -1:
                            //ChangeMode and Function for All Channels to the first element in the available List
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputMode = project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputMode = project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputMode = project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputMode = (en_InputMode)ObjectOfItem;
                            // The new mode takes the first function of the group's list as it is
                            // before ItemSelected reloads the lists.
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputFunction = project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputFunction = project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputFunction = project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputFunction = (en_InputFunction)AvailableInputFunctionsForGroup.First().IntEnum;
                            break;
                        case 1:
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputMode = (en_InputMode)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputFunction = (en_InputFunction)AvailableInputFunctionsForGroup.First().IntEnum;
                            break;
                        case 2:
                            project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputMode = (en_InputMode)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputFunction = (en_InputFunction)AvailableInputFunctionsForGroup.First().IntEnum;
                            break;
                        case 3:
                            project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputMode = (en_InputMode)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputFunction = (en_InputFunction)AvailableInputFunctionsForGroup.First().IntEnum;
                            break;
                        case 4:
                            project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputMode = (en_InputMode)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputFunction = (en_InputFunction)AvailableInputFunctionsForGroup.First().IntEnum;
                            break;
                        default:
                            break;
                    }

                    break;
                // Changing the function resets TimerTime to 1 on the affected channels, whatever
                // the new function is.
                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Function:

                    switch (ChannelID)
                    {
                        case -1:
                            //Change the Function for All Channels
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputFunction = (en_InputFunction)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputFunction = (en_InputFunction)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputFunction = (en_InputFunction)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputFunction = (en_InputFunction)ObjectOfItem;

                            project.ClockSettings.clockOptions.ExtInput_Ch1.TimerTime = 1;
                            project.ClockSettings.clockOptions.ExtInput_Ch2.TimerTime = 1;
                            project.ClockSettings.clockOptions.ExtInput_Ch3.TimerTime = 1;
                            project.ClockSettings.clockOptions.ExtInput_Ch4.TimerTime = 1;

                            break;
                        case 1:
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ExternalInputFunction = (en_InputFunction)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch1.TimerTime = 1;

                            break;
                        case 2:
                            project.ClockSettings.clockOptions.ExtInput_Ch2.ExternalInputFunction = (en_InputFunction)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch2.TimerTime = 1;

                            break;
                        case 3:
                            project.ClockSettings.clockOptions.ExtInput_Ch3.ExternalInputFunction = (en_InputFunction)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch3.TimerTime = 1;

                            break;
                        case 4:
                            project.ClockSettings.clockOptions.ExtInput_Ch4.ExternalInputFunction = (en_InputFunction)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch4.TimerTime = 1;

                            break;
                        default:
                            break;
                    }

                    // Choosing stairway lighting also forces retrigger on EA36_R clocks through
                    // ForceReTriggerableForEA36.
                    en_InputFunction param = (en_InputFunction)ObjectOfItem;
                    switch (param)
                    {
                        case en_InputFunction.en_StairwayLightning:
                            ForceReTriggerableForEA36(ChannelID);
                            break;
                        default:
                            break;
                    }

                    break;
                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_OffWarning:

                    switch (ChannelID)
                    {
                        case 0:
                            break;
                        case -1:
                            //Change the OffWarning for All Channels
                            project.ClockSettings.clockOptions.ExtInput_Ch1.StairwayOffWarning = (bool)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch2.StairwayOffWarning = (bool)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch3.StairwayOffWarning = (bool)ObjectOfItem;
                            project.ClockSettings.clockOptions.ExtInput_Ch4.StairwayOffWarning = (bool)ObjectOfItem;
                            break;
                        case 1:
                            project.ClockSettings.clockOptions.ExtInput_Ch1.StairwayOffWarning = (bool)ObjectOfItem;
                            break;
                        case 2:
                            project.ClockSettings.clockOptions.ExtInput_Ch2.StairwayOffWarning = (bool)ObjectOfItem;
                            break;
                        case 3:
                            project.ClockSettings.clockOptions.ExtInput_Ch3.StairwayOffWarning = (bool)ObjectOfItem;
                            break;
                        case 4:
                            project.ClockSettings.clockOptions.ExtInput_Ch4.StairwayOffWarning = (bool)ObjectOfItem;
                            break;
                        default:
                            break;
                    }
                    break;

                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_StairwayTimer:
                    // Stored as whole minutes from the hours and minutes parts: 01:30 becomes 1 *
                    // 60 + 30 = 90.
                    TimeSpan tSWTimer = (TimeSpan)ObjectOfItem;
                    switch (ChannelID)
                    {
                       case 0:
                            break;
                        case -1:
                            //Change the TimerTime for All Channels
                            project.ClockSettings.clockOptions.ExtInput_Ch1.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            project.ClockSettings.clockOptions.ExtInput_Ch2.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            project.ClockSettings.clockOptions.ExtInput_Ch3.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            project.ClockSettings.clockOptions.ExtInput_Ch4.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            break;
                        case 1:
                            project.ClockSettings.clockOptions.ExtInput_Ch1.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            break;
                        case 2:
                            project.ClockSettings.clockOptions.ExtInput_Ch2.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            break;
                        case 3:
                            project.ClockSettings.clockOptions.ExtInput_Ch3.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            break;
                        case 4:
                            project.ClockSettings.clockOptions.ExtInput_Ch4.TimerTime = tSWTimer.Hours * 60 + tSWTimer.Minutes;
                            break;
                        default:
                            break;
                    }
                    break;

                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Timer:
                    // Stored as seconds: "01:02:03" becomes 3600 + 120 + 3 = 3723. Text that
                    // TimeSpan.Parse rejects throws, which EntryInputHasChanged catches.
                    TimeSpan tUserTimer = TimeSpan.Parse((string)ObjectOfItem);

                    switch (ChannelID)
                    {
                        case 0:
                            break;
                        case -1:
                            //Change the TimerTime for All Channels
                            project.ClockSettings.clockOptions.ExtInput_Ch1.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            project.ClockSettings.clockOptions.ExtInput_Ch2.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            project.ClockSettings.clockOptions.ExtInput_Ch3.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            project.ClockSettings.clockOptions.ExtInput_Ch4.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            break;
                        case 1:
                            project.ClockSettings.clockOptions.ExtInput_Ch1.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            break;
                        case 2:
                            project.ClockSettings.clockOptions.ExtInput_Ch2.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            break;
                        case 3:
                            project.ClockSettings.clockOptions.ExtInput_Ch3.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            break;
                        case 4:
                            project.ClockSettings.clockOptions.ExtInput_Ch4.TimerTime = tUserTimer.Hours * 60 * 60 + tUserTimer.Minutes * 60 + tUserTimer.Seconds;
                            break;
                        default:
                            break;
                    }
                    break;

                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_Retrigger:
                    switch (ChannelID)
                    { 
                        case 0:
                            break;
                        case -1:
                            // One chained assignment gives all four channels the same retrigger
                            // value.
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch2.ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch3.ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch4.ReTrigger = (en_Retrigger)ObjectOfItem;

                            break;
                        case 1:
                            project.ClockSettings.clockOptions.ExtInput_Ch1.ReTrigger = (en_Retrigger)ObjectOfItem;
                            break;
                        case 2:
                            project.ClockSettings.clockOptions.ExtInput_Ch2.ReTrigger = (en_Retrigger)ObjectOfItem;
                            break;
                        case 3:
                            project.ClockSettings.clockOptions.ExtInput_Ch3.ReTrigger = (en_Retrigger)ObjectOfItem;
                            break;
                        case 4:
                            project.ClockSettings.clockOptions.ExtInput_Ch4.ReTrigger = (en_Retrigger)ObjectOfItem;
                            break;
                    }
                    break;
                case Models.BaseClasses.Properties.en_ExtInputCurrentEnum.en_SP_Activation:
                    switch (ChannelID)
                    { 
                        case 0:
                            break;
                        case -1:
                            // Values come from the SP popup as 1 to 10.
                            project.ClockSettings.clockOptions.ExtInput_Ch1.SP_Activation_Number = project.ClockSettings.clockOptions.ExtInput_Ch2.SP_Activation_Number =  project.ClockSettings.clockOptions.ExtInput_Ch3.SP_Activation_Number = project.ClockSettings.clockOptions.ExtInput_Ch4.SP_Activation_Number = (int)ObjectOfItem;
                            break;
                        case 1:
                            project.ClockSettings.clockOptions.ExtInput_Ch1.SP_Activation_Number = (int)ObjectOfItem;
                            break;
                        case 2:
                            project.ClockSettings.clockOptions.ExtInput_Ch2.SP_Activation_Number = (int)ObjectOfItem;
                            break;
                        case 3:
                            project.ClockSettings.clockOptions.ExtInput_Ch3.SP_Activation_Number = (int)ObjectOfItem;
                            break;
                        case 4:
                            project.ClockSettings.clockOptions.ExtInput_Ch4.SP_Activation_Number = (int)ObjectOfItem;
                            break;
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Sets one channel's active flag, where numbers outside 1 to 4 change nothing, and starts
        /// a background save without waiting for it; nothing is sent to the device here.
        /// </summary>
        private void ChangeChannelActiveStateinProject(int channelNo, bool isSwitchToggeld)
        {
            switch (channelNo)
            {
                case 1:
                    project.ClockSettings.clockOptions.ExtInput_Ch1.IsExtInputActive = isSwitchToggeld;
                    break;
                case 2:
                    project.ClockSettings.clockOptions.ExtInput_Ch2.IsExtInputActive = isSwitchToggeld;
                    break;
                case 3:
                    project.ClockSettings.clockOptions.ExtInput_Ch3.IsExtInputActive = isSwitchToggeld;
                    break;
                case 4:
                    project.ClockSettings.clockOptions.ExtInput_Ch4.IsExtInputActive = isSwitchToggeld;
                    break;
            }

            Task.Factory.StartNew(async() =>
            {
                return await SaveNLoad.SaveData(project);
            });
        }

        /// <summary>
        /// For Solar_Clock projects with OEM_ClockID 0 and device type EA36_R, sets retrigger to
        /// NEW_TRIGGER on the given channel or, for -1, on all four; other projects and ChannelID 0
        /// are left as they are.
        /// </summary>
        private void ForceReTriggerableForEA36( int ChannelID)
        {
            if (project.ClockSettings.transferTechnology.OEM_ClockType == en_Clock_type.Solar_Clock && project.ClockSettings.transferTechnology.OEM_ClockID == 0 && project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType == en_Hybrid_DeviceType.EA36_R)
            {
                switch (ChannelID)
                {
                    case 0:
                        break;
                    case -1:
                        project.ClockSettings.clockOptions.ExtInput_Ch1.ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch2.ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch3.ReTrigger = project.ClockSettings.clockOptions.ExtInput_Ch4.ReTrigger = en_Retrigger.NEW_TRIGGER;
                        break;
                    case 1:
                        project.ClockSettings.clockOptions.ExtInput_Ch1.ReTrigger = en_Retrigger.NEW_TRIGGER;
                        break;
                    case 2:
                        project.ClockSettings.clockOptions.ExtInput_Ch2.ReTrigger = en_Retrigger.NEW_TRIGGER;
                        break;
                    case 3:
                        project.ClockSettings.clockOptions.ExtInput_Ch3.ReTrigger = en_Retrigger.NEW_TRIGGER;
                        break;
                    case 4:
                        project.ClockSettings.clockOptions.ExtInput_Ch4.ReTrigger = en_Retrigger.NEW_TRIGGER;
                        break;
                }
            }
        }

        /// <summary>
        /// While a popup is open, a back press cancels the shared token, which closes the popup and
        /// ends the slider wait, and returns true so the page stays. Without an open popup it
        /// returns false and normal back navigation happens.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            if (IsUserChoicePopAlreadyOpen)
            {
                ClosePopUpPageToken.Cancel();
                ClosePopUpPageToken.Dispose();
                // A fresh source replaces the disposed one so the page still has a live token
                // before the next selection makes its own.
                ClosePopUpPageToken = new CancellationTokenSource();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marks loading as done so the change handlers start acting, and subscribes again to the
        /// static tap event with remove-then-add so returning to the page keeps a single
        /// subscription.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsFinishedLoading = true;
            Views.ContentViews.ExtInputView.ListViewITemTappedEvent -= ItemSelectedChanged;
            Views.ContentViews.ExtInputView.ListViewITemTappedEvent += ItemSelectedChanged;
        }

        /// <summary>
        /// Leaving the page drops the static subscription, so taps are not handled while it is
        /// hidden and the static event no longer holds a reference to the page.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Views.ContentViews.ExtInputView.ListViewITemTappedEvent -= ItemSelectedChanged;
        }

        /// <summary>
        /// True for the SC types without looking at the list. Otherwise true when any channel group
        /// has an empty ChannelName, which CreateChannelHeadline gives every type except SC_Plus
        /// and EA36_R; an EA46 project, for example, applies each change to all four channels.
        /// </summary>
        private bool CheckIfSaveForAllExtInputChannels()
        {
            bool result = false;
            if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                return true;

            // One group without a headline is enough; the loop stops at the first.
            for (int i = 0; i < this.ListOfExtInputChannels.Count; i++)
            {
                if (ListOfExtInputChannels.ElementAt(i).ChannelName.Equals(string.Empty))
                {
                    result = true; break;
                }
            }
            return result;
        }

    }
}
