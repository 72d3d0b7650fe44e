/*
 * Edits weekly climate switching times for a temperature and a humidity channel and exchanges them
 * with a clock over Bluetooth LE. Two per-mode lists hold seven weekday rows, each with four times
 * in minutes. SWT_List binds the rows of CurrentClimateMode, and each change is converted into the
 * project's UserSWTList (four entries per day) and saved. A connected remote device is read in
 * OnAppearing and written on Send. A stored project scans, connects, unlocks with a pin code and
 * then offers a transfer selection. Connection progress runs through connection, service and
 * characteristic events, a 100 ms UART poll and UART_IsReadyEvent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Linq;
using System.Threading;
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Views;
using Save_n_carry.Views.MasterDetailPages;
using Save_n_carry.Views.BluetoothLE;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.Converter;
using Plugin.BluetoothLE;
using AppLanguages;
using Save_n_carry.Models.EMV;
using Save_n_carry.Views.ContentViews;
using Save_n_carry.Models.Project;
using static Plugin.BLE_ProductDefines.BLEProductDefines;
using static Save_n_carry.Models.ClimateHelper.ClimateProjectOPModeClass;
using Plugin.Clocks;
using static Save_n_carry.Models.ClimateHelper.ClimateModesClass;
using static Save_n_carry.Models.ClimateHelper.ClimateListStructClass;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    /// <summary>
    /// Every bindable value is a property whose setter raises PropertyChanged with its own name, so
    /// the bound view refreshes on each assignment, even when the value has not changed.
    /// </summary>
    public class ProjectClimateViewModel : INotifyPropertyChanged
    {
        #region [  Text Bindings  ]
        /// <summary>
        /// Shown project name; the constructor for a stored project replaces this start value with
        /// the project's own name.
        /// </summary>
        private string _ProjektName = "EA46.22 pro4 [Raumklima]";
        /// <summary>
        /// Clock name row text. It starts with the disconnected text, becomes a Connected label
        /// once a connection is made, and returns to the disconnected text when the connection
        /// drops.
        /// </summary>
        private string _UhrenName = "Verbindung getrennt";

        /// <summary>
        /// Set true only for stored projects, where the shown name can be tapped to rename the
        /// project.
        /// </summary>
        private bool _IsProjectNameVisible;

        /// <summary>
        /// Device clock as text. ReadDeviceTime sets it and the device timer parses and advances
        /// it, so it has to stay in a form DateTime.Parse accepts.
        /// </summary>
        private string _DeviceTime;

        /// <summary>
        /// Captions of the two switching-time tabs.
        /// </summary>
        private string _rHSWTListLabel = "Feuchtesteuerung";
        private string _tempSWTListLabel = "Temperatursteuerung";

        /// <summary>
        /// Mode texts start for temperature; InitClimateModes rewrites them for whichever mode is
        /// chosen.
        /// </summary>
        private ClimateModesClass _ClimaModes = new ClimateModesClass(ClimateModesClass.ClimateModes.en_Temperatur);

        
        #endregion

        #region [  Color Bindings  ]
        /// <summary>
        /// Frame and label colors of the two tabs; InitColors gives the active tab the OEM
        /// background with white text and the other tab white with black text.
        /// </summary>
        private Color _rhSWTFrameBackgroundcolor = Color.White;
        private Color _tempSWTFrameBackgroundcolor = Color.White;

        private Color _rHSWTListLabelColor = Color.Black;
        private Color _tempSWTListLabelColor = Color.Black;

        /// <summary>
        /// Bound visibility of the channel switcher; it is not set anywhere else in this class.
        /// </summary>
        private bool _IsChannelSwitcherVisible;
        #endregion

        #region [  Buttonbar Bindings  ]
        /// <summary>
        /// Starts at Auto, but the base constructor sets a height of 0 at once, and only stored
        /// projects widen it to one star.
        /// </summary>
        private GridLength _UhrenNameHeight = new GridLength(1.0, GridUnitType.Auto);

        /// <summary>
        /// Operating-mode state. Its IsSWTActive value is what TransferSwitchingTimesToDevice
        /// writes to the device and what ReadRemoteProject reads back.
        /// </summary>
        private ClimateProjectOPModeClass _OPModeBinding = new ClimateProjectOPModeClass();

        /// <summary>
        /// Only one of the two button bars is shown: the project bar for stored projects, or the
        /// remote bar when a device is already connected.
        /// </summary>
        private bool _IsProjectButtonBarVisible = false;

        private Models.Project.UserProject _project;

        /// <summary>
        /// Home, Save and Cancel bar for stored projects; InitButtonBar wires its commands and
        /// labels.
        /// </summary>
        private Models.Project.ButtonBar3Class _ClimateProjectButtons = new Models.Project.ButtonBar3Class();

        /// <summary>
        /// Remote bar with Settings and Send shown; its middle button runs SendButtonPressed.
        /// </summary>
        private Models.Project.ButtonBarClass _ButtonBar = new Models.Project.ButtonBarClass()
        { 
            IsSettingsButtonVisible = true,
            IsSendButtonVisible = true
        };

        private bool _IsRemoteButtonBarVisible = true;
        #endregion

        #region [  DataBinding Properties  ]

        /// <summary>
        /// Bound to the temperature/humidity tab switch; the command parameter is a
        /// ClimateSWTSwitcherCommands value.
        /// </summary>
        public ICommand SWTSwitcherClicked { get; set; }
        /// <summary>
        /// Only assigned for stored projects, so on a remote device tapping the name has no command
        /// to run.
        /// </summary>
        public ICommand Command_ChangeProjektName { get; set; }

        public string ProjektName
        {
            get => _ProjektName;
            set
            {
                _ProjektName = value;
                OnPropertyChanged("ProjektName");
            }
        }

        public string UhrenName
        {
            get => _UhrenName;
            set
            {
                _UhrenName = value;
                OnPropertyChanged("UhrenName");
            }
        }
        public bool IsProjectNameVisible
        {
            get => _IsProjectNameVisible;
            set
            {
                _IsProjectNameVisible = value;
                OnPropertyChanged("IsProjectNameVisible");
            }
        }

        public string DeviceTime
        {
            get => _DeviceTime;
            set
            {
                _DeviceTime = value;
                OnPropertyChanged("DeviceTime");
            }
        }

        public string rHSWTListLabel
        {
            get => _rHSWTListLabel;
            set
            {
                _rHSWTListLabel = value;
                OnPropertyChanged("rHSWTListLabel");
            }
        }

        public string tempSWTListLabel
        {
            get => _tempSWTListLabel;
            set
            {
                _tempSWTListLabel = value;
                OnPropertyChanged("tempSWTListLabel");
            }
        }

        public ClimateModesClass ClimaModes
        {
            get => _ClimaModes;
            set
            {
                _ClimaModes = value;
                OnPropertyChanged("ClimaModes");
            }
        }

        
        public Color rhSWTFrameBackgroundcolor
        {
            get => _rhSWTFrameBackgroundcolor;
            set
            {
                _rhSWTFrameBackgroundcolor = value;
                OnPropertyChanged("rhSWTFrameBackgroundcolor");
            }
        }
        
        public Color tempSWTFrameBackgroundcolor
        {
            get => _tempSWTFrameBackgroundcolor;
            set
            {
                _tempSWTFrameBackgroundcolor = value;
                OnPropertyChanged("tempSWTFrameBackgroundcolor");
            }
        }
        
        public Color rHSWTListLabelColor
        {
            get => _rHSWTListLabelColor;
            set
            {
                _rHSWTListLabelColor = value;
                OnPropertyChanged("rHSWTListLabelColor");
            }
        }
        
        public Color tempSWTListLabelColor
        {
            get => _tempSWTListLabelColor;
            set
            {
                _tempSWTListLabelColor = value;
                OnPropertyChanged("tempSWTListLabelColor");
            }
        }
        public bool IsChannelSwitcherVisible
        {
            get => _IsChannelSwitcherVisible;
            set
            {
                _IsChannelSwitcherVisible = value;
                OnPropertyChanged("IsChannelSwitcherVisible");
            }
        }
        public GridLength UhrenNameHeight
        {
            get => _UhrenNameHeight;
            set
            {
                _UhrenNameHeight = value;
                OnPropertyChanged("UhrenNameHeight");
            }
        }

        public ClimateProjectOPModeClass OPModeBinding
        {
            get => _OPModeBinding;
            set
            {
                _OPModeBinding = value;
                OnPropertyChanged("OPModeBinding");
            }
        }

        public Models.Project.ButtonBar3Class ClimateProjectButtons
        {
            get => _ClimateProjectButtons;
            set
            {
                _ClimateProjectButtons = value;
                OnPropertyChanged("ClimateProjectButtons");
            }
        }

        public Models.Project.ButtonBarClass ButtonBar
        {
            get => _ButtonBar;
            set
            {
                _ButtonBar = value;
                OnPropertyChanged("ButtonBar");
            }
        }

        public bool IsRemoteButtonBarVisible
        {
            get => _IsRemoteButtonBarVisible;
            set
            {
                _IsRemoteButtonBarVisible = value;
                OnPropertyChanged("IsRemoteButtonBarVisible");
            }
        }

        public bool IsProjectButtonBarVisible
        {
            get => _IsProjectButtonBarVisible;
            set
            {
                _IsProjectButtonBarVisible = value;
                OnPropertyChanged("IsProjectButtonBarVisible");
            }
        }
        #endregion

        /// <summary>
        /// Set by the view. GetUserTime drives it to ask for a clock time, so it has to be set
        /// before any cell is edited to a clock time.
        /// </summary>
        public TimePicker SWTTimePicker { get; set; }

        /// <summary>
        /// Bound rows of the current mode. They are the same objects as in the per-mode list, so an
        /// edit made through SWT_List also changes that list.
        /// </summary>
        public ObservableCollection<Models.ClimateHelper.ClimateListStructClass> SWT_List { get; set; } = new ObservableCollection<Models.ClimateHelper.ClimateListStructClass>();
        /// <summary>
        /// Seven rows each, with the four switching times in minutes since midnight, or
        /// int.MaxValue for an unused time.
        /// </summary>
        private List<Models.ClimateHelper.ClimateListStructClass> TemperaturSWTList { get; set; } = new List<Models.ClimateHelper.ClimateListStructClass>();
        private List<Models.ClimateHelper.ClimateListStructClass> HumiditySWTList { get; set; } = new List<Models.ClimateHelper.ClimateListStructClass>();

        /// <summary>
        /// Hidden for a connected remote device until ReadRemoteProject has read its list, and
        /// hidden again if that read fails.
        /// </summary>
        private bool _IsSWTListVisible = true;
        public bool IsSWTListVisible
        {
            get => _IsSWTListVisible;
            set
            {
                _IsSWTListVisible = value;
                OnPropertyChanged("IsSWTListVisible");
            }
        }

        /// <summary>
        /// Mode whose list is shown; it also picks the list and the target byte used when reading
        /// from and writing to the device.
        /// </summary>
        ClimateModesClass.ClimateModes CurrentClimateMode { get; set; }

        /// <summary>
        /// Only the first assignment, made while no project is held, loads the project's stored
        /// switching times into the lists; later assignments only replace the reference.
        /// </summary>
        public Models.Project.UserProject project
        {
            get => _project;
            set
            {
                if(_project == null)
                {
                    _project = value;
                    ConvertProjectSWTsToSWTList();
                }
                else
                    _project = value;
            }
        }

        /// <summary>
        /// EMV panel state; it is only wired up in the developer app.
        /// </summary>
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

        /// <summary>
        /// Headline helper; the helper constructor makes it visible whenever a ViewModelHelperClass
        /// is passed.
        /// </summary>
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

        /// <summary>
        /// Connection used for connecting, GATT discovery and the UART; DisconnectBLEDevice sets it
        /// back to null.
        /// </summary>
        BLEDevice BLE { get; set; }

        /// <summary>
        /// Caller's helper holding the project, the optional remote device and the start flags for
        /// renaming and reading.
        /// </summary>
        private ViewModelHelperClass Remote { get; set; }

        /// <summary>
        /// Return value of the device timer callback; OnDestroy clears it so the next tick ends the
        /// timer.
        /// </summary>
        private bool RestartDeviceTimer { get; set; } = true;


        /// <summary>
        /// Token handed to the popups opened by this page.
        /// </summary>
        CancellationTokenSource ClosePopUpPageToken = new CancellationTokenSource();

        /// <summary>
        /// Base constructor: hide the clock name row, build the default lists, select the mode
        /// (which binds SWT_List), then set up EMV. project is still null at this point, so the
        /// conversion at the end of InitUISWTList has nothing to save yet.
        /// </summary>
        public ProjectClimateViewModel(ClimateModes Mode = ClimateModes.en_Temperatur)
        {
            UhrenNameHeight = new GridLength(0, GridUnitType.Absolute);

            CreateDefaultSWTList();

            InitClimateModes(Mode);

            InitEMVTest();
        }

        /// <summary>
        /// Runs only in the developer app. It shows the EMV panel, copies each EMVHelper telegram
        /// into EMV.EMVResult, and handles the start and stop actions.
        /// </summary>
        private void InitEMVTest()
        {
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
                            // The buttons and label change only when StartEMVAction reports true;
                            // a stop always resets them.
                            if (EMVHelper.StartEMVAction(BLE, 5))
                            {
                                EMV.StartEnabeld = false;
                                EMV.StopEnabeld = true;
                                EMV.EMVStateLabel = "EMV-Test aktiv";
                            }
                            break;
                        case EMVEnum.en_StopEMVTest:
                            {
                                EMVHelper.StopEMVAction(null);
                                EMV.StartEnabeld = true;
                                EMV.StopEnabeld = false;
                                EMV.EMVStateLabel = "EMV-Test inaktiv";
                            }
                            break;
                    }
                };
            }
        }

        /// <summary>
        /// Set while the rename dialog was opened automatically for a new project, so that
        /// declining it leaves the page.
        /// </summary>
        private bool IsRenameAtStartNewProject { get; set; } = false;
        /// <summary>
        /// Remote is assigned before project because setting project converts the lists, and
        /// ConvertListxAsync reads Remote. A remote device hides the list until it is read and
        /// shows the remote bar. Otherwise the project bar, the name and the rename command are
        /// shown, and a new project can open the rename dialog at once.
        /// </summary>
        public ProjectClimateViewModel(ViewModelHelperClass viewModelHelper, ClimateModesClass.ClimateModes Mode = ClimateModesClass.ClimateModes.en_Temperatur) : this(Mode)
        {
            Remote = viewModelHelper;
            if (Remote != null)
            {
                // First assignment, so ConvertProjectSWTsToSWTList runs here; when the project has
                // at least two channels, it also saves the converted lists back to the project.
                project = viewModelHelper.Project;

                if (Remote.RemoteDevice != null)
                {
                    BLE = Remote.RemoteDevice.CurrentBLEDevice;

                    // The list stays hidden until OnAppearing has read the device's switching
                    // times.
                    IsSWTListVisible = false;

                    IsRemoteButtonBarVisible = true;
                    IsProjectButtonBarVisible = false;
                }
                else
                {
                    IsProjectButtonBarVisible = true;
                    IsRemoteButtonBarVisible = false;

                    //Show the Rename dialog box since the default project name  was choosen
                    if (Remote.ShowChangeNameDialogAtStart)
                    {
                        IsRenameAtStartNewProject = true;
                        // OpenRenameDialog is async void, so the constructor goes on to set the
                        // name and command while the dialog is still open.
                        OpenRenameDialog();
                    }

                    // One star gives the clock name row its space on stored-project pages.
                    UhrenNameHeight = new GridLength(1.0, GridUnitType.Star);
                    ProjektName = Remote.Project.ProjectName;
                    IsProjectNameVisible = true;
                    Command_ChangeProjektName = new Command(OpenRenameDialog);
                }

                ProjectHeadline.IsVisible = true;
            }

            InitButtonBar();

            // Both operating-mode flags are switched on for every caller, including a null helper.
            OPModeBinding.IsOPModeAvailable = true;
            OPModeBinding.IsSWTActiveVisible = true;
        }

        /// <summary>
        /// Connects to the device the helper names and waits for the connect call with its popup to
        /// return. It then polls every 100 ms until CheckAndFireUARTReadyEvent returns false.
        /// </summary>
        private async Task ConenctToDevice()
        {
            BLE = new BLEDevice(Remote.BLEDeviceToConnectTo);
            Attach_BLEEvents();
            await BLE?.ConnectToDeviceAndSubscribeAsyncWithPopUp(ClosePopUpPageToken);
            Device.StartTimer(TimeSpan.FromMilliseconds(100), () =>
            {
                return CheckAndFireUARTReadyEvent();
            });/**ENDTIMER*/
        }

        /// <summary>
        /// If the dialog was opened automatically, any result other than Save sends the user home
        /// before a connection is made. Otherwise the flag is cleared and a first connection may
        /// follow.
        /// </summary>
        private async void OpenRenameDialog()
        {
            // ChangeProjektNameAsync does not return null: a missing popup result comes back as
            // Cancel.
            Views.Item item =  await ChangeProjektNameAsync();
            if (item.en_PopUpResult != Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                if (IsRenameAtStartNewProject)
                {
                    HomeButtonPressed(null);
                    return;
                }
            }
            IsRenameAtStartNewProject = false;

            // The device is connected once per start. The flag is reset when the connected device
            // is read (UART_IsReadyEvent), so a later rename does not reconnect.
            if(Remote.ReadDevieAtStart)
            {
                await ConenctToDevice();
            }
        }
        /// <summary>
        /// Shows the save-as popup with all stored projects and the current name. A missing result
        /// becomes Cancel. Save with non-empty text renames the project, updates the bound name and
        /// saves the project. The item is returned so the caller can test which button closed the
        /// popup.
        /// </summary>
        private async Task<Item> ChangeProjektNameAsync(string ItemToScrollTo = null)
        {
            var ItemsToChooseFrom = new List<Models.Helper.CustomListClass.CustomDisplayActionList>();
            SaveNLoad.GetAllProjectsForUserChoice().ForEach(x => ItemsToChooseFrom.Add(x));

            Item item = await DisplayActionModel.CreateSaveAsPopUp(AppResources.Localization.PopUp_Titel, ItemsToChooseFrom, Remote.Project.ProjectName, ClosePopUpPageToken.Token);

            if(item == null)
                return new Item() { en_PopUpResult = Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.CANCEL_CLICKED };

            switch(item.en_PopUpResult)
            {
                case Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED:
                    {
                        // An empty name keeps the old one, but the result still counts as Save for
                        // OpenRenameDialog.
                        if ((item.ItemText != null)&&(!item.ItemText.Equals("")))
                        {
                            Remote.Project.ProjectName = item.ItemText;
                            ProjektName = Remote.Project.ProjectName;
                            // The whole project is saved, not only its name.
                            await SaveNLoad.SaveData(Remote.Project);
                        }
                    }
                    break;
                case Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.NOT_DEFINED:
                    break;
                case Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.CANCEL_CLICKED:
                    break;
                case Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.BACK_CLICKED:
                    break;
            }
            return item;
        }

        /// <summary>
        /// Wires both bars. Save on the project bar runs the same path as Send on the remote bar.
        /// </summary>
        private void InitButtonBar()
        {
            ClimateProjectButtons.HomeTapped = new Command(HomeButtonPressed);
            ClimateProjectButtons.SaveTapped = new Command(SaveButtonPressed);
            ClimateProjectButtons.CancelTapped = new Command(CancelButtonPressed);
            
            ClimateProjectButtons.CancelButtonLabel = AppResources.Localization.PopUp_Cancel;
            ClimateProjectButtons.SaveButtonLabel = AppResources.Localization.PopUp_Save;

            ButtonBar.HomeTapped = new Command(HomeButtonPressed);
            ButtonBar.SettingsTapped = new Command(SettingsButtonPressed);
            ButtonBar.MiddleBarTapped = new Command(SendButtonPressed);
        }
        private async void SettingsButtonPressed(object obj)
        {
            // The settings page works on this view model's project object.
            SettingsPage settings = new SettingsPage(project, null, false);
            // A changed setting is saved with the lists.
            settings.SWTListHasToChangeEvent += (s, e) => ConvertSWTListToProjectSWTs();
            await Application.Current.MainPage.Navigation.PushAsync(settings);
        }

        /// <summary>
        /// Saving already happens on each edit through ConvertSWTListToProjectSWTs, so Save only
        /// starts a send.
        /// </summary>
        private void SaveButtonPressed(object obj)
        {
            SendButtonPressed(null);
        }

        /// <summary>
        /// Stops the device timer before leaving the page.
        /// </summary>
        private async void CancelButtonPressed(object obj)
        {
            OnDestroy();
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        /// <summary>
        /// Also used when the automatic rename, the configuration or the pin unlock is declined or
        /// fails; OnDestroy runs first to stop the timer.
        /// </summary>
        private void HomeButtonPressed(object obj)
        {
            //Go back to the HomePage
            OnDestroy();
            GoBackToHomePageClass.GoBackToHomePage();
        }

        /// <summary>
        /// Records the mode, creates the switch command, sets texts and colors, then rebuilds
        /// SWT_List; that last step also saves when a project is set.
        /// </summary>
        private void InitClimateModes(ClimateModesClass.ClimateModes Mode)
        {
            CurrentClimateMode = Mode;
            SWTSwitcherClicked = new Command(OnSWTSwitcherClicked);

            ClimaModes.SetClimateModeTexts(Mode);
            InitColors(Mode);
            
            InitUISWTList(Mode);
        }

        /// <summary>
        /// Without the OEMCustomBackgroundColor resource, the colors are left as they are.
        /// </summary>
        private void InitColors(ClimateModes Mode)
        {
            App.currentApplication.Resources.TryGetValue("OEMCustomBackgroundColor", out object color);
            
            if (color == null)
                return;

            switch (Mode)
            {
                case ClimateModes.en_Temperatur:
                    tempSWTFrameBackgroundcolor = ((Color)color);
                    tempSWTListLabelColor = Color.White;

                    rhSWTFrameBackgroundcolor = Color.White;
                    rHSWTListLabelColor = Color.Black;
                    break;
                case ClimateModes.en_Humidity:
                    rhSWTFrameBackgroundcolor = ((Color)color);
                    rHSWTListLabelColor = Color.White;

                    tempSWTFrameBackgroundcolor = Color.White;
                    tempSWTListLabelColor = Color.Black;

                    break;
            }
        }

        /// <summary>
        /// Fills both lists with seven rows cast from indices 0 to 6. The five working days get the
        /// weekday defaults and Saturday and Sunday get the weekend defaults; a weekday value
        /// outside these cases leaves the times unset.
        /// </summary>
        private void CreateDefaultSWTList()
        {
            // Cleared first, so a repeated call still yields exactly seven rows per list.
            TemperaturSWTList.Clear();
            HumiditySWTList.Clear();

            for (int i = 0; i < 7; i++)
            {
                var TempListItem = new ClimateListStructClass();
                var HumListItem = new ClimateListStructClass();

                TempListItem.enWeekday = (ClimateListStructClass.ClimateWeekdays)i;
                HumListItem.enWeekday = (ClimateListStructClass.ClimateWeekdays)i;

                // The switch tests the temperature row, which has the same weekday as the humidity
                // row built alongside it.
                switch (TempListItem.enWeekday)
                {
                    case ClimateListStructClass.ClimateWeekdays.en_Mo:
                    case ClimateListStructClass.ClimateWeekdays.en_Di:
                    case ClimateListStructClass.ClimateWeekdays.en_Mi:
                    case ClimateListStructClass.ClimateWeekdays.en_Do:
                    case ClimateListStructClass.ClimateWeekdays.en_Fr:
                    {
                        TempListItem.iOnTimeMorning = TempListItem.TemperaturWeekdayDefault_OnMorning;
                        TempListItem.iOffTimeMorning = TempListItem.TemperaturWeekdayDefault_OFFMorning;
                        TempListItem.iOnTimeEvening = TempListItem.TemperaturWeekdayDefault_OnEvening;
                        TempListItem.iOffTimeEvening = TempListItem.TemperaturWeekdayDefault_OffEvening;

                         HumListItem.iOnTimeMorning = HumListItem.HumidityWeekdayDefault_OnMorning;
                         HumListItem.iOffTimeMorning = HumListItem.HumidityWeekdayDefault_OffMorning;
                         HumListItem.iOnTimeEvening = HumListItem.HumidityWeekdayDefault_OnEvening;
                          HumListItem.iOffTimeEvening = HumListItem.HumidityWeekdayDefault_OffEvening;
                    }
                    break;
                    case ClimateListStructClass.ClimateWeekdays.en_Sa:
                    case ClimateListStructClass.ClimateWeekdays.en_So:
                    {
                        TempListItem.iOnTimeMorning = TempListItem.TemperaturWeekendDefault_OnMorning;
                        TempListItem.iOffTimeMorning = TempListItem.TemperaturWeekendDefault_OffMorning;
                        TempListItem.iOnTimeEvening = TempListItem.TemperaturWeekendDefault_OnEvening;
                        TempListItem.iOffTimeEvening = TempListItem.TemperaturWeekendDefault_OffEvening;

                         HumListItem.iOnTimeMorning = HumListItem.HumidityWeekendDefault_OnMorning;
                         HumListItem.iOffTimeMorning = HumListItem.HumidityWeekendDefault_OffMorning;
                         HumListItem.iOnTimeEvening = HumListItem.HumidityWeekendDefault_OnEvening;
                          HumListItem.iOffTimeEvening = HumListItem.HumidityWeekendDefault_OffEvening;
                    }
                    break;
                    default:
                        break;
                }

                TemperaturSWTList.Add(TempListItem);
                HumiditySWTList.Add(HumListItem);
            }
        }

        /// <summary>
        /// Replaces the list of the given mode with seven rows whose four times are all
        /// int.MaxValue, which ConvertListxAsync later stores as fn_NoMessage entries. SWT_List is
        /// not touched, so the caller rebuilds it with InitUISWTList.
        /// </summary>
        private void CreateEmptySWTList(ClimateModesClass.ClimateModes mode)
        {
            List<Models.ClimateHelper.ClimateListStructClass> TempList = new List<Models.ClimateHelper.ClimateListStructClass>();
            for (int i = 0; i < 7; i++)
            {
                var TempListItem = new ClimateListStructClass();

                TempListItem.enWeekday = (ClimateListStructClass.ClimateWeekdays)i;

                TempListItem.iOnTimeMorning = int.MaxValue;
                TempListItem.iOffTimeMorning = int.MaxValue;
                TempListItem.iOnTimeEvening = int.MaxValue;
                TempListItem.iOffTimeEvening = int.MaxValue;

                TempList.Add(TempListItem);
            }
            switch (mode)
            {
                case ClimateModes.en_Temperatur:
                    // The old list is cleared before the reference is replaced; SWT_List keeps its
                    // old rows until it is rebuilt.
                    TemperaturSWTList.Clear();
                    TemperaturSWTList = TempList;
                    break;
                case ClimateModes.en_Humidity:
                    HumiditySWTList.Clear();
                    HumiditySWTList = TempList;
                    break;
            }
        }

        /// <summary>
        /// Copies the rows of the mode into SWT_List and attaches OnItemClicked to each. The
        /// handler is removed first, so a row bound again after a mode switch is hooked only once.
        /// Ends by converting the lists and saving them to the project.
        /// </summary>
        private void InitUISWTList(ClimateModesClass.ClimateModes mode)
        {
            SWT_List.Clear();

            switch (mode)
            {
                case ClimateModesClass.ClimateModes.en_Temperatur:
                    {
                        foreach (var item in TemperaturSWTList)
                        {
                            item.OnItemClicked -= OnItemClicked;
                            item.OnItemClicked += OnItemClicked;
                            SWT_List.Add(item);
                        }
                    }
                    break;
                case ClimateModesClass.ClimateModes.en_Humidity:
                    {
                        foreach (var item in HumiditySWTList)
                        {
                            item.OnItemClicked -= OnItemClicked;
                            item.OnItemClicked += OnItemClicked;
                            SWT_List.Add(item);
                        }
                    }
                    break;
            }

            // Runs on every mode switch and after each load, so the project is saved even when
            // nothing was edited.
            ConvertSWTListToProjectSWTs();
        }

        /// <summary>
        /// True when the requested mode is already shown, so tapping the open tab does nothing.
        /// </summary>
        private bool CheckIfChoosenSWTListIsAlreadyActive(ClimateModes Mode)
        {
            if (CurrentClimateMode == Mode)
                return true;
            return false;
        }

        #region [ Change Climate Modes & SWT Events ]
        /// <summary>
        /// Maps the switch parameter to a mode, ignoring a null parameter. An unmatched value falls
        /// back to temperature, and switching to the current mode rebuilds nothing.
        /// </summary>
        private void OnSWTSwitcherClicked(object obj)
        {
            if (obj == null)
                return;

            var param = (ClimateSWTSwitcherCommands)obj;
            var mode = ClimateModes.en_Temperatur;

            switch (param)
            {
                case ClimateSWTSwitcherCommands.en_Temperatur:
                    mode = ClimateModes.en_Temperatur;
                    break;
                case ClimateSWTSwitcherCommands.en_Humidity:
                    mode = ClimateModes.en_Humidity;
                    break;
            }

            if (CheckIfChoosenSWTListIsAlreadyActive(mode))
                return;

            InitClimateModes(mode);
        }

        /// <summary>
        /// Handles a click on one time cell of a row. It asks for the weekdays, then for clock time
        /// or Off, then for the time itself. It writes the result into each checked day of
        /// SWT_List, copies SWT_List back into the mode's list and saves. Closing a dialog early
        /// leaves everything unchanged.
        /// </summary>
        private async void OnItemClicked(object sender, Models.CommandParameter.ClimateCommands selectedItem)
        {
            // All false except the clicked row's day, which GetUserWeekdays sets so that it
            // appears preselected.
            bool[] ActiveWeekdays = new bool[7];

            var ChosenWeekdays = await GetUserWeekdays(sender, ActiveWeekdays);

            if (ChosenWeekdays == null) //Seite des Wochentags wurde geschlossen
                return;
            if (ChosenWeekdays.Count == 0) //es wurde keine Woche ausgewählt
                return;

            // The tuple's IsChoiceValid is false when the function page was closed or returned
            // nothing.
            var UserFunction = await GetSWTUserFunction();

            if (UserFunction.IsChoiceValid == false) //es wurde keine Funktion ausgewählt
                return;

            // Only the clock-time choice returns something other than int.MaxValue and opens the
            // picker. The Off choice skips the picker, and int.MaxValue is stored in every
            // checked day, which later converts to fn_NoMessage.
            if (UserFunction.SWTTime != int.MaxValue)
            {
                // Replaces the 0 marker from GetSWTUserFunction with the picked minutes.
                int newTime = await GetUserTime(sender, selectedItem);
                UserFunction.SWTTime = newTime;
            }

            // Each item's ID is taken as a weekday index and matched against enWeekday in
            // ChangeSWTItem; unchecked days keep their times.
            foreach (var item in ChosenWeekdays)
            {
                if (item.Checked)
                {
                    ChangeSWTItem(item.ID, selectedItem, UserFunction.SWTTime);
                }
            }

            switch (CurrentClimateMode)
            {
                case ClimateModesClass.ClimateModes.en_Temperatur:
                    TemperaturSWTList.Clear();
                    // The rows are the same objects, so this copy keeps the mode's list in
                    // SWT_List order.
                    SWT_List.ToList().ForEach(item => TemperaturSWTList.Add(item));
                    break;
                case ClimateModesClass.ClimateModes.en_Humidity:
                    HumiditySWTList.Clear();
                    SWT_List.ToList().ForEach(item => HumiditySWTList.Add(item));
                    break;
            }

            ConvertSWTListToProjectSWTs();
        }

        /// <summary>
        /// Offers clock time and Off. Returns (int.MaxValue, false) when the page is closed or
        /// returns an empty string. Choosing clock time yields 0, which only tells OnItemClicked to
        /// ask for a time; any other valid choice keeps int.MaxValue, meaning Off.
        /// </summary>
        private static async Task<(int SWTTime, bool IsChoiceValid)> GetSWTUserFunction()
        {
            int SWTTime = int.MaxValue;
            bool IsChoiceValid = false;

            var UserFunction = await DisplayActionModel.CreateRCFunctionPageAsync(new List<Views.RCPopUpPages.FunctionPage.RCFunctionClass>() {
                                                                                                                    new Views.RCPopUpPages.FunctionPage.RCFunctionClass()
                                                                                                                    {
                                                                                                                        RCFunctionText = AppResources.RC_Localization.Localization.Uhrzeit,
                                                                                                                        RCFunctionImage = "ic_auto_black.png",
                                                                                                                        RCFunctionImage_Scale = 0.6f
                                                                                                                    },
                                                                                                                    new Views.RCPopUpPages.FunctionPage.RCFunctionClass()
                                                                                                                    {
                                                                                                                        RCFunctionText = AppResources.RC_Localization.Localization.Off,
                                                                                                                        RCFunctionImage = "ic_deactivated_black.png",
                                                                                                                        RCFunctionImage_Scale = 0.6f
                                                                                                                    }
                                                                                                               }, new Views.RCPopUpPages.FunctionPage.RCFunctionClass());
            if (UserFunction == null)
                return (SWTTime, IsChoiceValid);
            if (UserFunction == String.Empty)
                return (SWTTime, IsChoiceValid);

            IsChoiceValid = true;

            // The choice is recognized by comparing the returned text with the localized
            // clock-time text.
            if (UserFunction.Equals(AppResources.RC_Localization.Localization.Uhrzeit))
                SWTTime = 0;

            return (SWTTime, IsChoiceValid);
        }
        /// <summary>
        /// Preselects the clicked row's weekday in the given array and opens the weekday page.
        /// sender has to be a ClimateListStructClass, and the page's result, including null, is
        /// returned as is.
        /// </summary>
        private static async Task<List<CheckItem>> GetUserWeekdays(object sender, bool[] ActiveWeekdays)
        {
            var source = sender as ClimateListStructClass;
            ActiveWeekdays[(int)source.enWeekday] = true;
            var ChosenWeekdays = await DisplayActionModel.CreateWeekdayPageAsync(ActiveWeekdays);
            return ChosenWeekdays;
        }

        /// <summary>
        /// Opens the bound time picker at the cell's current time and waits until the user has left
        /// it. A cell above 24*60 minutes, such as an Off cell holding int.MaxValue, starts from a
        /// default instead. Example: 390 minutes shows 06:30, and picking 07:15 returns 435.
        /// </summary>
        private async Task<int> GetUserTime(object sender, ClimateCommands selectedItem)
        {
            int UserTime = int.MaxValue;

            var source = sender as ClimateListStructClass;

            int min = 0;
            switch (selectedItem)
            {
                case ClimateCommands.en_OnMorning:
                    // The fallback uses the temperature weekday defaults in both modes.
                    min = source.iOnTimeMorning <= (24 * 60) ? source.iOnTimeMorning : source.TemperaturWeekdayDefault_OnMorning;
                    break;
                case ClimateCommands.en_OffMorning:
                    min = source.iOffTimeMorning <= (24 * 60) ? source.iOffTimeMorning : source.TemperaturWeekdayDefault_OFFMorning;
                    break;
                case ClimateCommands.en_OnEvening:
                    min = source.iOnTimeEvening <= (24 * 60) ? source.iOnTimeEvening : source.TemperaturWeekdayDefault_OnEvening;
                    break;
                case ClimateCommands.en_OffEvening:
                    min = source.iOffTimeEvening <= (24 * 60) ? source.iOffTimeEvening : source.TemperaturWeekdayDefault_OffEvening;
                    break;
            }

            // Minutes become the picker time; for example, 1320 minutes shows 22:00.
            SWTTimePicker.Time = new TimeSpan(0, min, 0);

            // The flags are captured by the handlers below. Unfocused counts only after Focused
            // has fired, so an earlier unfocus is not taken as a choice.
            bool IsPickerFocused = false;
            bool UserChangedTime = false;
            SWTTimePicker.Focused += (s, e) =>
            {
                IsPickerFocused = true;
            };
            SWTTimePicker.Unfocused += (s, e) =>
            {

                if ((IsPickerFocused)&&(s != null))
                {
                    UserChangedTime = true;
                    var picker = s as TimePicker;
                    // Rounded whole minutes of the picked time, 0 to 1439.
                    UserTime = Convert.ToInt32(picker.Time.TotalMinutes);
                }
            };

            SWTTimePicker.Focus();
            // Spins on a worker thread until Unfocused sets UserChangedTime, so this method only
            // finishes after the picker has been focused and then left.
            await Task.Factory.StartNew(() =>
            {
                do { } while (UserChangedTime == false);
            });

            return UserTime;
        }

        /// <summary>
        /// Finds the row whose enWeekday matches the index and sets the one time named by
        /// selectedItem; a weekday with no row is ignored.
        /// </summary>
        private void ChangeSWTItem(int Weekday, ClimateCommands selectedItem, int newSWTTime)
        {
            var WeekdayItem = SWT_List.FirstOrDefault(item => (item.enWeekday == (ClimateListStructClass.ClimateWeekdays)Weekday));
            if (WeekdayItem == null)
                return;
            switch (selectedItem)
            {
                case ClimateCommands.en_OnMorning:
                    {
                        WeekdayItem.iOnTimeMorning = newSWTTime;
                    }
                    break;
                case ClimateCommands.en_OffMorning:
                    {
                        WeekdayItem.iOffTimeMorning = newSWTTime;
                    }
                    break;
                case ClimateCommands.en_OnEvening:
                    {
                        WeekdayItem.iOnTimeEvening = newSWTTime;
                    }
                    break;
                case ClimateCommands.en_OffEvening:
                    {
                        WeekdayItem.iOffTimeEvening = newSWTTime;
                    }
                    break;
            }
        }

        #endregion
        #region [ SWT / UserProject Convert ]
        /// <summary>
        /// Rebuilds project.UserSWTList from both lists, temperature entries first, then humidity,
        /// four entries per day, and saves the project. Does nothing without a project. The order
        /// matters because ConvertProjectSWTsToSWTList reads the list back in groups of four.
        /// </summary>
        private async void ConvertSWTListToProjectSWTs()
        {
            if (project == null)
                return;

            // Cleared first, so each call replaces the full list instead of appending to it.
            project.UserSWTList.Clear();

            var TempConverterTask = ConvertListxAsync(TemperaturSWTList, ClimateModes.en_Temperatur);
            var HumConverterTask = ConvertListxAsync(HumiditySWTList, ClimateModes.en_Humidity);

            // Both conversions run synchronously and return finished tasks; WhenAll only collects
            // them.
            await Task.WhenAll(TempConverterTask, HumConverterTask);

            foreach (var item in TempConverterTask.Result)
                project.UserSWTList.Add(item, false);
            foreach (var item in HumConverterTask.Result)
                project.UserSWTList.Add(item, false);

            // The save runs after every conversion, including the ones triggered by a mode switch
            // or a load.
            await SaveNLoad.SaveData(project);

        }

        /// <summary>
        /// Turns each weekday row into four entries: morning on, morning off (fn_Off), evening on,
        /// and evening off (fn_Off). A time of int.MaxValue makes any of them fn_NoMessage.
        /// Example: seven rows give 28 entries.
        /// </summary>
        private Task<List<SchaltzeitStructClass>> ConvertListxAsync(List<ClimateListStructClass> ListToConvert, ClimateModesClass.ClimateModes Mode)
        {
            var NewList = new List<SchaltzeitStructClass>();

            // One channel array per list, shared by every entry made from it; the mode index has
            // to be below project.ClockSettings.Channels.
            bool[] UsedChannels = new bool[project.ClockSettings.Channels];

            foreach (var item in ListToConvert)
            {
                // It marks channel 0 for an EA46pro4 and otherwise the channel whose index is the
                // mode. The type comes from the remote device's struct when there is one, else
                // from the project.
                if (Remote.RemoteDevice != null)
                {
                    if(ClockTypeCheckerClass.CheckIfEAx6Type(Remote.RemoteDevice.CurrentBLEDeviceStruct, en_Hybrid_Device.EA46pro4))
                        UsedChannels[0] = true;
                    else
                        UsedChannels[(int)Mode] = true;
                }
                else
                {
                    if(ClockTypeCheckerClass.CheckIfEAx6Type(Remote.Project, en_Hybrid_Device.EA46pro4))
                        UsedChannels[0] = true;
                    else
                        UsedChannels[(int)Mode] = true;
                }
                    

                // One weekday array per row, shared by its four entries, with only that row's day
                // set.
                bool[] UsedWeekdays = new bool[7];
                UsedWeekdays[(int)item.enWeekday] = true;

                for (int i = 0; i < 4; i++)
                {
                    // Each entry starts from the project default and then gets its channel,
                    // weekday and time; the two off entries also get fn_Off.
                    var newItem = SWTModel.CreateDefaultSWT(project);
                    newItem.Kanal = UsedChannels;
                    newItem.Wochentage = UsedWeekdays;

                    if(i == 0)
                    {
                        newItem.Schaltzeit = item.iOnTimeMorning;
                    }
                    else if(i == 1)
                    {
                        newItem.Schaltzeit = item.iOffTimeMorning;
                        newItem.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.fn_Off;
                    }
                    else if(i == 2)
                    {
                        newItem.Schaltzeit = item.iOnTimeEvening;
                    }
                    else if(i == 3)
                    {
                        newItem.Schaltzeit = item.iOffTimeEvening;
                        newItem.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.fn_Off;
                    }

                    // An unused time overrides the function set above, so an Off slot is stored as
                    // fn_NoMessage.
                    if (newItem.Schaltzeit == int.MaxValue)
                        newItem.Schaltfunktion = SchaltfunktionClass.en_UsedSchaltfunktion.fn_NoMessage;

                    NewList.Add(newItem);
                }
            }

            return Task.FromResult(NewList);
        }

        /// <summary>
        /// Reads the project's UserSWTList back into the two lists. With fewer than two channels it
        /// returns before rebuilding, so the lists keep their defaults and nothing is saved. A list
        /// with channel-1 entries clears the humidity list and one with channel-0 entries clears
        /// the temperature list; a channel without entries keeps its defaults.
        /// </summary>
        private void ConvertProjectSWTsToSWTList()
        {
            if (project == null)
                return;
            if (project.ClockSettings.Channels < 2)
                return;

            // Every entry's Kanal array needs at least two elements here.
            if(project.UserSWTList.Where(Channel => Channel.Kanal[1] == true).Count() > 0)
                HumiditySWTList.Clear();
            if(project.UserSWTList.Where(Channel => Channel.Kanal[0] == true).Count() > 0)
                TemperaturSWTList.Clear();

            // Entries are read in groups of four, as ConvertListxAsync writes them. Example: 56
            // entries (7 days, 4 times, 2 channels) make 14 rows.
            for (int i = 0; i < project.UserSWTList.Count(); i += 4)
            {
                // The first entry of each group supplies the weekday and the channel for the whole
                // row.
                var ContainerItem = project.UserSWTList.ElementAt(i);

                var converted = new ClimateListStructClass();

                //Weekday
                converted.enWeekday = (ClimateListStructClass.ClimateWeekdays)GetIndexOfUsedBoolItem(ContainerItem.Wochentage);

                // Offsets 0 to 3 within the group are morning on, morning off, evening on and
                // evening off.
                for (int SWT = 0; SWT < 4; SWT++)
                {
                    if (SWT == 0)
                        converted.iOnTimeMorning = project.UserSWTList.ElementAt(i + SWT).Schaltzeit;
                    else if (SWT == 1)
                        converted.iOffTimeMorning = project.UserSWTList.ElementAt(i + SWT).Schaltzeit;
                    else if (SWT == 2)
                        converted.iOnTimeEvening = project.UserSWTList.ElementAt(i + SWT).Schaltzeit;
                    else if (SWT == 3)
                        converted.iOffTimeEvening = project.UserSWTList.ElementAt(i + SWT).Schaltzeit;
                }

                // The first set channel is cast to a mode, the reverse of UsedChannels[(int)Mode];
                // EA46pro4 entries, all on channel 0, land in the mode cast from 0.
                switch ((ClimateModesClass.ClimateModes)GetIndexOfUsedBoolItem(ContainerItem.Kanal))
                {
                    case ClimateModesClass.ClimateModes.en_Temperatur:
                        {
                            TemperaturSWTList.Add(converted);
                        }
                        break;
                    case ClimateModesClass.ClimateModes.en_Humidity:
                        {
                            HumiditySWTList.Add(converted);
                        }
                        break;
                }
            }

            // Rebinding the current mode also converts and saves the project again.
            InitUISWTList(CurrentClimateMode);
        }

        /// <summary>
        /// Returns the index of the first true element, or 0 when none is set, so an empty array
        /// reads as index 0.
        /// </summary>
        private int GetIndexOfUsedBoolItem(bool[] SWTArray)
        {
            int index = 0;
            for (int i = 0; i < SWTArray.Count(); i++)
            {
                if (SWTArray[i] == true)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        #endregion
        /// <summary>
        /// Opens the settings page without the list-change hook that SettingsButtonPressed adds.
        /// </summary>
        private async void OpenSettingsPage(object obj)
        {
            Page page = new SettingsPage(project, null, false);
            await Application.Current.MainPage.Navigation.PushAsync(page);
            await Task.Delay(100);
        }

        #region [ BLE Callbacks ]
        /// <summary>
        /// Three paths. A connected remote project writes the current list straight to the device.
        /// A connection made from a stored project opens the transfer selection. Without a
        /// connection it scans for the project's clock; on a hit it connects in the background, and
        /// UART_IsReadyEvent then sets RemoteDevice, so the next Send takes the second path.
        /// </summary>
        private void SendButtonPressed(object obj)
        {
            if ((Remote != null)&&(Remote.RemoteDevice != null)&&(Remote.RemoteDevice.CurrentBLEDevice != null))
            {
                if(Remote.RemoteDevice.IsRemoteProject == true)
                {
                    // Not awaited; the write shows its own popup with a back button and leaves the
                    // page on success.
                    TransferSwitchingTimesToDevice(true);
                    return;
                }

                ShowTransferUI();
                return;
            }

            // Started without awaiting, so the button handler returns at once while the scan page
            // is shown.
            Task.Factory.StartNew(async () =>
            {
                // The scan filter is built from the app's OEM and the project's clock type, ID and
                // hybrid type.
                BLEDeviceStruct DeviceToConnectTo = new BLEDeviceStruct()
                {
                    OEM_ID = (int)OEMModel.OEMApp,
                    DeviceType = (int)project.ClockSettings.transferTechnology.OEM_ClockType,
                    Device_ID = project.ClockSettings.transferTechnology.OEM_ClockID,
                    Hybrid_DeviceType_ID = (int)project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType,
                    Hybrid_ClockType = -1
                };

                var ScannedDevice = await ScanForBLEDevicesWithFilter(DeviceToConnectTo);

                // A closed scan page yields an empty struct, so no device is connected.
                if (ScannedDevice.BLEDevice == null)
                    return;

                BLE = new BLEDevice(ScannedDevice);
                Attach_BLEEvents();
                // The connect is not awaited; progress continues through the events attached just
                // before.
                BLE?.ConnectToDeviceAndSubscribeAsyncWithPopUp(null);
            });
        }

        //Meldungen im UI anzeigen
        private async void ShowTransferUI()
        {
            // One entry per write in the settings branch. The date/time write and the
            // switching-time transfer add nothing here; the latter reports through its own popup.
            List<bool> TransferResults = new List<bool>();

            // Nothing is sent unless at least one item is checked and OK was pressed.
            TransferSeletionHelperClass response = await DisplayActionModel.createTransferSelectionPage(project, ClosePopUpPageToken.Token);

            if (response.TransferItems.All(x => x.Checked == false))
                return;

            if(!response.OkClicked)
                return;

            using (var BLEPopUp = new BLETransceivePopUpPageV2())
            {
                try
                {
                    // Closing the popup closes its page.
                    BLEPopUp.CloseEvent += async (s, e) =>
                    {
                        await BLEPopUp.ClosePage(true);
                    };

                    bool TransferCanceled = false;

                    // Cancel marks the result as failed and closes the popup; the flag is checked
                    // before each further item.
                    BLEPopUp.CancelEvent += (s, e) =>
                    {
                        TransferCanceled = true;
                        BLEPopUp.BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed;
                        BLEPopUp.ClosePageAfter(60, true).Wait();
                    };

                    // Items are handled in the order the selection page returns them.
                    foreach (var item in response.TransferItems)
                    {
                        // A cancel on the popup stops the writes that are still to come.
                        if (TransferCanceled == true)
                            return;

                        if (item.Checked == true)
                        {
                            switch ((Models.Converter.TransceiveDefines.TransferEnum)item.ID)
                            {
                                case Models.Converter.TransceiveDefines.TransferEnum.DatumZeit:
                                    // Writes the date and time, then reads them back so DeviceTime
                                    // shows the device clock.
                                    await Remote.RemoteDevice.CurrentBLEDevice.WriteTimeDateAsync();
                                    await ReadDeviceTime();
                                    break;
                                case Models.Converter.TransceiveDefines.TransferEnum.Einstellungen:
                                    // The project's summer-time option is sent as a single byte.
                                    var tsResult = await Remote.RemoteDevice.CurrentBLEDevice?.WriteSommerWinterAsync((byte)project.ClockOptions.SummerTime);

                                    if (tsResult.IsSuccessful)
                                        TransferResults.Add(true);
                                    else
                                        TransferResults.Add(false);

                                    // For clocks with external inputs, each channel from 1 to
                                    // ExtInputChannelCount is written separately. The active-state
                                    // list holds the 0-based channel index and its active flag.
                                    // The configuration list holds the index followed by the
                                    // channel's configuration bytes. Example: channel 2 sends [1,
                                    // active] and [1, config bytes].
                                    if(project.ClockSettings.clockOptions.IsExternalInputAvailable)
                                    {
                                        var ExtInputConfiguration = new List<byte>();
                                        var ExtInputChannelsFE100 = new List<byte>();
                                        for (int i = 1; i <= project.ClockSettings.clockOptions.ExtInputChannelCount; i++)
                                        {
                                            ExtInputChannelsFE100.Add((byte)(i - 1));

                                            ExtInputConfiguration.Add((byte)(i - 1));
                                            switch (i)
                                            {
                                                case 1:
                                                    ExtInputChannelsFE100.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch1.IsExtInputActive));
                                                    HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch1).ForEach(x => ExtInputConfiguration.Add(x));
                                                    break;
                                                case 2:
                                                    ExtInputChannelsFE100.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch2.IsExtInputActive));
                                                    HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch2).ForEach(x => ExtInputConfiguration.Add(x));
                                                    break;
                                                case 3:
                                                    ExtInputChannelsFE100.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch3.IsExtInputActive));
                                                    HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch3).ForEach(x => ExtInputConfiguration.Add(x));
                                                    break;
                                                case 4:
                                                    ExtInputChannelsFE100.Add(Convert.ToByte(project.ClockSettings.clockOptions.ExtInput_Ch4.IsExtInputActive));
                                                    HelperClass<List<byte>>.GetExtInputDataForUARTWrite(project.ClockSettings.clockOptions.ExtInput_Ch4).ForEach(x => ExtInputConfiguration.Add(x));
                                                    break; 
                                            }

                                            // Only these clock types take the separate
                                            // active-state write.
                                            if (ClockTypeCheckerClass.CheckIfSC88x0pro4SC44xxpro(project) || ClockTypeCheckerClass.CheckIfSC98x0pro4(project))
                                            {
                                                tsResult = await Remote.RemoteDevice.CurrentBLEDevice?.WriteExtInputActiveStateAsync(ExtInputChannelsFE100);

                                                if (tsResult.IsSuccessful)
                                                    TransferResults.Add(true);
                                                else
                                                    TransferResults.Add(false);
                                            }

                                            // Both lists are cleared at the end of each pass, so
                                            // the next channel starts with only its own index.
                                            ExtInputChannelsFE100.Clear();

                                            tsResult = await Remote.RemoteDevice.CurrentBLEDevice?.WriteExtInputConfigurationAsync(ExtInputConfiguration);
                                        
                                            if (tsResult.IsSuccessful)
                                                TransferResults.Add(true);
                                            else
                                                TransferResults.Add(false);

                                            ExtInputConfiguration.Clear();
                                        }
                                    }
                                    // EA46pro4 projects get the 'T'/'C' and 'T'/'E' set points and
                                    // the 't'/'o' offset from the project's sensor values; each
                                    // write adds its own result.
                                    if (ClockTypeCheckerClass.CheckIfEA46_TType(project, en_Hybrid_DeviceType.EA46pro4))
                                    {
                                        tsResult = await Remote.RemoteDevice.CurrentBLEDevice.WriteClimateSetPointAsync((byte)'T', (byte)'C', project.ClimateProjectSensorValues.TemperatureComfort_Value);
                                        if (tsResult.IsSuccessful)
                                            TransferResults.Add(true);
                                        else
                                            TransferResults.Add(false);

                                        tsResult = await Remote.RemoteDevice.CurrentBLEDevice.WriteClimateSetPointAsync((byte)'T', (byte)'E', project.ClimateProjectSensorValues.TemperatureEco_Value);
                                        if (tsResult.IsSuccessful)
                                            TransferResults.Add(true);
                                        else
                                            TransferResults.Add(false);

                                        tsResult = await Remote.RemoteDevice.CurrentBLEDevice.WriteClimateOffsetAsync((byte)'t', (byte)'o', project.ClimateProjectSensorValues.TemperatureOffset_Value);
                                        if (tsResult.IsSuccessful)
                                            TransferResults.Add(true);
                                        else
                                            TransferResults.Add(false);  
                                        
                                    }
                                    // EA46pro5 projects get the 'H'/'S' set point and the 'h'/'o'
                                    // offset.
                                    if (ClockTypeCheckerClass.CheckIfEA46_TType(project, en_Hybrid_DeviceType.EA46pro5))
                                    {
                                        tsResult = await Remote.RemoteDevice.CurrentBLEDevice.WriteClimateSetPointAsync((byte)'H', (byte)'S', project.ClimateProjectSensorValues.Humidity_Value);
                                        if (tsResult.IsSuccessful)
                                            TransferResults.Add(true);
                                        else
                                            TransferResults.Add(false);

                                        tsResult = await Remote.RemoteDevice.CurrentBLEDevice.WriteClimateOffsetAsync((byte)'h', (byte)'o', project.ClimateProjectSensorValues.HumidityOffset_Value);
                                        if (tsResult.IsSuccessful)
                                            TransferResults.Add(true);
                                        else
                                            TransferResults.Add(false);
                                    }
                                    break;
                                case Models.Converter.TransceiveDefines.TransferEnum.Schaltzeit:
                                    {
                                        // Runs with showUI false, so its popup has no back button
                                        // and it does not leave the page; the loop goes on with
                                        // the next item.
                                        await TransferSwitchingTimesToDevice(false);
                                    }
                                    break;
                            }
                        }
                    }

                    // A single failed write marks the whole transfer as failed and keeps the page.
                    // Success closes the popup after the shorter wait and leaves the page.
                    if (TransferResults.Any(item => item == false))
                    {
                        BLEPopUp.BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed ?? "";
                        await BLEPopUp.ClosePageAfter(10, true);
                    }
                    else
                    {
                        BLEPopUp.BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull ?? "";
                        await BLEPopUp.ClosePageAfter(3, true);
                        await Application.Current.MainPage.Navigation.PopAsync();
                    }
                }
                catch(Exception)
                {
                }
            }
        }
        /// <summary>
        /// Opens the scan page filtered to the given device. A closed page gives a new empty struct
        /// instead of null, so callers test its BLEDevice.
        /// </summary>
        private async Task<BLEDeviceStruct> ScanForBLEDevicesWithFilter(BLEDeviceStruct DeviceFilter)
        {
            var ScannedDevice = await DisplayActionModel.CreateBLEScanPage(ClosePopUpPageToken.Token, DeviceFilter);

            if (ScannedDevice == null)
                return new BLEDeviceStruct();

            return ScannedDevice;
        }
        #endregion
        //Remote Project Read
        public async void OnAppearing()
        {
            // Only a connected remote project reads here; stored projects read after connecting,
            // in UART_IsReadyEvent.
            if (Remote == null)
                return;
            if (Remote.RemoteDevice == null)
                return;

            if (Remote.RemoteDevice.IsRemoteProject)
                await ReadRemoteProject();
        }
        /// <summary>
        /// Only stops the device timer; the connection is not touched here.
        /// </summary>
        public void OnDestroy()
        {
            RestartDeviceTimer = false;
        }
        /// <summary>
        /// Reads the current mode's switching times ('T' or 'H'), the SWT enable state and the
        /// device time, then shows success or failure. An empty list from the device becomes seven
        /// all-unused rows. SWT_List is rebuilt in either case, which also saves the lists into the
        /// project when one is set.
        /// </summary>
        private async Task ReadRemoteProject()
        {
            using (var BLEPopUp = new BLETransceivePopUpPageV2())
            {
                bool TransferFailed = false;
                var tempList = new List<ClimateListStructClass>();

                switch (CurrentClimateMode)
                {
                    case ClimateModesClass.ClimateModes.en_Temperatur:
                        {
                            var result = await Remote.RemoteDevice.CurrentBLEDevice.ReadClimateSWTsAsync((byte)'T');

                            // A canceled or failed read keeps the previous list and marks the
                            // transfer as failed.
                            if (result.Item2.IsCanceled || !result.Item2.IsSuccessful)
                                TransferFailed = true;
                            else
                            {
                                tempList = result.Item1;
                                if (tempList.Count() > 0)
                                    TemperaturSWTList = tempList;
                                else
                                {
                                    CreateEmptySWTList(ClimateModesClass.ClimateModes.en_Temperatur);
                                }
                            }
                        }
                        // Rebuilt whether the read worked or not, so the view binds whatever list
                        // the mode now holds.
                        InitUISWTList(ClimateModesClass.ClimateModes.en_Temperatur);
                        IsSWTListVisible = true;
                        break;
                    case ClimateModesClass.ClimateModes.en_Humidity:
                        {
                            var result = await Remote.RemoteDevice.CurrentBLEDevice.ReadClimateSWTsAsync((byte)'H');

                            if (result.Item2.IsCanceled || !result.Item2.IsSuccessful)
                                TransferFailed = true;
                            else
                            {
                                tempList = result.Item1;
                                if (tempList.Count() > 0)
                                    HumiditySWTList = tempList;
                                else
                                {
                                    CreateEmptySWTList(ClimateModesClass.ClimateModes.en_Humidity);
                                }
                            }
                        }
                        InitUISWTList(ClimateModesClass.ClimateModes.en_Humidity);
                        IsSWTListVisible = true;
                        break;
                }

                // Same target byte as the list read above.
                byte Target = (CurrentClimateMode == ClimateModes.en_Temperatur) ? (byte)'T' : (byte)'H';

                var ReadSwtState = await Remote.RemoteDevice.CurrentBLEDevice.ClimateControl_GetSWTEnableAsync(Target);

                // A failed read shows SWT as inactive; on success the result object is cast to
                // bool.
                OPModeBinding.IsSWTActive = ReadSwtState.IsSuccessful ? (bool)ReadSwtState.ResultObject : false;

                // ReadDeviceTime returns true on failure. A first failure writes the date and time
                // and reads again, and the second read's result then becomes TransferFailed.
                if (await ReadDeviceTime())
                {
                    await Remote.RemoteDevice.CurrentBLEDevice.WriteTimeDateAsync();
                    TransferFailed = await ReadDeviceTime();
                }

                // The one-second display timer starts only after a complete read.
                if (!TransferFailed)
                    StartDeviceTimer();

                if (TransferFailed == true)
                {
                    BLEPopUp.BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed ?? "";
                    // The list stays hidden when any step failed.
                    IsSWTListVisible = false;
                    await BLEPopUp.ClosePageAfter(10, true);
                }
                else
                {
                    BLEPopUp.BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull ?? "";
                    await BLEPopUp.ClosePageAfter(3, true);
                }
            }
        }
        //New Remote Time - Device time Read
        private async Task<bool> ReadDeviceTime()
        {
            bool TransferFailed = false;

            var ReadDateTimeResult = (await Remote.RemoteDevice.CurrentBLEDevice.ReadDateTimeAsync());
            if (ReadDateTimeResult.IsCanceled == true)
                TransferFailed = true;
            if (ReadDateTimeResult.IsSuccessful == false)
                TransferFailed = true;
            if (ReadDateTimeResult.ResultObject == null)
                TransferFailed = true;

            // The comparison needs a read result, so it is skipped after a failed read.
            if (TransferFailed)
                return TransferFailed;

            var ReadTimeResult = await Remote.RemoteDevice.CurrentBLEDevice?.CheckConnectedDeviceTimewithSmartphoneTime(ReadDateTimeResult, 15);

            if (ReadTimeResult.IsCanceled == true)
                return TransferFailed = true;
            if (ReadTimeResult.IsSuccessful == false)
                return TransferFailed = true;
            // The comparison's result object is taken as the device time.
            DeviceDateTime = (DateTime)ReadTimeResult.ResultObject;
            DeviceTime = DeviceDateTime.ToString();

            return TransferFailed;
        }
        //Start Remote Time Timer
        private bool IsDeviceTimerStarted { get; set; } = false;
        private DateTime DeviceDateTime { get; set; } 
        /// <summary>
        /// Starts once per view model. Each second it parses DeviceTime, adds one second and writes
        /// it back, and it keeps running while RestartDeviceTimer is true. Example: 10:00:59
        /// becomes 10:01:00 on the next tick. The text has to survive ToString and Parse in the
        /// current culture.
        /// </summary>
        void StartDeviceTimer()
        {
            if (IsDeviceTimerStarted)
                return;

            IsDeviceTimerStarted = true;

            /*****STARTTIMER********/
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                DateTime DateTime = DateTime.Parse(DeviceTime);
                DateTime = DateTime.AddSeconds(1);

                DeviceTime = DateTime.ToString();

                return RestartDeviceTimer;
            });/**ENDTIMER*/
        }
       


        #region [ BLE Device & Event-Changed Functions ]
        /// <summary>
        /// Relay inside this class: UARTReadyChanged forwards the device's UART-ready signal here,
        /// and UART_IsReadyEvent handles it.
        /// </summary>
        private event EventHandler UART_Ready_Event;
        /// <summary>
        /// Hooks the connection, service and characteristic events of BLE and the page's disconnect
        /// events. Most handlers are removed before being added, so repeated calls keep a single
        /// subscription. BLE must be set before calling.
        /// </summary>
        public void Attach_BLEEvents()
        {
            BLE.ConnectionStateChanged -= new EventHandler(ConnectionStateChangedEvent);
            BLE.ConnectionStateChanged += new EventHandler(ConnectionStateChangedEvent);

            BLE.GattServiceChanged -= new EventHandler(GattServiceChangedEvent);
            BLE.GattServiceChanged += new EventHandler(GattServiceChangedEvent);

            BLE.GattCharacteristicChanged -= new EventHandler(GattCharacteristicChangedEvent);
            BLE.GattCharacteristicChanged += new EventHandler(GattCharacteristicChangedEvent);

            // Both the normal close and the close for sleep go to DisconnectEvent.
            MDPage.CloseBLEConnectionChanged -= new EventHandler(DisconnectEvent);
            MDPage.CloseBLEConnectionForSleepChanged -= DisconnectEvent;

            MDPage.CloseBLEConnectionChanged += DisconnectEvent;
            MDPage.CloseBLEConnectionForSleepChanged += DisconnectEvent;

            UART_Ready_Event += UART_IsReadyEvent;

            BLE.UARTReadyChangedEvent += new EventHandler(UARTReadyChanged);
        }
        /// <summary>
        /// Unhooks from the current BLE before it is dropped; with BLE null nothing is removed.
        /// </summary>
        public void Detach_BLEEvents()
        {
            if (BLE != null)
            {
                BLE.ConnectionStateChanged -= new EventHandler(ConnectionStateChangedEvent);
                BLE.GattCharacteristicChanged -= new EventHandler(GattCharacteristicChangedEvent);

                MDPage.CloseBLEConnectionChanged -= DisconnectEvent;
                MDPage.CloseBLEConnectionForSleepChanged -= DisconnectEvent;

                UART_Ready_Event -= UART_IsReadyEvent;

                BLE.UARTReadyChangedEvent -= UARTReadyChanged;
            }
        }

        /// <summary>
        /// Raised by the master-detail page when the connection is to be closed or the app goes to
        /// sleep; a remote project keeps its connection.
        /// </summary>
        private async void DisconnectEvent(object sender, EventArgs e)
        {
            if(!project.IsRemoteProject)
                await DisconnectBLEDevice();
        }

        private void UARTReadyChanged(object sender, EventArgs e)
        {
            UART_Ready_Event?.Invoke(null, EventArgs.Empty);
        }
        /// <summary>
        /// Runs on the main thread once the UART is usable. It configures an unconfigured device
        /// with the project's clock ID and types, runs the pin-code step when needed, registers the
        /// connection as RemoteDevice and, on the first start, reads the device.
        /// </summary>
        private void UART_IsReadyEvent(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (BLE.BLEDeviceStruct.IsUnconfigurated)
                {
                    var ret = await BLE?.CreateAndSetDeviceType(project.ClockSettings.transferTechnology.OEM_ClockID, (int)project.ClockSettings.transferTechnology.OEM_Hybrid_DeviceType, Convert.ToByte(project.ClockSettings.transferTechnology.OEM_Hybrid_ClockType));
                    if (ret.IsSuccessful)
                    {
                        // After a successful configuration, '*' is removed from the stored device
                        // name before it is shown.
                        project.BLEDeviceName = project.BLEDeviceName.Replace("*", string.Empty);
                        UhrenName = AppResources.Localization.Connected + ": " + project.BLEDeviceName;
                    }
                }

                // The pin-code step runs only when the device struct still needs configuration.
                if (BTKonfiguration.CheckIfKonfigurationIsNecessary(BLE.BLEDeviceStruct))
                {                  
                    await InitDevicesWithPinCode(BLE.BLEDeviceStruct, false);
                }

                // After the pin step (if any), the connection becomes RemoteDevice with IsRemoteProject
                // false. Send then opens the transfer selection instead of writing times
                // directly, and ReadRemoteProject below has a device to use.
                Remote.RemoteDevice = new RemoteDeviceProjectClass()
                {
                    CurrentBLEDevice = BLE,
                    CurrentBLEDeviceStruct = BLE.BLEDeviceStruct,
                    IsRemoteProject = false
                };

                if (Remote.ReadDevieAtStart)
                {
                    // Cleared before the read, so a later UART-ready signal does not read again.
                    Remote.ReadDevieAtStart = false;
                    await ReadRemoteProject();
                }
            });/**ENDMAINTHREAD*/
        }

        /// <summary>
        /// For an unknown device, it reads the pin unlock state, lets the user enter pin, number
        /// and name, and stores the new settings on the struct. It then unlocks with the stored
        /// pin. Each failure can show an alert and goes home.
        /// </summary>
        private async Task InitDevicesWithPinCode(BLEDeviceStruct DeviceToConnectTo, bool ReadDeviceAtStart)
        {
            if (!DeviceToConnectTo.IsDeviceKnown)
            {
                var UARTHandle = await BLE.ReadUnlockViaPinCodeAsync();
                if (!UARTHandle.IsSuccessful)
                    return; /***EXIT***/

                // Tells the configuration whether the pin counts as valid without a table entry.
                bool IsPinCodeValidWithoutTableEntry = (bool)UARTHandle.ResultObject;

                // Prefix and number shown on the device-number page.
                var DeviceNumbers = HelperClass<string>.GetClockNameAndClockNumber(DeviceToConnectTo);

                var ConfigData = new List<BTKonfiguration.BTKonfigurations>()
                {
                    new BTKonfiguration.BTKonfigurations()
                    {
                        ConfigPage = BTKonfiguration.en_BTKonfigurations.en_PINCODE,
                        EntryHeadline = AppResources.Localization.PinCode ?? ""
                    },
                    new BTKonfiguration.BTKonfigurations()
                    {
                        ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENUMBER,
                        EntryPreFix = DeviceNumbers.Item1,
                        EntryValue = DeviceNumbers.Item2
                    },
                    new BTKonfiguration.BTKonfigurations()
                    {
                        ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENAME,
                        EntryHeadline = AppResources.Localization.Gerätename ?? ""
                    }
                };

                // Creates channel settings for the project's channel count and stores the result
                // in the database.
                var result = await BTKonfiguration.CreateNewConfiguration(ConfigData, DeviceToConnectTo, BLE, IsPinCodeValidWithoutTableEntry, project.ClockSettings.Channels, CreateNewChannelSettings: true, SaveInDataBase: true);

                if (!result.Item1)
                {
                    // The pin error is shown only when the configuration came back without a pin
                    // code; every failure goes home.
                    if (result.Item2.PinCode == null)
                    {
                        await DisplayActionModel.CreateAlertPopUpPageAsync(AppResources.Notifications.Localization.PinCode_User_Error_Headline,
                                    AppResources.Notifications.Localization.PinCode_User_Error_Descr);
                    }

                    HomeButtonPressed(null);

                    return; /**EXIT**/
                }

                // Marks the device as known so this configuration is not repeated for the same
                // struct.
                DeviceToConnectTo.BT_DeviceSettings = result.Item2;
                DeviceToConnectTo.IsDeviceKnown = result.Item1;
            }

            var Pin = DeviceToConnectTo.BT_DeviceSettings.PinCode;
            // An unlock that does not succeed shows the pin error and goes home.
            if (!await BLE.UnlockDeviceWithPinCode(Pin, 3))
            {
                await DisplayActionModel.CreateAlertPopUpPageAsync(AppResources.Notifications.Localization.PinCode_User_Error_Headline,
                            AppResources.Notifications.Localization.PinCode_User_Error_Descr);
                HomeButtonPressed(null);
                return;
            }
        }

        /// <summary>
        /// Last status seen, so a repeated Disconnected event is handled only once.
        /// </summary>
        private ConnectionStatus BLEConnectionStatus { get; set; }

        //BLE Adapter - Connect & Disconnect Events
        private async void ConnectionStateChangedEvent(object sender, EventArgs e)
        {
            // The sender carries the new ConnectionStatus, not a device.
            if (sender == null)
                return;

            // On connect, it stops the connection timeout and requests an MTU of 247 where
            // supported. Services are discovered 500 ms after the MTU changes, or after 500 ms
            // without an MTU change. It then polls UART readiness every 100 ms and shows the
            // device name.
            if ((ConnectionStatus)sender == ConnectionStatus.Connected)
            {
                BLE?.ConnectionTimeoutTimer.Stop();
                try
                {
                    /*CHANGE MTU-SIZE BEFORE DISCOVER*/
                    if (HelperClass<bool>.CheckIfMTUChangeSupported(project))
                    {
                        // Service discovery waits for the MTU change event, so it starts only
                        // after the new size is in place.
                        BLE.MTUSizeChanged += async (s, args) =>
                        {
                            await Task.Delay(500);
                            BLE?.GetGattServices();
                        };
                        BLE?.SetMTUSize(247);
                    }
                    else
                    {
                        await Task.Delay(500);
                        BLE?.GetGattServices();
                    }

                    Device.StartTimer(TimeSpan.FromMilliseconds(100), () => {
                        return CheckAndFireUARTReadyEvent();
                    }); 
                    project.BLEDeviceName = BLE?.BLEDeviceName;
                    // A remote device shows its configured friendly name; a stored project shows
                    // the advertised name.
                    if (Remote.RemoteDevice != null)
                        UhrenName = AppResources.Localization.Connected + ": " + BLE.BLEDeviceStruct.BT_DeviceSettings.friendlyName;
                    else
                        UhrenName = AppResources.Localization.Connected + ": " + BLE?.BLEDeviceName;
                }
                catch { }
            }
            else if ((BLEConnectionStatus != ConnectionStatus.Disconnected)
                   && ((ConnectionStatus)sender == ConnectionStatus.Disconnected))
            {
                //This event is also fireing when Device is not found!
                project.BLEDeviceName = AppResources.Localization.Disconnected;
                // Covers a dropped connection and a device that was not found: it shows the
                // disconnected text and tears the connection down.
                UhrenName = project.BLEDeviceName ?? "";

                await DisconnectBLEDevice();

            }
            // Recorded after handling, so the next event compares against this status.
            BLEConnectionStatus = (ConnectionStatus)sender;
        }
        /// <summary>
        /// Timer callback. It returns false to stop polling once the UART is ready or already
        /// subscribed, or when an exception occurs, and true to poll again.
        /// </summary>
        private bool CheckAndFireUARTReadyEvent()
        {
            try
            {
                if (BLE.CheckIfGattUARTIsReady())
                    return false;

                if (BLE.IsUARTSubscribed)
                    return false;

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Disconnects, unhooks the events and drops BLE; the status becomes Disconnected even when
        /// there was no device.
        /// </summary>
        public async Task DisconnectBLEDevice()
        {
            if (BLE != null)
            {
                await BLE?.DisconnectAndClear(false);
                Detach_BLEEvents();
                BLE = null;
                UhrenName = AppResources.Localization.Disconnected ?? "";
            }
            BLEConnectionStatus = ConnectionStatus.Disconnected;
        }
        /// <summary>
        /// Routes each discovered characteristic by UUID. RX is stored once and its notifications
        /// go to UART_RX_Reciever; TX is stored once; software revision and serial number are
        /// stored and read. Each call ends by checking whether the UART is ready.
        /// </summary>
        private void GattCharacteristicChangedEvent(object sender, EventArgs args)
        {
            if (sender == null)
                return;

            var characteristic = (IGattCharacteristic)sender;
            if (characteristic.Uuid.Equals(GattDefinesClass.UART_RX_GATT))
            {
                // Only the first RX characteristic is registered, so its notifications are
                // subscribed once.
                if (BLE.RXCharacteristic != null)
                    return;
                BLE.RXCharacteristic = characteristic;
                characteristic.RegisterAndNotify(false, true)
                            .Subscribe(result =>
                            {
                                BLE?.UART_RX_Reciever(result.Data);

                            });
            }
            else if (characteristic.Uuid.Equals(GattDefinesClass.UART_TX_GATT))
            {
                if (BLE.TXCharacteristic != null)
                    return;
                BLE.TXCharacteristic = characteristic;
            }
            else if (characteristic.Uuid.Equals(GattDefinesClass.SOFTWARE_REVISION))
            {
                BLE.SoftwareRevisionCharacteristic = characteristic;
                BLE?.ReadSoftwareRevision();
            }
            else if (characteristic.Uuid.Equals(GattDefinesClass.SERIAL_NUMBER))
            {
                BLE.SerialNumberCharacteristic = characteristic;
                BLE?.ReadSerialNumber();
            }
            BLE.CheckIfGattUARTIsReady();
        }
        /// <summary>
        /// Each discovered service triggers discovery of its characteristics.
        /// </summary>
        private void GattServiceChangedEvent(object sender, EventArgs e)
        {

            if (sender == null)
                return;
            var service = (IGattService)sender;

            BLE?.GetGattCharacteristics(service.Uuid);

        }

        private void DFUServiceChangedEvent(object sender, EventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Encodes the current mode's list and writes it with target 'T' or 'H', after first
        /// writing the SWT enable flag from OPModeBinding. It then writes and reads the date and
        /// time. Only the enable and list writes decide the result. showUI sets the popup's back
        /// button and whether success leaves the page.
        /// </summary>
        private async Task TransferSwitchingTimesToDevice(bool showUI = true)
        {
            List<byte> DataToWrite = new List<byte>();
            byte Target = 0xFF;

            switch (CurrentClimateMode)
            {
                case ClimateModes.en_Temperatur:
                    DataToWrite = TranscieveConverter.EncodeClimateSWT(TemperaturSWTList, CurrentClimateMode);
                    Target = (byte)'T';
                    break;
                case ClimateModes.en_Humidity:
                    DataToWrite = TranscieveConverter.EncodeClimateSWT(HumiditySWTList, CurrentClimateMode);
                    Target = (byte)'H';
                    break;
            }

            // 0xFF remains only when the mode matches neither case, and then nothing is sent.
            if (Target == 0xFF)
                return;
 
            using (var BLEPopUp = new BLETransceivePopUpPageV2(ShowBackbutton: showUI))
            {
                bool TransferFailed = false;

                byte Target2 = (CurrentClimateMode == ClimateModes.en_Temperatur) ? (byte)'T' : (byte)'H';

                var TransferSWTEnable = await Remote.RemoteDevice.CurrentBLEDevice.ClimateControl_SetSWTEnableAsync(
                        Target2,
                        OPModeBinding.IsSWTActive
                    );

                // A canceled enable write still lets the list write run; both outcomes feed the
                // same flag.
                if (TransferSWTEnable.IsCanceled == true) TransferFailed = true;
                if (TransferSWTEnable.IsSuccessful == false) TransferFailed = true;


                var TransferSWTSchaltzeiten = await Remote.RemoteDevice.CurrentBLEDevice.WriteClimateSWTsAsync(
                    Target, 
                    DataToWrite,
                    0
                    );

                if (TransferSWTSchaltzeiten.IsCanceled == true) TransferFailed = true;
                if (TransferSWTSchaltzeiten.IsSuccessful == false) TransferFailed = true;

                // The date/time write and read-back do not affect TransferFailed.
                await Remote.RemoteDevice.CurrentBLEDevice.WriteTimeDateAsync();

                await ReadDeviceTime();

              
                if(TransferFailed == true)
                {
                    BLEPopUp.BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Failed ?? "";
                    await BLEPopUp.ClosePageAfter(10, true);
                }
                else
                {
                    BLEPopUp.BLEResult = AppResources.Notifications.NFC.NFCDialog.cb_Result_Successfull ?? "";
                    await BLEPopUp.ClosePageAfter(3, true);
                    // On success the popup closes and the page is left (with its connection). Sent
                    // from the transfer selection, the selection goes on with its other items and
                    // leaves the page itself.
                    if (showUI)
                    {
                        MDPage.currentMDPage.CreateDisconnect();
                        await Application.Current.MainPage.Navigation.PopAsync();
                    }
                }
            }
        }

        #region [ INotifyPropertyChanged ]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters in this class pass their names explicitly; the caller-name default applies
        /// only when a name is omitted.
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
