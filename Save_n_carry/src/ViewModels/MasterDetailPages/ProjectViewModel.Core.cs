// Written for this repo (the core piece of ProjectViewModel was missing): the constructor, the bound
// properties and the state that the pieces ProjectViewModel.cs, .ListEditing, .BLEConnection, .DeviceRead, .SendProject and
// .TransferResult use, after ProjectClimateViewModel.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.BluetoothLE;
using Plugin.Clocks;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.EMV;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RCHelper;
using Save_n_carry.Views;
using Save_n_carry.Views.ContentViews;
using Save_n_carry.Views.MasterDetailPages;
using Xamarin.Forms;
using Localization = AppLanguages.AppResources.Localization;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public partial class ProjectViewModel : INotifyPropertyChanged
    {
        #region [  Text Bindings  ]
        private string _ProjektName;
        public string ProjektName
        {
            get => _ProjektName;
            set
            {
                _ProjektName = value;
                OnPropertyChanged("ProjektName");
            }
        }

        private bool _IsProjectNameVisible;
        public bool IsProjectNameVisible
        {
            get => _IsProjectNameVisible;
            set
            {
                _IsProjectNameVisible = value;
                OnPropertyChanged("IsProjectNameVisible");
            }
        }

        private string _UhrenName;
        public string UhrenName
        {
            get => _UhrenName;
            set
            {
                _UhrenName = value;
                OnPropertyChanged("UhrenName");
            }
        }

        private string _DeviceTime;
        public string DeviceTime
        {
            get => _DeviceTime;
            set
            {
                _DeviceTime = value;
                OnPropertyChanged("DeviceTime");
            }
        }

        private string _SWTsUsed;
        /// <summary>
        /// Used and maximum number of switching times, e.g. "12/84".
        /// </summary>
        public string SWTsUsed
        {
            get => _SWTsUsed;
            set
            {
                _SWTsUsed = value;
                OnPropertyChanged("SWTsUsed");
            }
        }

        public string DeleteText { get; } = Localization.deleteText;
        public string CopyText { get; } = Localization.copyText;
        public string MultiDelete { get; } = Localization.MultiDelete;
        public string MultiCopy { get; } = Localization.MultiCopy;

        public Color OEMButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);
        #endregion

        #region [  Commands  ]
        public ICommand Command_ChangeProjektName { get; set; }
        public ICommand Command_ChangeUhrenName { get; set; }
        public ICommand AddSchaltzeit_ClickCommand { get; set; }
        public ICommand DeleteItem_ClickCommand { get; set; }
        public ICommand CopyItem_ClickCommand { get; set; }
        public ICommand MultiDelete_ClickCommand { get; set; }
        public ICommand MultiCopy_ClickCommand { get; set; }
        #endregion

        #region [  Buttonbar, Headline, EMV, Debug  ]
        private ButtonBarClass _ButtonBar = new ButtonBarClass()
        {
            IsSettingsButtonVisible = true,
            IsSendButtonVisible = true
        };
        public ButtonBarClass ButtonBar
        {
            get => _ButtonBar;
            set
            {
                _ButtonBar = value;
                OnPropertyChanged("ButtonBar");
            }
        }

        private ButtonBar3Class _ClimateProjectButtons = new ButtonBar3Class();
        /// <summary>
        /// The home / cancel / save bar that a remote project shows instead of ButtonBar.
        /// </summary>
        public ButtonBar3Class ClimateProjectButtons
        {
            get => _ClimateProjectButtons;
            set
            {
                _ClimateProjectButtons = value;
                OnPropertyChanged("ClimateProjectButtons");
            }
        }

        private ProjectHeadlineHelper _ProjectHeadline = new ProjectHeadlineHelper();
        public ProjectHeadlineHelper ProjectHeadline
        {
            get => _ProjectHeadline;
            set
            {
                _ProjectHeadline = value;
                OnPropertyChanged("ProjectHeadline");
            }
        }

        private EMVModel _EMV = new EMVModel();
        public EMVModel EMV
        {
            get => _EMV;
            set
            {
                _EMV = value;
                OnPropertyChanged("EMV");
            }
        }

        public DebugWindowClass DebugWindow { get; } = new DebugWindowClass();
        #endregion

        #region [  Operation mode  ]
        private ClimateProjectOPModeClass _OPModeBinding = new ClimateProjectOPModeClass();
        public ClimateProjectOPModeClass OPModeBinding
        {
            get => _OPModeBinding;
            set
            {
                _OPModeBinding = value;
                OnPropertyChanged("OPModeBinding");
            }
        }

        private bool _IsCurrentProjectWithOPMode;
        /// <summary>
        /// Set once the device has reported an operation mode; the symbols then stay visible (grey when unknown).
        /// </summary>
        public bool IsCurrentProjectWithOPMode
        {
            get => _IsCurrentProjectWithOPMode;
            set
            {
                _IsCurrentProjectWithOPMode = value;
                OnPropertyChanged("IsCurrentProjectWithOPMode");
            }
        }

        private OperationModeClass.OPMode _OPModeSymbols = OperationModeClass.ChangeOperationModeSymbols(OperationModeClass.OperationModes.en_UNKNOWN);
        public string OpertionMode_Auto_Image => _OPModeSymbols.OpertionMode_Auto_Image;
        public string OpertionMode_Manual_Image => _OPModeSymbols.OpertionMode_Manual_Image;
        public string OpertionMode_Holiday_Image => _OPModeSymbols.OpertionMode_Holiday_Image;
        public double OperationMode_Auto_Scale => _OPModeSymbols.OperationMode_Auto_Scale;
        public double OperationMode_Manual_Scale => _OPModeSymbols.OperationMode_Manual_Scale;
        public double OperationMode_Holiday_Scale => _OPModeSymbols.OperationMode_Holiday_Scale;

        private void ChangeOperationModeSymbols(OperationModeClass.OperationModes Mode)
        {
            _OPModeSymbols = OperationModeClass.ChangeOperationModeSymbols(Mode);
            if (Mode != OperationModeClass.OperationModes.en_UNKNOWN)
                IsCurrentProjectWithOPMode = true;

            OnPropertyChanged("OpertionMode_Auto_Image");
            OnPropertyChanged("OpertionMode_Manual_Image");
            OnPropertyChanged("OpertionMode_Holiday_Image");
            OnPropertyChanged("OperationMode_Auto_Scale");
            OnPropertyChanged("OperationMode_Manual_Scale");
            OnPropertyChanged("OperationMode_Holiday_Scale");
        }
        #endregion

        #region [  Switching time lists  ]
        /// <summary>
        /// Standard page: the project's switching times as list rows.
        /// </summary>
        public ObservableCollectionFast<SWTForUIClass> SWTCollection { get; set; } = new ObservableCollectionFast<SWTForUIClass>();

        /// <summary>
        /// Shutter page: one row per weekday with its up and down time.
        /// </summary>
        public ObservableCollection<RCListStruct> SWT_List { get; set; } = new ObservableCollection<RCListStruct>();

        public RCListStruct SelectedRCItem { get; set; }

        /// <summary>
        /// Row labels of SWT_List, Monday first; rows are found again by these texts.
        /// </summary>
        private readonly string[] WeekdayLabels = new string[]
        {
            Localization.Wochentage_kurz_Montag,
            Localization.Wochentage_kurz_Dienstag,
            Localization.Wochentage_kurz_Mittwoch,
            Localization.Wochentage_kurz_Donnerstag,
            Localization.Wochentage_kurz_Freitag,
            Localization.Wochentage_kurz_Samstag,
            Localization.Wochentage_kurz_Sonntag
        };

        private SWTForUIClass _SelectedItem;
        /// <summary>
        /// A tapped switching time opens its edit page; one edit page at a time.
        /// </summary>
        public SWTForUIClass SelectedItem
        {
            get => _SelectedItem;
            set
            {
                _SelectedItem = value;
                OnPropertyChanged("SelectedItem");

                if (_SelectedItem is null)
                    return;

                if (!EditInProgress)
                {
                    EditInProgress = true;
                    Edit_Click_ListView(value);
                }
                // Cleared so that the same row can be tapped again.
                SelectedItem = null;
            }
        }

        /// <summary>
        /// True while an edit page is open; Edit_Click_ListView clears it.
        /// </summary>
        private bool EditInProgress { get; set; }

        public TimePicker SWTTimePicker { get; set; }

        private ProjectUITyp _UIType;

        /// <summary>
        /// Rebuilds the list of the page type from the project.
        /// </summary>
        private void UpdateSWT_Lists(bool SaveToDataBase)
        {
            switch (_UIType)
            {
                case ProjectUITyp.en_Shutter:
                    Init_RC_List();
                    // The SC list saves in its update task; the shutter list has none.
                    if (SaveToDataBase)
                        _ = SaveNLoad.SaveData(project);
                    break;
                default:
                    Init_SC_List(SaveToDataBase);
                    break;
            }
        }
        #endregion

        #region [  Project & connection state  ]
        private UserProject project { get; set; }

        BLEDevice BLE { get; set; }

        /// <summary>
        /// The device to connect to at start, or the device of a remote project.
        /// </summary>
        private BLEDeviceStruct BLEDeviceToConnectTo { get; set; }

        private bool _IsRemoteProject;
        /// <summary>
        /// The page shows a connected device itself (BT remote) rather than a saved project.
        /// </summary>
        public bool IsRemoteProject
        {
            get => _IsRemoteProject;
            set
            {
                _IsRemoteProject = value;
                OnPropertyChanged("IsRemoteProject");
            }
        }

        /// <summary>
        /// Read the whole device (not only its time) once it is connected.
        /// </summary>
        private bool ReadDeviceAtStart { get; set; }

        /// <summary>
        /// Send the project once the device found by the send button is connected and unlocked.
        /// </summary>
        private bool WriteAfterConnect { get; set; }

        /// <summary>
        /// The device has been read (ReadDevice); a remote project is read only once.
        /// </summary>
        private bool ReadProjectFinished { get; set; }

        /// <summary>
        /// A transfer runs; the back button is blocked.
        /// </summary>
        private bool IsBLEActive { get; set; }

        /// <summary>
        /// A popup waiting for the user is open; the back button closes it through ClosePopUpPageToken.
        /// </summary>
        private bool IsUserChoicePopAlreadyOpen { get; set; }

        private ConnectionStatus BLEConnectionStatus { get; set; }

        private event EventHandler UART_Ready_Event;

        CancellationTokenSource ClosePopUpPageToken = new CancellationTokenSource();

        /// <summary>
        /// Cancelled while the page is not shown (OnDisappearing / OnAppearing).
        /// </summary>
        CancellationTokenSource CancelAsyncConnectionToken = new CancellationTokenSource();

        private bool disposedValue;

        private bool IsRenameAtStartNewProject { get; set; }
        #endregion

        public ProjectViewModel(ViewModelHelperClass ViewModelSettings)
        {
            project = ViewModelSettings.Project;
            _UIType = ViewModelSettings.ProjectUI;
            SWTTimePicker = ViewModelSettings.TimePicker;
            BLEDeviceToConnectTo = ViewModelSettings.BLEDeviceToConnectTo;
            ReadDeviceAtStart = ViewModelSettings.ReadDevieAtStart;

            if (ViewModelSettings.RemoteDevice != null)
            {
                BLE = ViewModelSettings.RemoteDevice.CurrentBLEDevice;
                BLEDeviceToConnectTo = ViewModelSettings.RemoteDevice.CurrentBLEDeviceStruct;
                IsRemoteProject = ViewModelSettings.RemoteDevice.IsRemoteProject;
            }
            else
            {
                UhrenName = Localization.Disconnected ?? "";
                ProjektName = project.ProjectName;
                IsProjectNameVisible = true;
                // Only a saved project can be renamed.
                Command_ChangeProjektName = new Command(OpenRenameDialog);

                //Show the Rename dialog box since the default project name was choosen
                if (ViewModelSettings.ShowChangeNameDialogAtStart)
                {
                    IsRenameAtStartNewProject = true;
                    OpenRenameDialog();
                }
            }

            ProjectHeadline.IsVisible = true;

            Command_ChangeUhrenName = new Command(async () => await CreateChangeClockNamePage());
            AddSchaltzeit_ClickCommand = new Command(async () => await CreateAddNewSWTPage());
            DeleteItem_ClickCommand = new Command(DeleteItem_Clicked);
            CopyItem_ClickCommand = new Command(CopyItem_Clicked);
            MultiDelete_ClickCommand = new Command(MultiDelete_Clicked);
            MultiCopy_ClickCommand = new Command(MultiCopy_Clicked);

            InitButtonBar();
            InitOPMode();
            InitEMVTest();

            UpdateSWT_Lists(false);

            InitBLEDevice();
        }

        /// <summary>
        /// The switch "switching times in use" is sent only to hybrid clocks, random to clocks that have it.
        /// </summary>
        private void InitOPMode()
        {
            OPModeBinding.IsSWTActiveVisible = ClockTypeCheckerClass.CheckIfHybridType(project);
            OPModeBinding.IsRandomAvailable = project.ClockSettings.clockFunctions.Schaltfunktionen.Contains(ClockFunctions.en_Available_Schaltfunktionen.Random)
                || project.ClockSettings.clockOptions.IsRandomAvailable;
            OPModeBinding.IsRandomActive = project.ClockOptions.Random;
            OPModeBinding.IsOPModeAvailable = OPModeBinding.IsSWTActiveVisible || OPModeBinding.IsRandomAvailable;
        }

        private void InitEMVTest()
        {
            // EMV test handling is wired up only in the developer app.
            if (OEMModel.DeveloperApp)
            {
                EMV.EMVStateLabel = "EMV-Test inaktiv";

                EMV.ChangeGridHeight(true);

                EMVHelper.EMVTelegrammChanged += (value) =>
                {
                    EMV.EMVResult = value;
                };

                EMV.ActionChanged += (action) =>
                {
                    switch (action)
                    {
                        case EMVEnum.en_StartEMVTest:
                            if (EMVHelper.StartEMVAction(BLE, 5))
                            {
                                EMV.StartEnabeld = false;
                                EMV.StopEnabeld = true;
                                EMV.EMVStateLabel = "EMV-Test aktiv";
                            }
                            break;
                        case EMVEnum.en_StopEMVTest:
                            EMVHelper.StopEMVAction(null);
                            EMV.StartEnabeld = true;
                            EMV.StopEnabeld = false;
                            EMV.EMVStateLabel = "EMV-Test inaktiv";
                            break;
                    }
                };
            }
        }

        #region [  Lifecycle  ]
        public async void OnAppearing()
        {
            if (CancelAsyncConnectionToken.IsCancellationRequested)
                CancelAsyncConnectionToken = new CancellationTokenSource();

            // A remote project is read from its connected device when the page first appears.
            if (IsRemoteProject && !ReadProjectFinished)
                await ReadDevice(true, BLEDeviceToConnectTo);
        }

        /// <summary>
        /// A connection or read still starting while the page is covered or left is dropped (ReadTask, DFUTask).
        /// </summary>
        public void OnDisappearing()
        {
            CancelAsyncConnectionToken.Cancel();
        }

        /// <summary>
        /// Stops the device clock at its next tick; the connection is not touched.
        /// </summary>
        private void OnDestroy()
        {
            RestartDeviceTimer = false;
        }

        private void GoBackToStartPage()
        {
            if (IsRemoteProject)
                GoBackToHomePageClass.GoBackToRemotePage();
            else
                GoBackToHomePageClass.GoBackToHomePage();
        }

        /// <summary>
        /// Closes the popups waiting for the user; the next popup gets a new token.
        /// </summary>
        private void KillClosePopupPageToken()
        {
            ClosePopUpPageToken.Cancel();
            ClosePopUpPageToken.Dispose();
            ClosePopUpPageToken = new CancellationTokenSource();
        }
        #endregion

        #region [  Rename  ]
        private async void OpenRenameDialog()
        {
            Item item = await ChangeProjektNameAsync();

            if (IsRenameAtStartNewProject)
            {
                IsRenameAtStartNewProject = false;
                // A new project that is not named with Save leaves for the home page.
                if (item.en_PopUpResult != DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
                {
                    HomeButtonPressed(null);
                    return;
                }
                // The device given for a new project is connected once, after naming; it is read when ready.
                if (ReadDeviceAtStart)
                    await ConnectToBLEDeviceAndSubscribeAsync(BLEDeviceToConnectTo);
            }
        }

        private async Task<Item> ChangeProjektNameAsync()
        {
            var ItemsToChooseFrom = new List<CustomListClass.CustomDisplayActionList>();
            SaveNLoad.GetAllProjectsForUserChoice().ForEach(x => ItemsToChooseFrom.Add(x));

            Item item = await DisplayActionModel.CreateSaveAsPopUp(Localization.PopUp_Titel, ItemsToChooseFrom, project.ProjectName, ClosePopUpPageToken.Token);

            if (item == null)
                return new Item() { en_PopUpResult = DisplayActionDefines.DisplayActionEnum.CANCEL_CLICKED };

            // An empty name leaves the project unchanged.
            if ((item.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED) && !string.IsNullOrEmpty(item.ItemText))
            {
                project.ProjectName = item.ItemText;
                ProjektName = project.ProjectName;
                await SaveNLoad.SaveData(project);
            }
            return item;
        }
        #endregion

        #region [  Button bars  ]
        private void InitButtonBar()
        {
            ButtonBar.HomeTapped = new Command(HomeButtonPressed);
            ButtonBar.SettingsTapped = new Command(SettingsButtonPressed);
            ButtonBar.MiddleBarTapped = new Command(SendButtonPressed);

            ClimateProjectButtons.HomeTapped = new Command(HomeButtonPressed);
            ClimateProjectButtons.SaveTapped = new Command(SendButtonPressed);
            ClimateProjectButtons.CancelTapped = new Command(CancelButtonPressed);

            ClimateProjectButtons.CancelButtonLabel = Localization.PopUp_Cancel;
            ClimateProjectButtons.SaveButtonLabel = Localization.PopUp_Save;
        }

        private void HomeButtonPressed(object obj)
        {
            //Go back to the HomePage
            OnDestroy();
            GoBackToHomePageClass.GoBackToHomePage();
        }

        private async void CancelButtonPressed(object obj)
        {
            OnDestroy();
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        private async void SettingsButtonPressed(object obj)
        {
            SettingsPage settings = new SettingsPage(project, BLE, IsRemoteProject);
            // Settings that change the switching times (e.g. a channel function) ask for the list again.
            settings.SWTListHasToChangeEvent += (s, e) => UpdateSWT_Lists(true);
            await Application.Current.MainPage.Navigation.PushAsync(settings);
        }

        /// <summary>
        /// A connected device gets the project at once. Otherwise the device is looked for first, and the
        /// project is written once it is connected and unlocked (UART_IsReadyEvent). An NFC clock gets the chosen
        /// items over NFC.
        /// </summary>
        private async void SendButtonPressed(object obj)
        {
            if (project.ClockSettings.transferTechnology.Technology == TransferTechnology.en_Transfertechnology.NFC)
            {
                TransferSeletionHelperClass listItems = await Models.DisplayActionModel.DisplayActionModel.createTransferSelectionPage(project, ClosePopUpPageToken.Token);
                if (listItems.OkClicked)
                    await new Models.NFC.NFCTransActionClass().WriteNFCAsync(project, listItems.TransferItems);
                return;
            }

            if ((BLE != null) && BLE.IsConnected)
            {
                await WriteProjectToBLEDevice();
                return;
            }

            WriteAfterConnect = true;
            await ScanAndConnectToDevice();
        }

        private async Task WriteProjectToBLEDevice()
        {
            WriteAfterConnect = false;
            await SendProject();
        }

        /// <summary>
        /// Attached while sending: a connection lost during the transfer releases the back button.
        /// </summary>
        private void BLE_ConnectionStateLostOrCanceled(object sender, EventArgs e)
        {
            if ((sender != null) && ((ConnectionStatus)sender == ConnectionStatus.Disconnected))
                IsBLEActive = false;
        }
        #endregion

        #region [  Device time  ]
        /// <summary>
        /// The device clock keeps running while this is true.
        /// </summary>
        private bool RestartDeviceTimer { get; set; } = true;
        private bool IsDeviceTimerStarted { get; set; }
        private DateTime DeviceDateTime { get; set; }

        /// <summary>
        /// Shows the time read from or written to the device (ResultObject) and lets it run on every second.
        /// </summary>
        private void ChangeDeviceTimeDateTimer(BLEDevice.UARTResponseClass result)
        {
            DeviceDateTime = (DateTime)result.ResultObject;
            DeviceTime = DeviceDateTime.ToString();

            if (IsDeviceTimerStarted)
                return;
            IsDeviceTimerStarted = true;

            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                DeviceDateTime = DeviceDateTime.AddSeconds(1);
                DeviceTime = DeviceDateTime.ToString();
                return RestartDeviceTimer;
            });
        }
        #endregion
    }
}
