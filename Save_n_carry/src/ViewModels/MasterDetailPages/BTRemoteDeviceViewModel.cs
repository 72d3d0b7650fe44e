// Written for this repo (the class was missing): the view model of BT_RemoteDevicePage, the remote control of one
// device. It connects to the device and unlocks it with the stored PIN (a new device is configured first, which
// remembers it), then shows the view of the device's role: shutter up/down (RemoteRCView), switching channels A/B
// (RemoteSCView) or climate set points (RemoteClimateView). The connection ends when the page is left.
using Plugin.BluetoothLE;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.Views.ContentViews;
using Save_n_carry.Views.ContentViews.Remote;
using Save_n_carry.Views.MasterDetailPages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public class BTRemoteDeviceViewModel : INotifyPropertyChanged
    {
        #region Variables/Properties
        /// <summary>
        /// The states of a channel as the device advertises them (AdvertisingDecoderClass): a switch 0 off / 1 on,
        /// a shutter 0 stopped / 1 up / 2 down.
        /// </summary>
        private const byte StateOff = 0;
        private const byte StateOn = 1;
        private const byte ShutterUp = 1;
        private const byte ShutterDown = 2;

        private static readonly Color ActiveColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
        private static readonly Color InactiveColor = OEMModel.DisableColor;

        private BLEDevice BLE { get; set; }
        private BLEDeviceStruct DeviceToConnectTo { get; set; }
        private bool IsConfigNeeded { get; set; }
        private ConnectionStatus BLEConnectionStatus { get; set; }

        /// <summary>
        /// The states of channel A and B.
        /// </summary>
        private byte[] ChannelStates = new byte[2];

        /// <summary>
        /// A set point is sent once the plus/minus buttons (which repeat while held) or the slider rest for a second.
        /// </summary>
        private CancelableTimer TemperatureWriteTimer { get; set; }
        private CancelableTimer HumidityWriteTimer { get; set; }

        public string MiPuckLabel { get; } = OEMModel.MiPuckLabel;
        public string OEM_LogoImage { get; } = "ic_hm_loading.png";
        public string DeviceIsConnecting { get; } = AppLanguages.AppResources.Localization.BT_Remote_Connecting;
        public ButtonBarClass ButtonBar { get; } = new ButtonBarClass() { IsSendButtonVisible = true, IsSettingsButtonVisible = true };
        /// <summary>
        /// The bar of the climate view (home, sensor, time programs, settings).
        /// </summary>
        public ButtonBarClass ClimateRemoteButtons { get; } = new ButtonBarClass() { IsSettingsButtonVisible = true, MiddleButtonLabel = AppLanguages.AppResources.Localization.ConnectSensor };
        public DebugWindowClass DebugWindow { get; } = new DebugWindowClass();
        public BrokenDeviceUpdateModel BrokenDeviceModel { get; } = new BrokenDeviceUpdateModel();
        /// <summary>
        /// The temperature set point of the climate view.
        /// </summary>
        public Remote2ActionsClass FirstActionDefinitions { get; } = new Remote2ActionsClass();
        /// <summary>
        /// The humidity threshold of the climate view.
        /// </summary>
        public Remote2ActionsClass SecondActionDefinitions { get; } = new Remote2ActionsClass();
        public ICommand FriendlyNameTapped { get; }
        public ICommand ButtonPressed { get; }

        private bool _IsDeviceNOTConnected;
        public bool IsDeviceNOTConnected
        {
            get { return _IsDeviceNOTConnected; }
            set { _IsDeviceNOTConnected = value; OnPropertyChanged(nameof(IsDeviceNOTConnected)); }
        }

        private bool _StartAnimation;
        public bool StartAnimation
        {
            get { return _StartAnimation; }
            set { _StartAnimation = value; OnPropertyChanged(nameof(StartAnimation)); }
        }

        private bool _IsRCViewVisible;
        public bool IsRCViewVisible
        {
            get { return _IsRCViewVisible; }
            set { _IsRCViewVisible = value; OnPropertyChanged(nameof(IsRCViewVisible)); }
        }

        private bool _IsSCViewVisible;
        public bool IsSCViewVisible
        {
            get { return _IsSCViewVisible; }
            set { _IsSCViewVisible = value; OnPropertyChanged(nameof(IsSCViewVisible)); }
        }

        private bool _IsGSViewVisible;
        public bool IsGSViewVisible
        {
            get { return _IsGSViewVisible; }
            set { _IsGSViewVisible = value; OnPropertyChanged(nameof(IsGSViewVisible)); }
        }

        private string _FriendlyNameOfConnectedDevice;
        public string FriendlyNameOfConnectedDevice
        {
            get { return _FriendlyNameOfConnectedDevice; }
            set { _FriendlyNameOfConnectedDevice = value; OnPropertyChanged(nameof(FriendlyNameOfConnectedDevice)); }
        }

        private Color _FrameUp_BackgroundColor = InactiveColor;
        /// <summary>
        /// Shutter: moving up; switching clock: channel A on.
        /// </summary>
        public Color FrameUp_BackgroundColor
        {
            get { return _FrameUp_BackgroundColor; }
            set { _FrameUp_BackgroundColor = value; OnPropertyChanged(nameof(FrameUp_BackgroundColor)); }
        }

        private Color _FrameDown_BackgroundColor = InactiveColor;
        /// <summary>
        /// Shutter: moving down; switching clock: channel B on.
        /// </summary>
        public Color FrameDown_BackgroundColor
        {
            get { return _FrameDown_BackgroundColor; }
            set { _FrameDown_BackgroundColor = value; OnPropertyChanged(nameof(FrameDown_BackgroundColor)); }
        }

        private string _ChannelA_UserName;
        public string ChannelA_UserName
        {
            get { return _ChannelA_UserName; }
            set { _ChannelA_UserName = value; OnPropertyChanged(nameof(ChannelA_UserName)); }
        }

        private string _ChannelB_UserName;
        public string ChannelB_UserName
        {
            get { return _ChannelB_UserName; }
            set { _ChannelB_UserName = value; OnPropertyChanged(nameof(ChannelB_UserName)); }
        }

        private bool _IsChannelAVisible;
        /// <summary>
        /// Switching clock: channel A is set visible; climate: the temperature set point is shown.
        /// </summary>
        public bool IsChannelAVisible
        {
            get { return _IsChannelAVisible; }
            set { _IsChannelAVisible = value; OnPropertyChanged(nameof(IsChannelAVisible)); }
        }

        private bool _IsChannelBVisible;
        /// <summary>
        /// Switching clock: channel B is set visible; climate: the humidity threshold is shown.
        /// </summary>
        public bool IsChannelBVisible
        {
            get { return _IsChannelBVisible; }
            set { _IsChannelBVisible = value; OnPropertyChanged(nameof(IsChannelBVisible)); }
        }

        private string _ErrorMessage = AppLanguages.AppResources.Localization.Connection_Error;
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; OnPropertyChanged(nameof(ErrorMessage)); }
        }

        private bool _IsErrorMessageVisible;
        public bool IsErrorMessageVisible
        {
            get { return _IsErrorMessageVisible; }
            set { _IsErrorMessageVisible = value; OnPropertyChanged(nameof(IsErrorMessageVisible)); }
        }
        #endregion Variables/Properties

        public BTRemoteDeviceViewModel(BLEDeviceStruct DeviceToConnectTo, bool isConfigNeeded)
        {
            this.DeviceToConnectTo = DeviceToConnectTo;
            IsConfigNeeded = isConfigNeeded;

            FriendlyNameTapped = new Command(FriendlyNameWasTapped);
            ButtonPressed = new Command(RemoteButtonPressed);
            InitButtonBars();
            InitSetPointActions();

            BrokenDeviceModel.IsViewVisible = DeviceToConnectTo.IsDeviceBroken;
            FriendlyNameOfConnectedDevice = DeviceToConnectTo.BT_DeviceSettings?.friendlyName ?? DeviceToConnectTo.DeviceName;
            IsDeviceNOTConnected = true;
            StartAnimation = true;
        }

        #region Init Methods
        private void InitButtonBars()
        {
            ButtonBar.HomeTapped = new Command(HomeWasTapped);
            ButtonBar.MiddleBarTapped = new Command(TimeProgramsWereTapped);
            ButtonBar.SettingsTapped = new Command(SettingsWereTapped);

            ClimateRemoteButtons.HomeTapped = new Command(HomeWasTapped);
            ClimateRemoteButtons.SensorTapped = new Command(SensorWasTapped);
            ClimateRemoteButtons.SwitchingTimesTapped = new Command(TimeProgramsWereTapped);
            ClimateRemoteButtons.SettingsTapped = new Command(SettingsWereTapped);
        }

        private void InitSetPointActions()
        {
            InitSetPointAction(FirstActionDefinitions, AppLanguages.AppResources.Localization.SollWertTemperatur_Equipment, "°C", ClimateMinMaxValues.MinTemperaturValue, ClimateMinMaxValues.MaxTemperaturValue, 1);
            InitSetPointAction(SecondActionDefinitions, AppLanguages.AppResources.Localization.HumidityThershold, "%", ClimateMinMaxValues.MinHumidityValue, ClimateMinMaxValues.MaxHumidityValue, 0);

            TemperatureWriteTimer = new CancelableTimer(TimeSpan.FromSeconds(1), () => WriteSetPoint(FirstActionDefinitions, (byte)'T', (byte)'C'));
            HumidityWriteTimer = new CancelableTimer(TimeSpan.FromSeconds(1), () => WriteSetPoint(SecondActionDefinitions, (byte)'H', (byte)'S'));

            FirstActionDefinitions.OnActionPressed += (Pressed) => SetPointActionPressed(FirstActionDefinitions, Pressed, ClimateMinMaxValues.TemperaturStep, TemperatureWriteTimer);
            SecondActionDefinitions.OnActionPressed += (Pressed) => SetPointActionPressed(SecondActionDefinitions, Pressed, ClimateMinMaxValues.HumidityStep, HumidityWriteTimer);
        }

        private void InitSetPointAction(Remote2ActionsClass Action, string Headline, string Unit, double MinValue, double MaxValue, int Precision)
        {
            Action.ActionHeadline = Headline;
            // The unit first: the slider's end labels take it when the limits are set.
            Action.sActionPrefix = Unit;
            Action.SliderMinValue = MinValue;
            Action.SliderMaxValue = MaxValue;
            Action.ActionValuePrecision = Precision;
            Action.FirstActionLabel = "-";
            Action.SecondActionLabel = "+";
            Action.AreShortcutButtonsVisible = false;
            // The buttons keep the OEM colour; a pressed colour would fall back to this one.
            Action._DefaultUnpressedColor = ActiveColor;
            Action.FirstActionFrameColor = ActiveColor;
            Action.SecondActionFrameColor = ActiveColor;
        }
        #endregion Init Methods

        #region Page Events
        public void OnPageAppearing()
        {
            // The rename and names pages report the changed names and channel visibility.
            StandardSettingsHelper.FriendlyNameChangedEvent -= DeviceSettingsChanged;
            StandardSettingsHelper.FriendlyNameChangedEvent += DeviceSettingsChanged;
            StandardSettingsHelper.ChannelFriendlyNameChanged -= DeviceSettingsChanged;
            StandardSettingsHelper.ChannelFriendlyNameChanged += DeviceSettingsChanged;
            StandardSettingsHelper.ChannelVisibiliytChanged -= DeviceSettingsChanged;
            StandardSettingsHelper.ChannelVisibiliytChanged += DeviceSettingsChanged;

            if (BLE == null)
            {
                ConnectToDevice();
            }
        }

        /// <summary>
        /// A page opened from here (configuration, names, project, sensor) covers this one and uses the connection;
        /// only when this page is left the connection ends.
        /// </summary>
        public async void OnPageDisappearing()
        {
            IReadOnlyList<Page> NavigationStack = Application.Current.MainPage.Navigation.NavigationStack;
            if (NavigationStack.Any(page => page.BindingContext == this) && NavigationStack.Last().BindingContext != this)
                return;

            StandardSettingsHelper.FriendlyNameChangedEvent -= DeviceSettingsChanged;
            StandardSettingsHelper.ChannelFriendlyNameChanged -= DeviceSettingsChanged;
            StandardSettingsHelper.ChannelVisibiliytChanged -= DeviceSettingsChanged;
            await DisconnectBLEDevice();
        }

        private void DeviceSettingsChanged(object sender, EventArgs e)
        {
            SetDeviceNames();
        }
        #endregion Page Events

        #region BLE Device & Event-Changed Functions
        private void ConnectToDevice()
        {
            BLE = new BLEDevice(DeviceToConnectTo);
            Attach_BLEEvents();
            BLE.ConnectToDeviceAndSubscribe(false, false);
        }

        private void Attach_BLEEvents()
        {
            BLE.ConnectionStateChanged += ConnectionStateChangedEvent;
            BLE.GattServiceChanged += GattServiceChangedEvent;
            BLE.GattCharacteristicChanged += GattCharacteristicChangedEvent;
            BLE.UARTReadyChangedEvent += UARTReadyChanged;
            MDPage.CloseBLEConnectionForSleepChanged += SleepDisconnectEvent;
        }

        private void Detach_BLEEvents()
        {
            BLE.ConnectionStateChanged -= ConnectionStateChangedEvent;
            BLE.GattServiceChanged -= GattServiceChangedEvent;
            BLE.GattCharacteristicChanged -= GattCharacteristicChangedEvent;
            BLE.UARTReadyChangedEvent -= UARTReadyChanged;
            BLE.MTUSizeChanged -= MTUSizeChangedEvent;
            MDPage.CloseBLEConnectionForSleepChanged -= SleepDisconnectEvent;
        }

        /// <summary>
        /// The handlers are detached first, so the own disconnect is not taken for a lost connection.
        /// </summary>
        private async Task DisconnectBLEDevice()
        {
            TemperatureWriteTimer.Stop();
            HumidityWriteTimer.Stop();
            if (BLE == null)
                return;

            BLEDevice ConnectedDevice = BLE;
            Detach_BLEEvents();
            BLE = null;
            // A new connection (the page appearing again after the app slept) starts from here.
            BLEConnectionStatus = ConnectionStatus.Disconnected;
            await ConnectedDevice.DisconnectAndClear();
        }

        /// <summary>
        /// When the app goes to sleep the connection ends; the remote list is shown again.
        /// </summary>
        private async void SleepDisconnectEvent(object sender, EventArgs e)
        {
            await DisconnectBLEDevice();
            GoBackToHomePageClass.GoBackToRemotePage();
        }

        /// <summary>
        /// The sender carries the boxed ConnectionStatus. After connecting, the larger MTU is set before the services
        /// are looked up; a connection that fails or drops leads back to the remote list.
        /// </summary>
        private void ConnectionStateChangedEvent(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            if ((ConnectionStatus)sender == ConnectionStatus.Connected)
            {
                BLE?.ConnectionTimeoutTimer.Stop();
                BLE.MTUSizeChanged -= MTUSizeChangedEvent;
                BLE.MTUSizeChanged += MTUSizeChangedEvent;
                BLE?.SetMTUSize(247);
            }
            else if (BLEConnectionStatus != ConnectionStatus.Disconnected && (ConnectionStatus)sender == ConnectionStatus.Disconnected)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisconnectBLEDevice();
                    await Models.DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync(AppLanguages.AppResources.Localization.Disconnected,
                        string.Format(AppLanguages.AppResources.Localization.Connection_Lost, FriendlyNameOfConnectedDevice));
                    GoBackToHomePageClass.GoBackToRemotePage();
                });
            }
            // Stored last, so the comparison above sees the previous state.
            BLEConnectionStatus = (ConnectionStatus)sender;
        }

        private async void MTUSizeChangedEvent(object sender, EventArgs e)
        {
            // Once per connection: the project page of the device sets the MTU again.
            BLE.MTUSizeChanged -= MTUSizeChangedEvent;
            await Task.Delay(500);
            BLE?.GetGattServices();
        }

        private void GattServiceChangedEvent(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            BLE?.GetGattCharacteristics(((IGattService)sender).Uuid);
        }

        private void GattCharacteristicChangedEvent(object sender, EventArgs args)
        {
            if (sender == null)
                return;

            IGattCharacteristic characteristic = (IGattCharacteristic)sender;
            if (characteristic.Uuid.Equals(GattDefinesClass.UART_RX_GATT))
            {
                // Taken and subscribed once, so no answer is passed on twice.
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
            BLE?.CheckIfGattUARTIsReady();
        }

        private void UARTReadyChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await UnlockAndShowDevice();
            });
        }

        /// <summary>
        /// An unconfigured clock first gets the role the user picks. A new device goes through the PIN, number and
        /// name pages and is remembered; then every device is unlocked with its PIN (asked again if refused).
        /// </summary>
        private async Task UnlockAndShowDevice()
        {
            if (DeviceToConnectTo.IsUnconfigurated)
            {
                if (!await DeviceToConnectTo.SetNewUserChoosenDeviceType(BLE))
                {
                    GoBackToHomePageClass.GoBackToRemotePage();
                    return;
                }
            }

            if (IsConfigNeeded)
            {
                BLEDevice.UARTResponseClass Unlock = await BLE.ReadUnlockViaPinCodeAsync();
                if (!Unlock.IsSuccessful || !await this.CreateAndUpdateDatabaseForDevice(DeviceToConnectTo, GetChannelsOfDevice(), HelperClass<string>.GetClockNameAndClockNumber(DeviceToConnectTo), (bool)Unlock.ResultObject))
                {
                    GoBackToHomePageClass.GoBackToRemotePage();
                    return;
                }
                DeviceToConnectTo.IsDeviceKnown = true;
                IsConfigNeeded = false;
            }

            if (!await BLE.UnlockDeviceWithPinCode(DeviceToConnectTo.BT_DeviceSettings.PinCode, 3))
            {
                await Models.DisplayActionModel.DisplayActionModel.CreateAlertPopUpPageAsync(AppLanguages.AppResources.Notifications.Localization.PinCode_User_Error_Headline,
                    AppLanguages.AppResources.Notifications.Localization.PinCode_User_Error_Descr);
                GoBackToHomePageClass.GoBackToRemotePage();
                return;
            }

            ShowRemoteView();
            if (IsGSViewVisible)
            {
                await ReadSetPoints();
            }
            else
            {
                await ReadChannelStates();
            }
        }

        /// <summary>
        /// Called by Extensions.CreateAndUpdateDatabaseForDevice for a new device: the PIN, device number and name
        /// pages; the result is remembered in the database.
        /// </summary>
        public async Task<(bool allDone, BT_Device_db.bt_device_table Current_Device)> ConfigPage(int Channels, bool IsDeviceAlreadyUnlocked, (string clockname, string clocknumber) ClockNameAndNumber)
        {
            List<BTKonfiguration.BTKonfigurations> ConfigData = new List<BTKonfiguration.BTKonfigurations>()
            {
                new BTKonfiguration.BTKonfigurations() { ConfigPage = BTKonfiguration.en_BTKonfigurations.en_PINCODE, EntryHeadline = AppLanguages.AppResources.Localization.PinCode ?? "" },
                new BTKonfiguration.BTKonfigurations() { ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENUMBER, EntryPreFix = ClockNameAndNumber.clockname, EntryValue = ClockNameAndNumber.clocknumber },
                new BTKonfiguration.BTKonfigurations() { ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENAME, EntryHeadline = AppLanguages.AppResources.Localization.Gerätename ?? "" }
            };

            var Result = await BTKonfiguration.CreateNewConfiguration(ConfigData, DeviceToConnectTo, BLE, IsDeviceAlreadyUnlocked, Channels);
            return (Result.ConfigFinished, Result.deviceKonfiguration);
        }

        /// <summary>
        /// The channels of the device's clock in the app's catalogue.
        /// </summary>
        private int GetChannelsOfDevice()
        {
            string ClockName = HelperClass<string>.ConvertBLEDeviceStructToClock(DeviceToConnectTo).clockName;
            return Models.Project.Clocks.AvailableClocks.FirstOrDefault(x => x.ClockName == ClockName)?.Channels ?? 1;
        }
        #endregion BLE Device & Event-Changed Functions

        #region Remote
        /// <summary>
        /// The view of the device's role; only the climate view has the four-button bar.
        /// </summary>
        private void ShowRemoteView()
        {
            IsDeviceNOTConnected = false;
            StartAnimation = false;

            if (ClockTypeCheckerClass.CheckForHybridRC(DeviceToConnectTo))
            {
                ClimateRemoteButtons.HeightRequest = 0;
                IsRCViewVisible = true;
            }
            else if (ClockTypeCheckerClass.CheckForHybrid_EA46_GS(DeviceToConnectTo))
            {
                IsGSViewVisible = true;
            }
            else
            {
                IsSCViewVisible = true;
            }
            SetDeviceNames();
        }

        private void SetDeviceNames()
        {
            BT_Device_db.bt_device_table Settings = DeviceToConnectTo.BT_DeviceSettings;
            FriendlyNameOfConnectedDevice = Settings.friendlyName;

            BT_Device_db.bt_device_ChannelSettings ChannelA = Settings.ChannelSettings.FirstOrDefault(x => x.Channel == BT_Device_db.en_Channel.Channel_A);
            BT_Device_db.bt_device_ChannelSettings ChannelB = Settings.ChannelSettings.FirstOrDefault(x => x.Channel == BT_Device_db.en_Channel.Channel_B);
            ChannelA_UserName = ChannelA?.User_ChannelName;
            ChannelB_UserName = ChannelB?.User_ChannelName;

            if (IsGSViewVisible)
            {
                IsChannelAVisible = ClockTypeCheckerClass.CheckIfEA_TypeIsOf(DeviceToConnectTo, en_Hybrid_DeviceType.Thermostat);
                IsChannelBVisible = ClockTypeCheckerClass.CheckIfEA_TypeIsOf(DeviceToConnectTo, en_Hybrid_DeviceType.Hygrostat);
            }
            else
            {
                IsChannelAVisible = ChannelA?.ChannelActiveState ?? false;
                IsChannelBVisible = ChannelB?.ChannelActiveState ?? false;
            }
        }

        private async Task ReadChannelStates()
        {
            foreach (BT_Device_db.bt_device_ChannelSettings Channel in DeviceToConnectTo.BT_DeviceSettings.ChannelSettings.Where(x => x.Channel <= BT_Device_db.en_Channel.Channel_B))
            {
                BLEDevice.UARTResponseClass Result = await BLE.ReadRemoteChannelAsync((byte)Channel.Channel);
                if (Result.IsSuccessful)
                {
                    ChannelStates[(int)Channel.Channel] = (byte)Result.ResultObject;
                }
            }
            ShowChannelStates();
        }

        private void ShowChannelStates()
        {
            if (IsRCViewVisible)
            {
                FrameUp_BackgroundColor = ChannelStates[0] == ShutterUp ? ActiveColor : InactiveColor;
                FrameDown_BackgroundColor = ChannelStates[0] == ShutterDown ? ActiveColor : InactiveColor;
            }
            else
            {
                FrameUp_BackgroundColor = ChannelStates[0] == StateOn ? ActiveColor : InactiveColor;
                FrameDown_BackgroundColor = ChannelStates[1] == StateOn ? ActiveColor : InactiveColor;
            }
        }

        /// <summary>
        /// Up/down move the shutter, a channel's button switches the channel over; a tapped channel name opens the
        /// names overview.
        /// </summary>
        private async void RemoteButtonPressed(object obj)
        {
            switch ((RemoteButtons)obj)
            {
                case RemoteButtons.Button_Up:
                    await WriteChannelState(0, ShutterUp);
                    break;
                case RemoteButtons.Button_Down:
                    await WriteChannelState(0, ShutterDown);
                    break;
                case RemoteButtons.Button_Ch1:
                    await WriteChannelState(0, ChannelStates[0] == StateOn ? StateOff : StateOn);
                    break;
                case RemoteButtons.Button_Ch2:
                    await WriteChannelState(1, ChannelStates[1] == StateOn ? StateOff : StateOn);
                    break;
                case RemoteButtons.Button_Headline:
                    await PushPage(new NameOverViewPage(BLE));
                    break;
            }
        }

        private async Task WriteChannelState(byte Channel, byte State)
        {
            BLEDevice.UARTResponseClass Result = await BLE.WriteRemoteChannelAsync(Channel, State);
            if (Result.IsSuccessful)
            {
                ChannelStates[Channel] = State;
                ShowChannelStates();
            }
        }

        private async Task ReadSetPoints()
        {
            if (IsChannelAVisible)
            {
                await ReadSetPoint(FirstActionDefinitions, (byte)'T', (byte)'C');
            }
            if (IsChannelBVisible)
            {
                await ReadSetPoint(SecondActionDefinitions, (byte)'H', (byte)'S');
            }
        }

        /// <summary>
        /// Target and type name the set point as the climate settings do: 'T','C' comfort temperature, 'H','S' humidity
        /// threshold.
        /// </summary>
        private async Task ReadSetPoint(Remote2ActionsClass Action, byte Target, byte Type)
        {
            BLEDevice.UARTResponseClass Result = await BLE.ReadSensorValueAsync(Target, Type);
            if (Result.IsSuccessful)
            {
                Action.dActionValue = (float)Result.ResultObject;
                Action.IsActionValueVisible = true;
            }
            else
            {
                IsErrorMessageVisible = true;
            }
        }

        private void SetPointActionPressed(Remote2ActionsClass Action, Remote2ActionsClass.Actions Pressed, double Step, CancelableTimer WriteTimer)
        {
            switch (Pressed)
            {
                case Remote2ActionsClass.Actions.en_FirstAction:
                    Action.dActionValue = Math.Max(Action.dActionValue - Step, Action.SliderMinValue);
                    break;
                case Remote2ActionsClass.Actions.en_SecondAction:
                    Action.dActionValue = Math.Min(Action.dActionValue + Step, Action.SliderMaxValue);
                    break;
            }
            WriteTimer.Restart(false);
        }

        private async void WriteSetPoint(Remote2ActionsClass Action, byte Target, byte Type)
        {
            BLEDevice.UARTResponseClass Result = await BLE.WriteClimateSetPointAsync(Target, Type, (float)Action.dActionValue);
            IsErrorMessageVisible = !Result.IsSuccessful;
        }
        #endregion Remote

        #region Button Bindings methods
        /// <summary>
        /// The page is left for the remote list; the connection ends with it.
        /// </summary>
        private void HomeWasTapped(object obj)
        {
            GoBackToHomePageClass.GoBackToRemotePage();
        }

        private async void FriendlyNameWasTapped(object obj)
        {
            await StandardSettingsHelper.ChangeFriendlyName(BLE, StandardSettingsHelper.CreateFriendlyName(FriendlyNameOfConnectedDevice));
        }

        /// <summary>
        /// The names overview: device name, device number, PIN, channel names and their visibility.
        /// </summary>
        private async void SettingsWereTapped(object obj)
        {
            await PushPage(new NameOverViewPage(BLE));
        }

        /// <summary>
        /// The project page of the connected clock: its time programs and, from there, its settings.
        /// </summary>
        private void TimeProgramsWereTapped(object obj)
        {
            RemoteSettingsClass.en_Settings ProjectType = RemoteSettingsClass.en_Settings.en_Project;
            if (IsGSViewVisible)
            {
                ProjectType = IsChannelAVisible ? RemoteSettingsClass.en_Settings.en_ProjectTemperature : RemoteSettingsClass.en_Settings.en_ProjectHumidity;
            }
            StandardSettingsHelper.OpenProjectPage(BLE, ProjectType);
        }

        /// <summary>
        /// The sensors connected to the clock.
        /// </summary>
        private async void SensorWasTapped(object obj)
        {
            await PushPage(new BT_EquipmentSettingsPage(BLE, 255));
        }

        private async Task PushPage(Page page)
        {
            NavigationPage.SetHasNavigationBar(page, false);
            await Application.Current.MainPage.Navigation.PushAsync(page);
        }
        #endregion Button Bindings methods

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged
    }
}
