/*
 * Backs the settings page for one piece of equipment that is reached through a connected BLE
 * master device. It resolves which equipment to show and builds one group of setting rows from
 * that equipment's data. It then turns row taps, switch toggles and slider saves into writes
 * through the master device. Either constructor leads to InitPage, which sets the headlines and
 * calls CreateListViewItems; that method adds rows for each reported sensor, wires the switch
 * handlers and starts one-second refresh timers on the outside sensor rows. The page's appearing
 * and disappearing hooks restart and stop those timers. Several write paths send a byte list that
 * begins with the equipment's DeviceID and a command byte, and they change a row's text only when
 * the write reports success.
 */
using Plugin.BluetoothLE;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using static Save_n_carry.Models.BluetoothLE.BLEDevice;
using static Save_n_carry.Models.BluetoothLE.CoreBLE;
using Xamarin.Forms;
using Save_n_carry.Models.Helper;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Plugin.OS_Version;
using Save_n_carry.Models.BluetoothLE;
using static Save_n_carry.Models.BTDatabase.BT_Device_db;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.CustomElements;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.Views;
using Save_n_carry.Views.MasterDetailPages;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    /// <summary>
    /// Raises PropertyChanged only when a whole property is replaced; changes to a single row's
    /// ItemValue go through the RemoteSettings object itself.
    /// </summary>
    public class BTEquipmentSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the bar whose HomeTapped command InitCommands sets; replacing the whole object
        /// raises PropertyChanged so that bindings pick up the new instance.
        /// </summary>
        private ButtonBarClass _ButtonBar = new ButtonBarClass();
        public ButtonBarClass ButtonBar
        {
            get { return _ButtonBar; }
            set
            {
                _ButtonBar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Created along with the view model, so bindings never see null; only the setter raises
        /// PropertyChanged.
        /// </summary>
        private DebugWindowClass _DebugWindow = new DebugWindowClass();
        public DebugWindowClass DebugWindow
        {
            get { return _DebugWindow; }
            set
            {
                _DebugWindow = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set by InitPage from the equipment's DeviceName, and set again after a successful
        /// technical-name write.
        /// </summary>
        private string _DeviceNameHeadline;
        public string DeviceNameHeadline
        {
            get { return _DeviceNameHeadline; }
            set
            {
                _DeviceNameHeadline = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set once in InitPage to the localized Settings text.
        /// </summary>
        private string _SettingsPageHeadline;
        public string SettingsPageHeadline
        {
            get { return _SettingsPageHeadline; }
            set
            {
                _SettingsPageHeadline = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Initialized from the static OEMModel.MiPuckLabel when the view model is constructed;
        /// later changes to that static value show up only if the setter is called.
        /// </summary>
        private string _MiPuckLabel = OEMModel.MiPuckLabel;
        public string MiPuckLabel
        {
            get { return _MiPuckLabel; }
            set
            {
                _MiPuckLabel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Master device that every read and write goes through; CheckCurrentBLEConnection checks
        /// it before the page initializes and before each row action.
        /// </summary>
        private BLEDevice ConnectedDevice { get; set; }
        /// <summary>
        /// Second link straight to the equipment, created only by ConnectToEquipmentDirectly after
        /// a scan finds the device; it is null until then.
        /// </summary>
        private BLEDevice DirectEquipmentConnection { get; set; }
        /// <summary>
        /// Holds exactly one group once CreateListViewItems has run; the lookup helpers read only
        /// the first group.
        /// </summary>
        private List<RemoteSettingsList> _SettingsList;
        public List<RemoteSettingsList> SettingsList
        {
            get { return _SettingsList; }
            set
            {
                _SettingsList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set at once by the second constructor, or later by the first constructor's background
        /// task once the equipment list arrives. Every row builder and payload reads its fields,
        /// which is why InitPage runs only after it is set.
        /// </summary>
        public EquipmentDeviceStruct ConnectedEquipment { get; set; }
        /// <summary>
        /// Static, so subscribers get it from any instance; raised with a null sender right after
        /// the update command is accepted and before PerformDFU is awaited.
        /// </summary>
        public static event EventHandler DFUUpdateChanged;

        /// <summary>
        /// Interval given to each sensor row's refresh timer, which means one read per second for
        /// each row.
        /// </summary>
        TimeSpan PeriodicTimeSpan { get; } = TimeSpan.FromSeconds(1);
        /// <summary>
        /// Tells SaveSliderValue which light threshold the next slider save belongs to; the two
        /// slider actions set it, and it goes back to en_Undefined after every save attempt.
        /// </summary>
        private EquipmentSettingsSaveTarget SliderValueSaveTarget { get; set; } = EquipmentSettingsSaveTarget.en_Undefined;

        private RemoteSettings _SelectedItem;
        public RemoteSettings SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;

                // Null arrives when the setter resets itself below, and that nested call ends
                // here.
                if (_SelectedItem is null)
                {
                    return;
                }

                // The action methods are async void, so this call returns at their first await,
                // and the reset below runs while a popup or a write may still be in progress.
                DoActionForSelectedItem(value);
                // Assigning through the property re-enters this setter with null, which stores
                // null and returns at the check above; neither path raises PropertyChanged.
                SelectedItem = null;
            }
        }

        /// <summary>
        /// Loads the equipment list in the background and picks one entry. EquipmentID 255 takes
        /// the first entry. Any other ID, including the default 0, must equal a returned DeviceID,
        /// otherwise the page is popped, as it is for an empty list.
        /// </summary>
        public BTEquipmentSettingsViewModel(BLEDevice _ConnectedDevice, int EquipmentID = 0)
        {
            //We dont know which equipment we want, so we need to fetch it by the DeviceBase id.
            ConnectedDevice = _ConnectedDevice;

            // When the master link is missing or disconnected, CheckCurrentBLEConnection has
            // already navigated away; the equipment list is not loaded and ConnectedEquipment
            // keeps its default.
            if (CheckCurrentBLEConnection() == false)
            {
                return;
            }

            // StartNew with an async lambda yields a task that completes at the lambda's first
            // await. The constructor therefore returns at once and the page shows before any rows
            // exist; nothing observes tempTask.
            Task tempTask = Task.Factory.StartNew(async () =>
            {
                // The equipment helper sends its queries through the master device; its second
                // argument is passed as null.
                EquipmentDevices EquipmentToSearch = new EquipmentDevices(ConnectedDevice, null);

                // GetEquipment is awaited with the byte 255 and fills EquipmentConnectedDevices
                // before the checks below run.
                await EquipmentToSearch.GetEquipment(Convert.ToByte(255));

                // Example: with listed IDs 3 and 7, EquipmentID 7 picks the entry with DeviceID 7
                // and EquipmentID 255 picks ID 3 as the first entry. EquipmentID 0 matches
                // nothing, so the page is popped.
                if (EquipmentToSearch.EquipmentConnectedDevices.Count() > 0
                    && (EquipmentID == 255 || EquipmentToSearch.EquipmentConnectedDevices.Any(item => item.DeviceID == EquipmentID)))
                {
                    if (EquipmentID == 255)
                    {
                        //Take it as Master.
                        ConnectedEquipment = EquipmentToSearch.EquipmentConnectedDevices.ToList().First();
                    }
                    else
                    {
                        // The Any() check above guarantees that First() finds a match; if several
                        // entries share the ID, the first one in list order wins.
                        ConnectedEquipment = EquipmentToSearch.EquipmentConnectedDevices.ToList().Where(item => item.DeviceID == EquipmentID).First();
                    }


                    // InitPage changes bound properties and builds the list, so it is posted from
                    // this background task to the UI thread.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(InitPage);
                }
                else
                {
                    // PopAsync runs on the UI thread and removes whatever page is on top of the
                    // navigation stack at that moment.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.Navigation.PopAsync());
                };
            });
        }

        /// <summary>
        /// Skips the lookup: the caller's equipment data is used as given, and the page content is
        /// built on the calling thread before the constructor returns.
        /// </summary>
        public BTEquipmentSettingsViewModel(BLEDevice _ConnectedDevice, EquipmentDeviceStruct equipmentDeviceStruct)
        {
            ConnectedDevice = _ConnectedDevice;
            ConnectedEquipment = equipmentDeviceStruct;

            // The check runs after ConnectedEquipment is set, so a failed check leaves the
            // equipment data in place but builds no page content.
            if (CheckCurrentBLEConnection() == false)
            {
                return;
            }

            InitPage();
        }

        /// <summary>
        /// Sends the connect or disconnect flag for this equipment's DeviceID through the master
        /// device. Because the method is async void, callers get control back at the first await
        /// and never see the write's result or its errors.
        /// </summary>
        private async void ConnectionToEquipment(bool connect)
        {
            await ConnectedDevice.WriteEquipmentConnectionAsync(connect, ConnectedEquipment.DeviceID);
        }

        /// <summary>
        /// Order matters: the Home command is wired first, the headline reads
        /// ConnectedEquipment.DeviceName, and CreateListViewItems ends by starting the sensor
        /// timers.
        /// </summary>
        private void InitPage()
        {
            InitCommands();

            SettingsPageHeadline = AppLanguages.AppResources.Localization.Settings;
            DeviceNameHeadline = GetSensorName();

            //Erstelle die Listview mit den Items.
            CreateListViewItems();
        }

        /// <summary>
        /// Only the Home button is bound; tapping it calls GoBackToHomePage.
        /// </summary>
        private void InitCommands()
        {
            ButtonBar.HomeTapped = new Xamarin.Forms.Command(HomeWasTapped);
        }

        /// <summary>
        /// Scans for the equipment itself and, once it is found, opens a direct BLE link. The
        /// link's event handlers chain connection, service discovery, characteristic discovery and
        /// a pin-code unlock. On platforms other than Android the method returns at once.
        /// </summary>
        private async void ConnectToEquipmentDirectly()
        {
            if (CrossOS_Version.Current.OS != OSEnumClass.OSEnum.Android)
            {
                return;
            }

            // Shared by the scan handler, the timeout handler and the code after the wait;
            // whatever it holds when the wait ends is the device that gets connected.
            IDevice equipmentDevice = null;
            bool ScanIsActive = false;

            // The handler is added to a static event and is not removed here, so it keeps running
            // for later scans started anywhere in the app.
            CoreBLE.ScanResultEvent += new EventHandler(async (s, e) =>
            {
                if (s is null)
                {
                    return;
                }

                try
                {
                    IScanResult ProductBLE = (IScanResult)s;

                    // Every scan result overwrites equipmentDevice, not only matching ones; only a
                    // match also ends the wait.
                    equipmentDevice = ProductBLE.Device;

                    if (equipmentDevice.Name is null)
                    {
                        return;
                    }

                    // A device matches when its advertised name contains the fixed text or the
                    // equipment's DeviceName, for example a name made of DeviceName plus a suffix.
                    if (equipmentDevice.Name.Contains("LS30.00") || equipmentDevice.Name.Contains(ConnectedEquipment.DeviceName))
                    {
                        CoreBLE.StopPeriodicScan();

                        ScanIsActive = false;
                    }

                    // This delay only postpones the end of this async handler; the scan itself
                    // carries on meanwhile.
                    await Task.Delay(500);
                }
                catch (Exception e1)
                {

                }
            });

            // Periodic mode is set before the scan starts; the match handler and the timeout
            // handler both end it through StopPeriodicScan.
            CoreBLE.IsPeriodicScan = true;

            CoreBLE.ScanForDevices();

            bool IsTimerElapsed = false;

            // Limits the search to 300 seconds; when the timer fires, the found device is cleared
            // so the method returns without connecting.
            CancelableTimer TimeoutTimer = new CancelableTimer();
            TimeoutTimer.timespan = TimeSpan.FromSeconds(300);
            // The timer starts before its elapsed handler is attached below; with a 300-second
            // span the handler is in place long before the timer can fire.
            TimeoutTimer.Start(false);

            TimeoutTimer.TimerElapsedEvent += new EventHandler((s, e) =>
            {
                CoreBLE.StopPeriodicScan();

                equipmentDevice = null;
                ScanIsActive = false;
                IsTimerElapsed = true;

                return;
            });

            // Set only after the scan and the timer have started; the loop below waits until a
            // match or the timeout clears it.
            ScanIsActive = true;


            // Runs a tight polling loop on a pool thread until either flag changes, so the rest of
            // the method waits without blocking the caller's thread; the flags are plain locals
            // captured by the lambdas.
            await Task.Factory.StartNew(() =>
            {
                do
                {
                } while (ScanIsActive && !IsTimerElapsed);
            });

            // Null after a timeout, or when no scan result had arrived by the time the wait ended.
            if (equipmentDevice is null)
            {
                return;
            }

            // The connection record is filled from equipment data already read through the master
            // device; only the IDevice comes from the scan.
            BLEDeviceStruct equipmentBLEDevice = new BLEDeviceStruct();
            {
                equipmentBLEDevice.OEM_ID = (int)ConnectedEquipment.OEM_ID;
                equipmentBLEDevice.DeviceType = (int)ConnectedEquipment.DeviceType;
                equipmentBLEDevice.Device_ID = ConnectedEquipment.DeviceID;
                equipmentBLEDevice.DeviceName = ConnectedEquipment.DeviceName;
                equipmentBLEDevice.MacAdress = ConnectedEquipment.MacAdress;
                equipmentBLEDevice.BLEDevice = equipmentDevice;
                
            }

            // The handlers are attached after construction; the connect call at the end is what
            // sets the chain going.
            DirectEquipmentConnection = new BLEDevice(equipmentBLEDevice);
            // Once the UART characteristics are reported ready, the link is unlocked with the
            // equipment's pin code.
            DirectEquipmentConnection.UARTReadyChangedEvent += new EventHandler((s, e) =>
            {
                UnlockDirectEquipmentConnectionViaPinCode();
            });

            // Called once per discovered characteristic; each known UUID is stored on the
            // connection, and UART readiness is checked again after every one.
            DirectEquipmentConnection.GattCharacteristicChanged += new EventHandler((s, e) =>
            {
                if (s is null)
                {
                    return;
                }

                IGattCharacteristic newCharacteristic = (IGattCharacteristic)s;

                if (newCharacteristic.Uuid.Equals(GattDefinesClass.UART_RX_GATT))
                {
                    // Only the first RX characteristic is kept and subscribed; later reports of
                    // the same UUID return before the readiness check.
                    if (DirectEquipmentConnection.RXCharacteristic is not null)
                    {
                        return;
                    }

                    DirectEquipmentConnection.RXCharacteristic = newCharacteristic;

                    // Registers for notifications and forwards each received payload to the
                    // connection's UART receiver; the subscription handle is not kept, so it is
                    // never disposed here.
                    var x1 = newCharacteristic
                     .RegisterAndNotify(false, true)
                     .Subscribe(result =>
                     {
                         DirectEquipmentConnection?.UART_RX_Reciever(result.Data);
                     });
                }
                else if (newCharacteristic.Uuid.Equals(GattDefinesClass.UART_TX_GATT))
                {
                    // TX follows the same rule as RX: the first one reported is kept and later
                    // reports return early.
                    if (DirectEquipmentConnection.TXCharacteristic is not null)
                    {
                        return;
                    }

                    DirectEquipmentConnection.TXCharacteristic = newCharacteristic;
                }
                else if (newCharacteristic.Uuid.Equals(GattDefinesClass.SOFTWARE_REVISION))
                {
                    // The revision and serial number characteristics are replaced on each report
                    // and read straight away.
                    DirectEquipmentConnection.SoftwareRevisionCharacteristic = newCharacteristic;
                    DirectEquipmentConnection?.ReadSoftwareRevision();
                }
                else if (newCharacteristic.Uuid.Equals(GattDefinesClass.SERIAL_NUMBER))
                {
                    DirectEquipmentConnection.SerialNumberCharacteristic = newCharacteristic;
                    DirectEquipmentConnection?.ReadSerialNumber();
                }

                // Runs after any characteristic, unknown UUIDs included, so readiness is evaluated
                // as soon as the last needed characteristic arrives.
                DirectEquipmentConnection.CheckIfGattUARTIsReady();
            });

            // For each discovered service, asks for its characteristics, which come back through
            // the GattCharacteristicChanged handler above.
            DirectEquipmentConnection.GattServiceChanged += new EventHandler((s, e) =>
            {
                if (s is null)
                {
                    return;
                }

                IGattService newServices = (IGattService)s;

                //Iteriere durch alle Geräte und übergebe diese an den Gatt_Handler
                DirectEquipmentConnection?.GetGattCharacteristics(newServices.Uuid);
            });

            // Only the Connected state starts service discovery; the other states are ignored.
            DirectEquipmentConnection.ConnectionStateChanged += new EventHandler((s, e) =>
            {
                if (s is null)
                {
                    return;
                }

                ConnectionStatus newState = (ConnectionStatus)s;

                switch (newState)
                {
                    case ConnectionStatus.Connected:
                        DirectEquipmentConnection.GetGattServices();
                        break;

                    case ConnectionStatus.Disconnecting:
                    case ConnectionStatus.Disconnected:
                    case ConnectionStatus.Connecting:
                        break;
                }
            });

            // Starts the connection with both flags passed as false; everything that follows is
            // driven by the handlers above.
            DirectEquipmentConnection.ConnectToDeviceAndSubscribe(false, false);
        }

        /// <summary>
        /// Builds the single settings group in display order: sensor rows first, then battery,
        /// device number, software revision and disconnect.
        /// </summary>
        private void CreateListViewItems()
        {
            string SensorName = GetSensorName();
            string SensorPinCode = ConnectedEquipment.PinCode;
            string Revision = ConnectedEquipment.SoftwareRevision;

            //Die Liste der Remote-Einstellungen.
            RemoteSettingsList RemoteGroup = new RemoteSettingsList();
            // The group name is empty; the list holds just this one group.
            RemoteGroup.GroupName = "";

            // Sensor rows come first and are added only for sensors listed in
            // ConnectedEquipment.AvailableSensors.
            CheckAvailableSensorsAndAddItems(RemoteGroup);
            RemoteGroup.Add(CreateBatteryValueItem());
            RemoteGroup.Add(CreateDeviceNumberItem(SensorName));
            RemoteGroup.Add(CreateSoftwareRevisionItem(Revision));
            RemoteGroup.Add(CreateDisconnectItem());

            // Replacing the list raises PropertyChanged, so the view rebuilds from the finished
            // group.
            SettingsList = new List<RemoteSettingsList> {
                RemoteGroup
            };

            // Removing and then adding leaves each switch row with exactly one SwitchActiveChanged
            // subscription, even though the switch factories already added one.
            foreach (var list in SettingsList)
            {
                foreach (var item in list)
                {
                    if (item.ViewItem == en_RemoteSettingsViews.en_MySwitchCellView
                        || item.ViewItem == en_RemoteSettingsViews.en_MyOpertingModeCellView)
                    {
                        //Reload the Custom Switch.
                        item.SwitchToggledChanged -= SwitchActiveChanged;
                        item.SwitchToggledChanged += SwitchActiveChanged;
                    }
                }
            }

            // Starts the refresh timers of every outside sensor row now in the list; with no
            // sensor rows, nothing starts.
            Start_ReadPeriodic_SensorValues();
        }

        /// <summary>
        /// Checks light, temperature and humidity in that order; each sensor that is present
        /// appends its rows to the group.
        /// </summary>
        private void CheckAvailableSensorsAndAddItems(RemoteSettingsList RemoteGroup)
        {
            if (IsSensorFunctionAvailable(BLE_Commands.EquipmentFunctionType.Sensors.en_LightSensor))
            {
                CreateAndAddLightSensorItems(RemoteGroup);
            }

            if (IsSensorFunctionAvailable(BLE_Commands.EquipmentFunctionType.Sensors.en_TemperatureSensor))
            {
                CreateAndAddTemperaturSensorItems(RemoteGroup);
            }

            if (IsSensorFunctionAvailable(BLE_Commands.EquipmentFunctionType.Sensors.en_HumiditySensor))
            {
                CreateAndAddHumiditySensorItems(RemoteGroup);
            }
        }

        /// <summary>
        /// Text row for the friendly name, labeled with the localized Connected text; null values
        /// fall back to empty strings.
        /// </summary>
        private RemoteSettings CreateFriendlyNameItem(string ItemValue)
        {
            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.Connected ?? "",
                ItemValue = ItemValue ?? "",
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_friendlyName,
            };
        }

        /// <summary>
        /// Text row holding a pin code; DoAction_ChangePinCode finds it by en_PinCode and reads its
        /// ItemValue as the current pin.
        /// </summary>
        private RemoteSettings CreatePinCodeItem(string ItemValue)
        {
            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.PinCode ?? "",
                ItemValue = ItemValue ?? "",
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_PinCode
            };
        }

        /// <summary>
        /// Row for the technical name; DoAction_ChangeTechnicalName splits its ItemValue into a
        /// prefix and a number.
        /// </summary>
        private RemoteSettings CreateDeviceNumberItem(string ItemValue)
        {
            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.DeviceNumber ?? "",
                ItemValue = ItemValue ?? "",
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_technicalName
            };
        }

        /// <summary>
        /// The label color comes from the app resource SecondaryAccentColor, which has to exist and
        /// hold a Color for the cast to succeed.
        /// </summary>
        private RemoteSettings CreateDisconnectItem()
        {
            Color ItemColor = (Color)Application.Current.Resources["SecondaryAccentColor"];

            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.DisconnectItem ?? "",
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_DisconnectItem,
                ItemLabelColor = ItemColor
            };
        }

        /// <summary>
        /// ItemValue takes the form "value Lux" (20000 gives "20000 Lux"), which ChangeActiveItem
        /// strips back to a number; GradientSliderValue carries the same value as a number for the
        /// slider page.
        /// </summary>
        private RemoteSettings CreateSunprotectionValueItem()
        {
            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.LightSensorSunProtectionValue ?? "",
                ItemValue = string.Format("{0} Lux", ConnectedEquipment.SunProtectionValue),
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_SunProtectionValue,
                GradientSliderValue = ConnectedEquipment.SunProtectionValue,
            };
        }

        /// <summary>
        /// Same layout as the sun protection row, but built from DuskFunctionValue.
        /// </summary>
        private RemoteSettings CreateDuskValueItem()
        {
            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.LightSensorDuskValue ?? "",
                ItemValue = string.Format("{0} Lux", ConnectedEquipment.DuskFunctionValue),
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_DuskFunctionValue,
                GradientSliderValue = ConnectedEquipment.DuskFunctionValue,
            };
        }

        /// <summary>
        /// IsSwitchToggeld is set in the initializer before the handler is attached, so building
        /// the row triggers no write.
        /// </summary>
        private RemoteSettings CreateSunProtectionSwitch(bool currentMode)
        {

            RemoteSettings SwitchItem = new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.LightSensorSunProtection ?? "",
                ViewItem = en_RemoteSettingsViews.en_MyOpertingModeCellView,
                ItemSettings = en_Settings.en_SunProtectionSwitch,
                IsSwitchToggeld = currentMode
            };

            SwitchItem.SwitchToggledChanged += SwitchActiveChanged;

            return SwitchItem;
        }

        /// <summary>
        /// Dusk counterpart of CreateSunProtectionSwitch, with the same order: state first, then
        /// handler.
        /// </summary>
        private RemoteSettings CreateDuskSwitch(bool currentMode)
        {
            RemoteSettings SwitchItem = new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.LightSensorDusk ?? "",
                ViewItem = en_RemoteSettingsViews.en_MyOpertingModeCellView,
                ItemSettings = en_Settings.en_DuskFunctionSwitch,
                IsSwitchToggeld = currentMode
            };

            SwitchItem.SwitchToggledChanged += SwitchActiveChanged;

            return SwitchItem;
        }

        /// <summary>
        /// The revision text placed here is what CheckIfEquipmentCanPerformDFUUpdates later parses
        /// as an integer; the Update text goes into the second value cell.
        /// </summary>
        private RemoteSettings CreateSoftwareRevisionItem(string SoftwareRevision)
        {
            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.SoftwareRevisionLabel + ":",
                ItemValue = SoftwareRevision ?? "",
                SecondItemValue = AppLanguages.AppResources.Localization.Update ?? "",
                ItemValue_Alignment = MyLayoutOptions.en_StartAndExpand,
                ViewItem = en_RemoteSettingsViews.en_MySoftwareValuesTextCell,
                ItemSettings = en_Settings.en_SoftwareRevision,
            };
        }

        /// <summary>
        /// Erases the equipment from the master device by its DeviceID, announces the connection
        /// change and leaves the page; the event and the pop happen whatever the erase returned.
        /// </summary>
        private async void DoAction_DisconnectItem()
        {
            await ConnectedDevice.WriteEraseDeviceAsync((byte)ConnectedEquipment.DeviceID);
            EquipmentEventsClass.FireEquipmentSettingsChangedEvent(EquipmentEventsClass.EquipmentChanged.en_ConnectionChanged);

            await Application.Current.MainPage.Navigation.PopAsync();
        }

        private async void DoAction_ChangePinCode()
        {
            // If the list has no pin code row, there is nothing to edit and the method returns.
            RemoteSettings? PinCodeItem = FindItemForSettings(en_Settings.en_PinCode);
            if (PinCodeItem is null)
            {
                return;
            }

            // A single configuration entry, prefilled with the row's current value.
            BTKonfiguration.BTKonfigurations CurrentPinCode = new BTKonfiguration.BTKonfigurations();
            {
                CurrentPinCode.ConfigPage = BTKonfiguration.en_BTKonfigurations.en_EQUIPMENTPINCODE;
                CurrentPinCode.EntryHeadline = AppLanguages.AppResources.Localization.PinCode ?? "";
                CurrentPinCode.EntryValue = PinCodeItem.ItemValue ?? "";
            }

            List<BTKonfiguration.BTKonfigurations> KonfigChooser = new List<BTKonfiguration.BTKonfigurations>();

            KonfigChooser.Add(CurrentPinCode);

            // Awaits the configuration page; the new pin comes back in
            // deviceKonfiguration.PinCode.
            var DevicePinCodeResult = await BTKonfiguration.ShowConfigurationPage(KonfigChooser, null, ConnectedDevice, true);

            if (!DevicePinCodeResult.ConfigFinished)
            {
                return;
            }

            // Payload: DeviceID, command 0x05, then the pin as ASCII bytes. For example, pin
            // "1234" for DeviceID 3 gives 03 05 31 32 33 34.
            List<byte> EquipmentData = new List<byte>();
            EquipmentData.Add((byte)ConnectedEquipment.DeviceID);
            EquipmentData.Add(0x05);

            System.Text.Encoding.ASCII.GetBytes(DevicePinCodeResult.deviceKonfiguration.PinCode).ToList().ForEach(x => EquipmentData.Add(x));

            var Result = await ConnectedDevice.WriteEquipmentPincodeAsync(EquipmentData);

            if (Result.IsSuccessful)
            {
                // The row shows the new pin only after the write succeeds.
                UpdateUIItem(en_Settings.en_PinCode, DevicePinCodeResult.deviceKonfiguration.PinCode);
            }

            return;
        }

        /// <summary>
        /// Opens the configuration page with the current friendly name; it returns early when that
        /// row is missing or when the page does not report ConfigFinished.
        /// </summary>
        private async void DoAction_ChangeFriendlyName()
        {
            RemoteSettings? DeviceNameItem = FindItemForSettings(en_Settings.en_friendlyName);
            if (DeviceNameItem is null)
            {
                return;
            }

            BTKonfiguration.BTKonfigurations CurrentDeviceName = new BTKonfiguration.BTKonfigurations();
            {
                CurrentDeviceName.ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENAME;
                CurrentDeviceName.EntryHeadline = AppLanguages.AppResources.Localization.Gerätename ?? "";
                CurrentDeviceName.EntryValue = DeviceNameItem.ItemValue ?? "";
            }

            List<BTKonfiguration.BTKonfigurations> KonfigChooser = new List<BTKonfiguration.BTKonfigurations>();

            //Setze die DeviceName.
            KonfigChooser.Add(CurrentDeviceName);

            var DeviceNameResult = await BTKonfiguration.ShowConfigurationPage(KonfigChooser, null, ConnectedDevice, true);

            if (!DeviceNameResult.ConfigFinished)
            {
                return;
            }
        }

        private async void DoAction_ChangeTechnicalName()
        {
            RemoteSettings? TechnicalNameItem = FindItemForSettings(en_Settings.en_technicalName);
            if (TechnicalNameItem is null)
            {
                return;
            }

            // Defaults used when the name has no hyphen.
            string DeviceName = string.Empty;
            string DeviceNumber = "0000";

            List<string> DeviceNameSplitter = new List<string>();

            //Original Format: LS30-xxxx
            if (TechnicalNameItem.ItemValue.Contains('-') == false)
            {
                // A name without a hyphen is accepted only if it contains " pro4". For example,
                // "AB pro4" gives prefix "AB-" and number "0000"; any other name of that kind ends
                // the action.
                if (TechnicalNameItem.ItemValue.Contains(" pro4") == true)
                {
                    DeviceNameSplitter = TechnicalNameItem.ItemValue.Split(' ').ToList();

                    DeviceName = DeviceNameSplitter.First() + "-";
                    DeviceNumber = "0000";
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Example: "AB12-0042" splits into "AB12" and "0042", giving prefix "AB12-" and
                // number "0042". Substring(0, 4) needs at least four characters after the first
                // hyphen and keeps only those four.
                DeviceNameSplitter = TechnicalNameItem.ItemValue.Split('-').ToList();

                DeviceName = DeviceNameSplitter.First() + "-";
                DeviceNumber = DeviceNameSplitter.ElementAt(1).Substring(0, 4);
            }

            // The page shows the prefix as fixed text and lets the user edit only the number.
            BTKonfiguration.BTKonfigurations CurrentDeviceName = new BTKonfiguration.BTKonfigurations();
            {
                CurrentDeviceName.ConfigPage = BTKonfiguration.en_BTKonfigurations.en_DEVICENUMBER;
                CurrentDeviceName.EntryPreFix = DeviceName ?? "";
                CurrentDeviceName.EntryValue = DeviceNumber;
            }

            List<BTKonfiguration.BTKonfigurations> KonfigChooser = new List<BTKonfiguration.BTKonfigurations>();

            KonfigChooser.Add(CurrentDeviceName);

            var DeviceNumberResult = await BTKonfiguration.ShowConfigurationPage(KonfigChooser, null, ConnectedDevice, true);

            if (!DeviceNumberResult.ConfigFinished)
            {
                return;
            }

            // The edited number comes back in technicalName.
            bt_device_table DeviceNumberTable = DeviceNumberResult.deviceKonfiguration;

            // Payload: DeviceID, command 0x01, then the ASCII bytes of the prefix plus the new
            // number, for example "AB12-" followed by "0043".
            List<byte> EquipmentData = new List<byte>();
            EquipmentData.Add((byte)ConnectedEquipment.DeviceID);
            EquipmentData.Add(0x01);

            string newDeviceName = DeviceName + DeviceNumberTable.technicalName;

            System.Text.Encoding.ASCII.GetBytes(newDeviceName).ToList().ForEach(x => EquipmentData.Add(x));

            var Result = await ConnectedDevice.WriteEquipmentTechnicalNameAsync(EquipmentData);

            if (Result.IsSuccessful)
            {
                // The row and the page headline both change only after a successful write.
                UpdateUIItem(en_Settings.en_technicalName, newDeviceName);
                DeviceNameHeadline = newDeviceName;
            }

            return;
        }

        /// <summary>
        /// Stores the target before the slider is shown, so SaveSliderValue knows which threshold
        /// to write.
        /// </summary>
        private async void DoAction_SetNewSunProtectionValue(double gradientSliderValue)
        {
            SliderValueSaveTarget = EquipmentSettingsSaveTarget.en_Sunprotection;

            // The slider is shown as a popup; the subscription below is added only once the push
            // has completed.
            await Application.Current.MainPage.Navigation.PushPopupAsync(new LightSettingsSliderPage(SliderValueSaveTarget, gradientSliderValue));

            // Removing first means this instance stays subscribed at most once to the static
            // event, however often the slider is opened.
            LightSettingsSliderViewModel.SaveSliderValueClicked -= SaveSliderValue;
            LightSettingsSliderViewModel.SaveSliderValueClicked += SaveSliderValue;
        }

        /// <summary>
        /// Dusk version: the target is handled the same way, but the slider page is pushed as a
        /// normal page instead of a popup.
        /// </summary>
        private async void DoAction_SetNewDawnValue(double gradientSliderValue)
        {
            SliderValueSaveTarget = EquipmentSettingsSaveTarget.en_DuskFunction;

            await Application.Current.MainPage.Navigation.PushAsync(new LightSettingsSliderPage(SliderValueSaveTarget, gradientSliderValue), true);

            LightSettingsSliderViewModel.SaveSliderValueClicked -= SaveSliderValue;
            LightSettingsSliderViewModel.SaveSliderValueClicked += SaveSliderValue;
        }

        /// <summary>
        /// Firmware update: checks the shown revision, looks up a stored revision and asks the
        /// user. It then stops the timers, refreshes the MAC address, unpacks the firmware, sends
        /// the update command and waits for the DFU to finish.
        /// </summary>
        private async void DoAction_SofwareRevision()
        {
            // Unknown equipment ends the action before any prompt appears.
            if (ConnectedEquipment.CheckIfEquipmentIsKnown() == false)
            {
                return;
            }

            //Prüfe auf Dfu-Updates.
            var DFU_IsPossible = await CheckIfEquipmentCanPerformDFUUpdates();

            // The check has already shown an error popup when the revision text is not a number.
            if (DFU_IsPossible.isPossible == false)
            {
                return;
            }

            Models.BluetoothLE.DFU_Service Service = new Models.BluetoothLE.DFU_Service();

            //Prüfe im Storage auf die Objekt-Revisions
            var StorageRevisionResult = await Service.CheckRevisionOnStorage(
                    ConnectedEquipment.OEM_ID,
                    ConnectedEquipment.DeviceType,
                    ConnectedEquipment.DeviceTypeID,
                    DFU_IsPossible.CurrentRevision);

            // A FoundRevision of -1 means nothing was found in storage, and the current revision
            // is shown as the available one; for example, current 12 with nothing found shows 12
            // and 12.
            int AvailableDFU_Revision = StorageRevisionResult.FoundRevision == -1 ? DFU_IsPossible.CurrentRevision : StorageRevisionResult.FoundRevision;

            //Frage nach update der version
            var MessageResult = await DisplayActionModel.CreateAlertPopUpPageAsync(AppLanguages.AppResources.Localization.Update ?? "",
                $"{AppLanguages.AppResources.DFU.Localization.Current_Version} {DFU_IsPossible.CurrentRevision}\n" +
                $"{AppLanguages.AppResources.DFU.Localization.New_Version} {AvailableDFU_Revision}",
                true, CancellationToken.None, ((DFU_IsPossible.CurrentRevision < AvailableDFU_Revision) == true));

            // Any result other than Save ends the action.
            if (MessageResult.en_PopUpResult != DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                return;
            }

            //Prüfe, ob ein schlechterer Dfu auf die Komponente gespielt wird.
            if (MessageResult.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED &&
                Service.CheckIfAllowUpdate(AvailableDFU_Revision, DFU_IsPossible.CurrentRevision) == false)
            {
                return;
            }

            //Jetzt die Komponente scanstopen
            StopPeriodic_Items();

            //Hole MacAdress für DFU Nachricht.
            var DataRead = await ConnectedDevice.ReadConnectedEquipmentAsync((byte)ConnectedEquipment.DeviceID, 0x02);

            // Sub-command 0x02 reads the equipment data; on success the decoded MacAdress replaces
            // the stored one, otherwise the previous value stays.
            if (DataRead.IsSuccessful)
            {
                EquipmentDeviceFunctionType tempRead = EquipmentDataDecoder.DeviceDataDecoder(DataRead.UARTResponse.ToArray());

                ConnectedEquipment.MacAdress = tempRead.MacAdress;
            }

            //Hole den Firmware-Pfad.
            bool IsExtractedSuccesful = await HelperClass<bool>.ExtractZipFileToFolderAndDeleteOldFiles(System.IO.Path.Combine(ConnectedDevice.DFU_Path, StorageRevisionResult.RevisionZipFileName), ConnectedDevice.DFU_Path);
            // If the archive cannot be unpacked, the action ends here with the timers still
            // stopped; they restart when the page appears again.
            if (IsExtractedSuccesful == false)
            {
                return;
            }

            await Task.Delay(100);

            //Generiere einen neuen BootloaderName.
            string newBootloaderName = Service.CreateNewRandomBootloaderName();

            //Bestätige das Update
            var tempResult = await ConnectedDevice.WriteEquipmentUpdateFirmwareAsync(newBootloaderName, ConnectedEquipment.DeviceID);

            // If the update command is refused, the unpacked files are removed and the action
            // ends.
            if (tempResult.IsSuccessful == false)
            {
                HelperClass<bool>.DeleteOldDFUFiles(StaticPaths.InternalDFU_Path);
                return;
            }

            //Sende Update an den MasterSensor
            DFUUpdateChanged?.Invoke(null, EventArgs.Empty);

            //Jetzt auf das Update des Bootloaders warten.
            bool IsDfuFinished = await Service.PerformDFU(newBootloaderName);

            // The files are removed after the DFU whatever its outcome, and the periodic scan is
            // stopped.
            HelperClass<bool>.DeleteOldDFUFiles(StaticPaths.InternalDFU_Path);

            CoreBLE.StopPeriodicScan();

            // The page is left only when the DFU finished; otherwise it stays open with its timers
            // stopped.
            if (IsDfuFinished)
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            }

            return;
        }

        /// <summary>
        /// Reads the software revision row and returns whether it holds an integer, together with
        /// that integer or -1.
        /// </summary>
        private async Task<(bool isPossible, int CurrentRevision)> CheckIfEquipmentCanPerformDFUUpdates()
        {
            bool RetVal = true;

            int FoundRevision = -1;

            RemoteSettings? SoftwareItem = FindItemForSettings(en_Settings.en_SoftwareRevision);
            if (SoftwareItem is null)
            {
                RetVal = false;
            }

            bool IsRevisionInvalid = SoftwareItem.ItemValue is null;

            if (IsRevisionInvalid == false)
            {
                // "---" is the placeholder text for an unknown revision.
                if (SoftwareItem.ItemValue.Equals("---"))
                {
                    IsRevisionInvalid = true;
                }
                else
                {
                    //Prüfe, ob die Software-Revision eine Zahl ist.
                    try
                    {
                        // Only plain integers pass: "12" gives 12, while "1.2" throws, and the
                        // revision is marked invalid.
                        FoundRevision = Convert.ToInt32(SoftwareItem.ItemValue);
                    }
                    catch (Exception e0)
                    {
                        IsRevisionInvalid = true;
                    }
                }
            }

            // For an invalid revision the user sees an error popup, and the result is false with
            // -1.
            if (IsRevisionInvalid)
            {
                //Gebe eine Fehlermeldung aus, dass keine Revision gefunden wurde.
                await DisplayActionModel.CreateAlertPopUpPageAsync(AppLanguages.AppResources.Localization.SoftwareRevisionLabel ?? "",
                    AppLanguages.AppResources.Localization.EquipmentSoftwareRevision_Error ?? "",
                    false, CancellationToken.None, true);

                RetVal = false;
            }

            return (RetVal, FoundRevision);
        }

        private async void DoAction_SetNewTemperaturOffset(RemoteSettings value)
        {
            // The shown text is stripped of trailing spaces, degree signs and C characters, then
            // parsed with the current culture; for example, "1.5 °C" gives 1.5.
            float currentOffset = float.Parse(value.ItemValue.TrimEnd(' ', '°', 'C'));
            List<string> TemperaturOffsetValues = ClimateMinMaxValues.TemperaturOffsetChooseList;
            List<CustomListClass.CustomDisplayActionList> ItemsToChooseFrom = new List<CustomListClass.CustomDisplayActionList>();

            // IntEnum receives each entry's position in the choice list, starting at 0.
            var iterator = 0;

            TemperaturOffsetValues.ForEach(item => {

                ItemsToChooseFrom.Add(new CustomListClass.CustomDisplayActionList
                {
                    DisplayText = item,
                    IntEnum = iterator
                });

                iterator++;
            });

            // Preselects the entry whose text equals the current value's ToString(); Find returns
            // null when none matches, for example when the list holds "1.0" and the value prints
            // as "1".
            var CurrentListItem = ItemsToChooseFrom.Find(item => item.DisplayText.Equals(currentOffset.ToString()));

            var UserChoice = await DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.TemperaturOffset,
                    ItemsToChooseFrom,
                    CurrentListItem,
                    10,
                    35);

            // Only Save writes the chosen value, parsed from its display text, to the same target
            // pair that ReadOffsetValue reads for the temperature row.
            if (UserChoice.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                var uiUpdated = await ConnectedDevice.WriteClimateSetPointAsync(
                    116,
                    111,
                    float.Parse(UserChoice.ItemText));

                // The row text changes only after a successful write, and it keeps the "value °C"
                // form it is parsed from.
                if (uiUpdated.IsSuccessful)
                {
                    value.ItemValue = UserChoice.ItemText + " °C";
                }
            }
        }

        /// <summary>
        /// Humidity counterpart of the temperature offset action: the same flow, with "%" as the
        /// suffix and the humidity target pair.
        /// </summary>
        private async void DoAction_SetNewHumidityOffset(RemoteSettings value)
        {
            float currentOffset = float.Parse(value.ItemValue.TrimEnd(' ', '%'));
            List<string> HumidityOffsetValues = ClimateMinMaxValues.HumidityOffsetChooseList;
            List<CustomListClass.CustomDisplayActionList> ItemsToChooseFrom = new List<CustomListClass.CustomDisplayActionList>();

            var iterator = 0;

            HumidityOffsetValues.ForEach(item => {

                ItemsToChooseFrom.Add(new CustomListClass.CustomDisplayActionList
                {
                    DisplayText = item,
                    IntEnum = iterator
                });

                iterator++;
            });

            var CurrentListItem = ItemsToChooseFrom.Find(item => item.DisplayText.Equals(currentOffset.ToString()));

            var UserChoice = await DisplayActionModel.CreateCustomDisplayActionAsync(AppLanguages.AppResources.Localization.HumidityOffset,
                    ItemsToChooseFrom,
                    CurrentListItem,
                    10,
                    35);

            // Writes to the same target pair that the humidity offset row is read from.
            if (UserChoice.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                var uiUpdated = await ConnectedDevice.WriteClimateSetPointAsync(
                    104,
                    111,
                    float.Parse(UserChoice.ItemText));

                if (uiUpdated.IsSuccessful)
                {
                    value.ItemValue = UserChoice.ItemText + " %";
                }
            }
        }


        /// <summary>
        /// Every tap checks the master link again first; a lost link navigates away and no action
        /// runs.
        /// </summary>
        private void DoActionForSelectedItem(RemoteSettings value)
        {
            if (CheckCurrentBLEConnection() == false)
            {
                return;
            }

            // Each action method is async void and keeps running after this switch returns,
            // without being awaited.
            switch (value.ItemSettings)
            {
                case en_Settings.en_technicalName:
                    {
                        DoAction_ChangeTechnicalName();
                        break;
                    }
                case en_Settings.en_friendlyName:
                    {
                        DoAction_ChangeFriendlyName();
                        break;
                    }
                case en_Settings.en_PinCode:
                    {
                        DoAction_ChangePinCode();
                        break;
                    }
                case en_Settings.en_SoftwareRevision:
                    {
                        DoAction_SofwareRevision();
                        break;
                    }
                case en_Settings.en_DisconnectItem:
                    {
                        DoAction_DisconnectItem();
                        break;
                    }
                case en_Settings.en_SunProtectionValue:
                    {
                        DoAction_SetNewSunProtectionValue(value.GradientSliderValue);
                        break;
                    }
                case en_Settings.en_DuskFunctionValue:
                    {
                        DoAction_SetNewDawnValue(value.GradientSliderValue);
                        break;
                    }
                // Tapping a switch row flips the switch with its handler detached, so the tap
                // itself causes no device write.
                case en_Settings.en_SunProtectionSwitch:
                case en_Settings.en_DuskFunctionSwitch:
                    {
                        ChangeSwitchForUserAction(value);

                        break;
                    }
                // Climate set points are passed to the shared ClimateCollectionItemChanger
                // together with the master device.
                case en_Settings.en_ClimateTempKomfortValue:
                case en_Settings.en_ClimateTempECOValue:
                    {
                        ClimateCollectionItemChanger.DoAction_SetNewTemperaturSetPoint(value, true, ConnectedDevice);
                        break;
                    }
                case en_Settings.en_ClimateHumidityThersholdValue:
                    {
                        ClimateCollectionItemChanger.DoAction_SetNewHumiditySetPoint(value, true, ConnectedDevice);
                        break;
                    }
                case en_Settings.en_ClimateTempOffsetValue:
                    {
                        DoAction_SetNewTemperaturOffset(value);
                        break;
                    }
                case en_Settings.en_ClimateHumidityOffsetValue:
                    {
                        DoAction_SetNewHumidityOffset(value);
                        break;
                    }
                // Settings with no action on this page, and any value not listed, fall through and
                // do nothing.
                case en_Settings.en_FactoryReset:
                case en_Settings.en_KNXAdress:
                case en_Settings.en_AdvancedSettings:
                case en_Settings.en_undefined:
                case en_Settings.en_Project:
                case en_Settings.en_ChannelVisibility:
                case en_Settings.en_ChannelFriendlyName:
                case en_Settings.en_SWTActive:
                case en_Settings.en_RandomActive:
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the equipment's DeviceName, which also serves as the headline and the device
        /// number row's value.
        /// </summary>
        private string GetSensorName()
        {
            return ConnectedEquipment.DeviceName;
        }

        /// <summary>
        /// Reads the pin code from the master device and casts ResultObject to string; a result
        /// that is not a string throws InvalidCastException.
        /// </summary>
        private async Task<string> GetSensorPinCode()
        {
            var tempResult = await ConnectedDevice.ReadPinCodeAsync();
            return (string)tempResult.ResultObject;
        }

        /// <summary>
        /// Returns the master device's BLE name, not the equipment's.
        /// </summary>
        private string GetSensorFriendlyName()
        {
            return ConnectedDevice.BLEDeviceName;
        }

        /// <summary>
        /// Searches only the first group, because the loop returns on its first pass; with the
        /// single group CreateListViewItems builds, that covers every row. The first row with the
        /// setting wins, and null comes back when nothing matches or the list is empty or unset.
        /// </summary>
        private RemoteSettings? FindItemForSettings(en_Settings settings)
        {
            if (SettingsList is null)
            {
                return null;
            }

            foreach (RemoteSettingsList GroupItem in SettingsList)
            {
                return GroupItem.Settings.ToList().Find(p => p.ItemSettings == settings);
            }

            return null;
        }

        //Find all Items that has the same en_Settings
        private List<RemoteSettings> FindAllItemForSettings(en_Settings settings)
        {
            // Null when the list is unset or has no groups; otherwise the matches from the first
            // group, which may be an empty list.
            if (SettingsList is null)
            {
                return null;
            }

            foreach (RemoteSettingsList GroupItem in SettingsList)
            {
                return GroupItem.Settings.ToList().FindAll(p => p.ItemSettings == settings);
            }

            return null;
        }

        /// <summary>
        /// A Value of -1 means the slider value is left alone; for example,
        /// UpdateUIItem(en_PinCode, "1234") changes only the text.
        /// </summary>
        private void UpdateUIItem(en_Settings ItemSettings, string NewValue, double Value = -1)
        {
            RemoteSettings? UIItem = FindItemForSettings(ItemSettings);
            if (UIItem is null)
            {
                return;
            }

            UIItem.ItemValue = NewValue;

            if (Value != -1)
            {
                UIItem.GradientSliderValue = Value;
            }
        }

        /// <summary>
        /// Maps a slider target to its row: sun protection to en_SunProtectionValue and dusk to
        /// en_DuskFunctionValue; en_Undefined updates nothing.
        /// </summary>
        private void UpdateUIItem(EquipmentSettingsSaveTarget sliderValueSaveTarget, string Value, double value)
        {
            en_Settings UIItemToSearch = en_Settings.en_undefined;

            switch (sliderValueSaveTarget)
            {
                case EquipmentSettingsSaveTarget.en_Sunprotection:
                    {
                        UIItemToSearch = en_Settings.en_SunProtectionValue;

                        break;
                    }
                case EquipmentSettingsSaveTarget.en_DuskFunction:
                    {
                        UIItemToSearch = en_Settings.en_DuskFunctionValue;

                        break;
                    }
                case EquipmentSettingsSaveTarget.en_Undefined:
                default:
                    {
                        break;
                    }
            }

            if (UIItemToSearch != en_Settings.en_undefined)
            {
                UpdateUIItem(UIItemToSearch, Value, value);
            }
        }

        /// <summary>
        /// Starts any outside sensor timers that are stopped; timers already running are left
        /// alone.
        /// </summary>
        internal void OnPageAppearing()
        {
            RestartPeriodic_Items();
        }

        internal void OnPageDisappearing()
        {
            StopPeriodic_Items();
            // The slider's save event is static: a page that is left must not take a later save
            // of another page's slider. The dusk slider page subscribes after it is pushed.
            LightSettingsSliderViewModel.SaveSliderValueClicked -= SaveSliderValue;
        }

        #region HomeButtonClicked
        private void HomeWasTapped(object obj)
        {
            GoBackToHomePageClass.GoBackToHomePage();
        }

        public bool OnHardwareBackButtonPressed()
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Flips the switch without writing to the device; used when the switch row itself is
        /// tapped.
        /// </summary>
        private void ChangeSwitchForUserAction(RemoteSettings value)
        {
            //Do remove the evenListener.
            value.SwitchToggledChanged -= SwitchActiveChanged;

            //change the state.
            value.IsSwitchToggeld = !value.IsSwitchToggeld;

            //Do add the evenListener.
            value.SwitchToggledChanged += SwitchActiveChanged;
        }

        /// <summary>
        /// Receives the row whose switch changed as the sender and passes it on; a null sender is
        /// ignored.
        /// </summary>
        private void SwitchActiveChanged(object sender, EventArgs e)
        {
            if (sender is null)
            {
                return;
            }

            RemoteSettings CurrentItem = (RemoteSettings)sender;

            ChangeActiveItem(CurrentItem);
        }

        /// <summary>
        /// Writes the new switch state together with the current threshold, taken from the matching
        /// value row.
        /// </summary>
        private async void ChangeActiveItem(RemoteSettings settings)
        {
            List<byte> DataToWrite = new List<byte>();

            switch (settings.ItemSettings)
            {
                case en_Settings.en_SunProtectionSwitch:
                    {
                        // Payload: DeviceID, command 0x07, 1 or 0 for the switch, then the float
                        // bytes of the threshold. For example, switching on while "20000 Lux" is
                        // shown sends DeviceID, 0x07, 1 and the bytes of 20000.
                        DataToWrite.Add((byte)ConnectedEquipment.DeviceID);
                        DataToWrite.Add(0x07);

                        DataToWrite.Add(Convert.ToByte(settings.IsSwitchToggeld));

                        // Without the value row no write is made, and the switch keeps its new
                        // state.
                        var UItemValue = FindItemForSettings(en_Settings.en_SunProtectionValue);

                        if (UItemValue is not null)
                        {
                            // The " Lux" suffix is removed and the number is parsed with the
                            // invariant culture.
                            HelperClass<List<byte>>.DecodeFloatToListOfByte(
                                    float.Parse(UItemValue.ItemValue.Replace(" Lux", ""),
                                    System.Globalization.CultureInfo.InvariantCulture.NumberFormat)).ForEach(x => DataToWrite.Add(x));

                            var UIUpdated = await ConnectedDevice.WriteSunprotectionValueAsync(DataToWrite);
                            // If the write fails, the switch is flipped back with its handler
                            // detached, so the revert does not trigger another write.
                            if (UIUpdated.IsSuccessful == false)
                            {
                                settings.SwitchToggledChanged -= SwitchActiveChanged;
                                settings.IsSwitchToggeld = !settings.IsSwitchToggeld;
                                settings.SwitchToggledChanged += SwitchActiveChanged;
                            };

                            // When the debug window is available, switching sun protection on
                            // starts the outside sensor timers and switching it off stops them.
                            if (DebugHelper.IsDebugWindowAvailable)
                            {
                                if (settings.IsSwitchToggeld == true)
                                {
                                    Start_ReadPeriodic_SensorValues();
                                }
                                else
                                {
                                    Stop_ReadPeriodic_SensorValue();

                                }
                            }
                        }

                        break;
                    }
                case en_Settings.en_DuskFunctionSwitch:
                    {
                        // Dusk uses command 0x06 and the dusk value row; otherwise the payload is
                        // the same as in the sun protection case.
                        DataToWrite.Add((byte)ConnectedEquipment.DeviceID);
                        DataToWrite.Add(0x06);

                        DataToWrite.Add(Convert.ToByte(settings.IsSwitchToggeld));

                        var UItemValue = FindItemForSettings(en_Settings.en_DuskFunctionValue);

                        if (UItemValue is not null)
                        {
                            HelperClass<List<byte>>.DecodeFloatToListOfByte(
                                    float.Parse(UItemValue.ItemValue.Replace(" Lux", ""),
                                    System.Globalization.CultureInfo.InvariantCulture.NumberFormat)).ForEach(x => DataToWrite.Add(x));

                            var UIUpdated = await ConnectedDevice.WriteDuskprotectionValueAsync(DataToWrite);
                            if (UIUpdated.IsSuccessful == false)
                            {
                                settings.SwitchToggledChanged -= SwitchActiveChanged;
                                settings.IsSwitchToggeld = !settings.IsSwitchToggeld;
                                settings.SwitchToggledChanged += SwitchActiveChanged;
                                return;
                            };
                        }

                        break;
                    }

                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Called through the static slider event with the slider as the sender; writes the chosen
        /// threshold for the target set by the last slider action.
        /// </summary>
        private async void SaveSliderValue(object sender, EventArgs e)
        {
            if (sender is null)
            {
                return;
            }

            // en_Undefined means no slider action is pending for this instance, for example on a
            // second save after the first one has reset the target.
            if (SliderValueSaveTarget == EquipmentSettingsSaveTarget.en_Undefined)
            {
                return;
            }

            GradientSliderProps lightSlider = (GradientSliderProps)sender;
            var SliderValue = lightSlider.GetFinalSliderValue();
            string Postfix = string.Empty;
            List<byte> DataToWrite = new List<byte>();

            switch (SliderValueSaveTarget)
            {
                case EquipmentSettingsSaveTarget.en_Sunprotection:
                    {
                        // The postfix matches the " Lux" form that ChangeActiveItem strips when it
                        // reads the row back.
                        Postfix = "Lux";

                        DataToWrite.Add((byte)ConnectedEquipment.DeviceID);
                        DataToWrite.Add(0x07);

                        // The enable flag comes from the switch item, so it matches what the
                        // switch shows. It is sent in the same write as the new
                        // threshold.
                        DataToWrite.Add(Convert.ToByte(FindItemForSettings(en_Settings.en_SunProtectionSwitch)?.IsSwitchToggeld ?? ConnectedEquipment.isSunProtectionEnabled));

                        // The slider value is narrowed to float before it becomes bytes; for
                        // example, 15000 is written as float 15000 and shown as "15000 Lux".
                        HelperClass<List<byte>>.DecodeFloatToListOfByte((float)SliderValue).ForEach(x => DataToWrite.Add(x));

                        var tempResult = await ConnectedDevice.WriteSunprotectionValueAsync(DataToWrite);
                        if (tempResult.IsSuccessful)
                        {
                            UpdateUIItem(SliderValueSaveTarget, string.Format("{0} {1}", SliderValue, Postfix), SliderValue);
                        }

                        break;
                    }
                case EquipmentSettingsSaveTarget.en_DuskFunction:
                    {
                        Postfix = "Lux";

                        // The dusk payload uses command 0x06 and the dusk switch, and falls back
                        // to the equipment's stored dusk flag when that row is missing.
                        DataToWrite.Add((byte)ConnectedEquipment.DeviceID);
                        DataToWrite.Add(0x06);

                        DataToWrite.Add(Convert.ToByte(FindItemForSettings(en_Settings.en_DuskFunctionSwitch)?.IsSwitchToggeld ?? ConnectedEquipment.isDuskFunctionEnabled));

                        HelperClass<List<byte>>.DecodeFloatToListOfByte((float)SliderValue).ForEach(x => DataToWrite.Add(x));

                        var tempResult = await ConnectedDevice.WriteDuskprotectionValueAsync(DataToWrite);
                        if (tempResult.IsSuccessful)
                        {
                            UpdateUIItem(SliderValueSaveTarget, string.Format("{0} {1}", SliderValue, Postfix), SliderValue);
                        }

                        break;
                    }
                case EquipmentSettingsSaveTarget.en_Undefined:
                default:
                    {
                        break;
                    }
            }

            // Reset after every attempt, successful or not, so the next save needs a new slider
            // action.
            SliderValueSaveTarget = EquipmentSettingsSaveTarget.en_Undefined;
        }

        /// <summary>
        /// Guards each entry point: a missing master device, a missing underlying BLE device or a
        /// Disconnected status each navigate to the remote page and return false; states such as
        /// Connecting pass.
        /// </summary>
        private bool CheckCurrentBLEConnection()
        {
            if (ConnectedDevice is null)
            {
                GoBackToHomePageClass.GoBackToRemotePage();
                return false;
            }

            if (ConnectedDevice.myBLEDevice is null)
            {
                GoBackToHomePageClass.GoBackToRemotePage();
                return false;
            }

            if (ConnectedDevice.myBLEDevice.Status == ConnectionStatus.Disconnected)
            {
                GoBackToHomePageClass.GoBackToRemotePage();
                return false;
            }

            return true;

        }

        #region sensorValues
        /// <summary>
        /// Adds the threshold value row, its switch and the outside light reading, in that order.
        /// </summary>
        private void CreateAndAddLightSensorItems(RemoteSettingsList RemoteGroup)
        {
            RemoteGroup.Add(CreateSunprotectionValueItem());
            RemoteGroup.Add(CreateSunProtectionSwitch(ConnectedEquipment.isSunProtectionEnabled));
            RemoteGroup.Add(CreateLightValue_Outside());
        }

        /// <summary>
        /// The refresh timer reads the sensor every PeriodicTimeSpan and rewrites ItemValue; a
        /// failed read keeps the last text.
        /// </summary>
        private RemoteSettings CreateLightValue_Outside()
        {
            RemoteSettings SensorItem = new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.Sensor_Outside ?? "",
                ItemValue = string.Format("{0} Lux", ConnectedEquipment.SensorValue_Outside),
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_Equipment_Sensor_Outside,
                RefreshTimer = new CancelableTimer(),
            };

            SensorItem.RefreshTimer.timespan = PeriodicTimeSpan;
            SensorItem.RefreshTimer.TimerElapsedEvent += new EventHandler(async (s, e) =>
            {
                // The result is cast to float, so a successful ResultObject has to be a boxed
                // float.
                var UIUpdated = await ConnectedDevice.ReadSensorValueAsync(108, 111);
                if (UIUpdated.IsSuccessful)
                {
                    float returnValue = (float)UIUpdated.ResultObject;
                    SensorItem.ItemValue = string.Format("{0} Lux", returnValue);
                }
            });

            return SensorItem;
        }

        /// <summary>
        /// Adds the latest temperature reading and the temperature offset row.
        /// </summary>
        private void CreateAndAddTemperaturSensorItems(RemoteSettingsList RemoteGroup)
        {
            RemoteGroup.Add(CreateTemperatureValue_Outside());
            RemoteGroup.Add(CreateOffsetItem(AppLanguages.AppResources.Localization.TemperaturOffset, en_Settings.en_ClimateTempOffsetValue, 116, "°C"));
        }

        /// <summary>
        /// Same as the light row, but formatted in °C. The outside rows all share
        /// en_Equipment_Sensor_Outside, so the timer helpers find them together.
        /// </summary>
        private RemoteSettings CreateTemperatureValue_Outside()
        {
            RemoteSettings SensorItem = new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.latest_MeasurementValue ?? "",
                ItemValue = string.Format("{0} °C", ConnectedEquipment.SensorValue_Outside),
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_Equipment_Sensor_Outside,
                RefreshTimer = new CancelableTimer(),
            };

            SensorItem.RefreshTimer.timespan = PeriodicTimeSpan;
            SensorItem.RefreshTimer.TimerElapsedEvent += new EventHandler(async (s, e) =>
            {
                // Reads the temperature target with a different second value than the one
                // ReadOffsetValue uses for the offset.
                var UIUpdated = await ConnectedDevice.ReadSensorValueAsync(116, 102);
                if (UIUpdated.IsSuccessful)
                {
                    float returnValue = (float)UIUpdated.ResultObject;
                    SensorItem.ItemValue = string.Format("{0} °C", returnValue);
                }
            });

            return SensorItem;
        }

        /// <summary>
        /// Adds the latest humidity reading and the humidity offset row.
        /// </summary>
        private void CreateAndAddHumiditySensorItems(RemoteSettingsList RemoteGroup)
        {
            RemoteGroup.Add(CreateHumidityValue_Outside());
            RemoteGroup.Add(CreateOffsetItem(AppLanguages.AppResources.Localization.HumidityOffset, en_Settings.en_ClimateHumidityOffsetValue, 104, "%"));
        }

        /// <summary>
        /// Offset row of the temperature (116, 't') or humidity (104, 'h') sensor: it shows the offset ('o') the device
        /// reports, in the "value unit" form the offset actions parse and write back.
        /// </summary>
        private RemoteSettings CreateOffsetItem(string ItemLabel, en_Settings ItemSettings, byte ValueTarget, string Postfix)
        {
            // Starts as "0 °C" or "0 %", so the row already has text in the parsed form before the
            // device answers.
            RemoteSettings OffsetItem = new RemoteSettings
            {
                ItemLabel = ItemLabel ?? "",
                ItemValue = string.Format("{0} {1}", 0, Postfix),
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = ItemSettings,
            };

            // Not awaited: the row is returned and added to the list while the read is still
            // running.
            ReadOffsetValue(OffsetItem, ValueTarget, Postfix);

            return OffsetItem;
        }

        /// <summary>
        /// Replaces the placeholder with the device's value only on success; after a failed read
        /// the row keeps showing 0.
        /// </summary>
        private async void ReadOffsetValue(RemoteSettings OffsetItem, byte ValueTarget, string Postfix)
        {
            var UIUpdated = await ConnectedDevice.ReadSensorValueAsync(ValueTarget, 111);
            if (UIUpdated.IsSuccessful)
            {
                OffsetItem.ItemValue = string.Format("{0} {1}", (float)UIUpdated.ResultObject, Postfix);
            }
        }

        /// <summary>
        /// Humidity version of the outside reading row, formatted with "%".
        /// </summary>
        private RemoteSettings CreateHumidityValue_Outside()
        {
            RemoteSettings SensorItem = new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.latest_MeasurementValue ?? "",
                ItemValue = string.Format("{0} %", ConnectedEquipment.SensorValue_Outside),
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_Equipment_Sensor_Outside,
                RefreshTimer = new CancelableTimer(),
            };

            SensorItem.RefreshTimer.timespan = PeriodicTimeSpan;
            SensorItem.RefreshTimer.TimerElapsedEvent += new EventHandler(async (s, e) =>
            {
                var UIUpdated = await ConnectedDevice.ReadSensorValueAsync(104, 114);
                if (UIUpdated.IsSuccessful)
                {
                    float returnValue = (float)UIUpdated.ResultObject;
                    SensorItem.ItemValue = string.Format("{0} %", returnValue);
                }
            });

            return SensorItem;
        }

        /// <summary>
        /// Inside light row with its own refresh timer; it uses en_Equipment_Sensor_Inside, so the
        /// outside-row timer helpers neither start nor stop it.
        /// </summary>
        private RemoteSettings CreateLightValue_Inside()
        {
            RemoteSettings SensorItem = new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.Sensor_Inside ?? "",
                ItemValue = string.Format("{0} Lux", ConnectedEquipment.SensorValue_Inside),
                ViewItem = en_RemoteSettingsViews.en_MyTextCellView,
                ItemSettings = en_Settings.en_Equipment_Sensor_Inside,
                RefreshTimer = new CancelableTimer(),
            };

            SensorItem.RefreshTimer.timespan = PeriodicTimeSpan;
            SensorItem.RefreshTimer.TimerElapsedEvent += new EventHandler(async (s, e) =>
            {
                var UIUpdated = await ConnectedDevice.ReadSensorValueAsync(108, 105);
                if (UIUpdated.IsSuccessful)
                {
                    float returnValue = (float)UIUpdated.ResultObject;
                    SensorItem.ItemValue = string.Format("{0} Lux", returnValue);
                }
            });

            return SensorItem;
        }

        #endregion

        #region DirectEquipmentStuff        
        /// <summary>
        /// Sends the equipment's stored pin code over the direct link once its UART is ready.
        /// </summary>
        private async void UnlockDirectEquipmentConnectionViaPinCode()
        {
            var tempResult = await DirectEquipmentConnection.WriteUnlockViaPinCodeAsync(ConnectedEquipment.PinCode);

            if (tempResult.IsSuccessful)
            {
            }
        }
        #endregion

        #region PeriodicListAction.

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters above pass no
        /// argument.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void StopPeriodic_Items()
        {
            Stop_ReadPeriodic_SensorValue();
        }

        private void RestartPeriodic_Items()
        {
            Start_ReadPeriodic_SensorValues();
        }

        private void Start_ReadPeriodic_SensorValues()
        {
            StartSensorValueTimers();
        }

        /// <summary>
        /// Starts only the first outside row's timer, and only when CheckForHybrid_EA46_RC accepts
        /// the master device and a sun protection switch row exists.
        /// </summary>
        private void StartLightSensorValue()
        {
            if (ClockTypeCheckerClass.CheckForHybrid_EA46_RC(ConnectedDevice.BLEDeviceStruct) == true)
            {
                if (FindItemForSettings(en_Settings.en_SunProtectionSwitch) is null)
                {
                    return;
                }
                var SensorItem = FindItemForSettings(en_Settings.en_Equipment_Sensor_Outside);
                if (SensorItem is not null)
                {
                    if (SensorItem.RefreshTimer.IsTimerAlreadyStarted == false)
                    {
                        SensorItem.RefreshTimer.Start(true);
                    }
                }
            }
        }

        /// <summary>
        /// When CheckForHybrid_EA46_GS accepts the master device, starts every outside row timer
        /// that is not already running.
        /// </summary>
        private void StartClimateSensorValues()
        {
            if (ClockTypeCheckerClass.CheckForHybrid_EA46_GS(ConnectedDevice.BLEDeviceStruct) == true)
            {
                var SensorItem = FindAllItemForSettings(en_Settings.en_Equipment_Sensor_Outside);
                if (SensorItem is null)
                {
                    return;
                }

                foreach (var RefreshTimerSwitch in SensorItem)
                {
                    if (RefreshTimerSwitch.RefreshTimer.IsTimerAlreadyStarted == false)
                    {
                        RefreshTimerSwitch.RefreshTimer.Start(true);
                    }
                }
            }
        }

        /// <summary>
        /// Starts every outside row timer not yet running; IsTimerAlreadyStarted keeps a repeated
        /// call from starting a timer twice.
        /// </summary>
        private void StartSensorValueTimers()
        {
            var SensorItem = FindAllItemForSettings(en_Settings.en_Equipment_Sensor_Outside);
            if (SensorItem is null)
            {
                return;
            }

            foreach (var RefreshTimerSwitch in SensorItem)
            {
                if (RefreshTimerSwitch.RefreshTimer.IsTimerAlreadyStarted == false)
                {
                    RefreshTimerSwitch.RefreshTimer.Start(true);
                }
            }
        }

        /// <summary>
        /// Stops every outside row timer; with no list, nothing happens.
        /// </summary>
        private void Stop_ReadPeriodic_SensorValue()
        {
            var SensorItems = FindAllItemForSettings(en_Settings.en_Equipment_Sensor_Outside);

            if (SensorItems is not null)
            {
                foreach (var SwitchRefreshTimer in SensorItems)
                {
                    SwitchRefreshTimer.RefreshTimer.Stop();
                }
            }
        }

        #endregion

        #region BatteryValue
        /// <summary>
        /// Battery row: the color comes from DecodeBatteryValueToColor, "- -" is the second value,
        /// and the column widths hide one of the two values. Its en_undefined setting makes a tap
        /// fall into the no-action case.
        /// </summary>
        private RemoteSettings CreateBatteryValueItem()
        {
            var SetGridWidth = GetGridWidthsForBatteryItem();

            return new RemoteSettings
            {
                ItemLabel = AppLanguages.AppResources.Localization.Battery ?? "",
                ItemValueColor = DecodeBatteryValueToColor(),
                SecondItemValue = "- -",
                GridWidth_ItemValue = SetGridWidth.FirstValue,
                GridWidth_SecondItemValue = SetGridWidth.SecondValue,
                ViewItem = en_RemoteSettingsViews.en_BatteryCellView,
                ItemSettings = en_Settings.en_undefined
            };
        }

        /// <summary>
        /// Example: BatteryState 45 gives green, 25 or 30 gives yellow, and 20 or below keeps the
        /// accent color; an invalid state also keeps the accent color.
        /// </summary>
        private Color DecodeBatteryValueToColor()
        {
            Color TextColor = (Color)Application.Current.Resources["SecondaryAccentColor"];

            if (ConnectedEquipment.BatteryValidState)
            {
                switch (ConnectedEquipment.BatteryState)
                {
                    case > 30:
                        {
                            TextColor = Color.Green;
                            break;
                        }
                    case > 20 and <= 30:
                        {
                            TextColor = Color.Yellow;
                            break;
                        }
                    default:
                        break;
                }
            }

            return TextColor;
        }

        /// <summary>
        /// A valid reading gives the value column all the width and the "- -" column none; an
        /// invalid reading swaps them, so only "- -" shows.
        /// </summary>
        private (GridLength FirstValue, GridLength SecondValue) GetGridWidthsForBatteryItem()
        {
            GridLength BatteryLengthBase = new GridLength(1, GridUnitType.Star);
            GridLength BatteryLengthAddition = new GridLength(0, GridUnitType.Absolute);

            //If we dont have a valid battery value
            if (ConnectedEquipment.BatteryValidState == false)
            {
                BatteryLengthBase = new GridLength(0, GridUnitType.Absolute);
                BatteryLengthAddition = new GridLength(1, GridUnitType.Star);
            }

            return (BatteryLengthBase, BatteryLengthAddition);
        }
        #endregion

        /// <summary>
        /// True when AvailableSensors lists the sensor; this decides which sensor rows
        /// CheckAvailableSensorsAndAddItems adds.
        /// </summary>
        private bool IsSensorFunctionAvailable(BLE_Commands.EquipmentFunctionType.Sensors Sensor)
        {
            if (ConnectedEquipment.AvailableSensors.Contains(Sensor))
            {
                return true;
            }

            return false ;
        }
    }
}
