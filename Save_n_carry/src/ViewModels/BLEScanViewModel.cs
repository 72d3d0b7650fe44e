/*
 * Runs the Bluetooth LE device-scan screen. It subscribes to the static CoreBLE events and starts
 * a scan right away if the adapter is already on, or later when the adapter reports it is on. Each
 * advertisement is filtered against the known-device list and DeviceFilter, then merged by MAC
 * address into the bound ScanResult collection, where a 2-second timer per entry greys it out once
 * advertising stops. CurrentScanState, which only ScanStateChangedEvent sets, decides whether a
 * tapped device is forwarded through BLEDeviceSelectedEvent. OnDisappearing must run to
 * unsubscribe from the static events; otherwise they keep calling this instance.
 */
using AppLanguages;
using Plugin.BluetoothLE;
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.Project;
using Save_n_carry.ViewModels.MasterDetailPages;
using Save_n_carry.Views;
using Save_n_carry.Views.BluetoothLE;
using Save_n_carry.Views.MasterDetailPages;
using Plugin.OS_Version;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Save_n_carry.ViewModels
{
    public class BLEScanViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Mirrors the scan state last reported by CoreBLE; only en_Active lets SelectedItem
        /// forward a selection.
        /// </summary>
        public enum ScanState { en_Active, en_InActive }
        #region Variables/Properties
        /// <summary>
        /// Raised with the scanned BLEDeviceStruct as sender for every advertisement that
        /// CheckIfDFUBootloaderFound accepts, so subscribers can receive repeats for one device.
        /// </summary>
        public event EventHandler DFUScanDeviceFound;
        public event EventHandler BLEDeviceSelectedEvent;
        /// <summary>
        /// Raised by OnCancelClicked with a null sender.
        /// </summary>
        public event EventHandler ScanForDevicesCanceled;
        /// <summary>
        /// Passed unchanged to CoreBLE.FilterScanResults for each advertisement; the constructor
        /// leaves it null unless a filter is given.
        /// </summary>
        public BLEDeviceStruct DeviceFilter { get; set; }
        public string DFU_DeviceName { get; set; }
        /// <summary>
        /// Null until the first PairedDevicesChanged event, then replaced as a whole on each event.
        /// </summary>
        public List<BLEDeviceStruct> ListOfPairedDevices { get; set; }
        private bool _RestartScanVisible;
        /// <summary>
        /// Set by ScanStateChangedEvent, true while no scan is running.
        /// </summary>
        public bool RestartScanVisible
        {
            get { return _RestartScanVisible; }
            set
            {
                _RestartScanVisible = value;
                OnPropertyChanged(nameof(RestartScanVisible));
            }
        }

        private ButtonBarClass _ButtonBar = new ButtonBarClass();
        public ButtonBarClass ButtonBar
        {
            get { return _ButtonBar; }
            set
            {
                _ButtonBar = value;
                OnPropertyChanged(nameof(ButtonBar));
            }
        }

        private DebugWindowClass _DebugWindow = new DebugWindowClass();
        public DebugWindowClass DebugWindow
        {
            get { return _DebugWindow; }
            set
            {
                _DebugWindow = value;
                OnPropertyChanged(nameof(DebugWindow));
            }
        }

        private string _OEM_LoadingLogo = "ic_hm_loading.png";
        public string OEM_LoadingLogo
        {
            get { return _OEM_LoadingLogo; }
            set
            {
                _OEM_LoadingLogo = value;
                OnPropertyChanged(nameof(OEM_LoadingLogo));
            }
        }

        private double _OEM_LogoScale = 1.5;
        public double OEM_LogoScale
        {
            get { return _OEM_LogoScale; }
            set
            {
                _OEM_LogoScale = value;
                OnPropertyChanged(nameof(OEM_LogoScale));
            }
        }
        ScanDevicePage scanDevicePage { get; set; }
        private BLEDeviceStruct _SelectedDevice { get; set; }
        public string ScanningButton { get; set; } = "Scan";
        public Color OEMButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);
        /// <summary>
        /// Stays empty unless the constructor receives a bootloader name; StartScan copies a
        /// non-empty value into DFU_DeviceName.
        /// </summary>
        private string _BootloaderName { get; set; } = string.Empty;

        /// <summary>
        /// Starts inactive, so taps made before CoreBLE reports an active scan are ignored.
        /// </summary>
        private ScanState CurrentScanState { get; set; } = ScanState.en_InActive;
        /// <summary>
        /// Reloaded at every StartScan; advertisements from devices in this list are dropped unless
        /// the device is flagged broken.
        /// </summary>
        private List<BT_Device_db.bt_device_table> ListOfKnownDevices = new List<BT_Device_db.bt_device_table>();
        /// <summary>
        /// Holds one entry per MAC address; entries go offline but are only removed when
        /// OnDisappearing clears the whole collection.
        /// </summary>
        public ObservableCollection<BLEDeviceStruct> ScanResult { get; set; } = new ObservableCollection<BLEDeviceStruct>();
        private SensorDescription _SensorDescription;
        public SensorDescription SensorDescription
        {
            get { return _SensorDescription; }
            set
            {
                _SensorDescription = value;
                OnPropertyChanged(nameof(SensorDescription));
            }
        }
        public RelayCommand CancelClicked { get; set; }
        private BLEDeviceStruct _SelectedItem;
        /// <summary>
        /// The setter works as a one-shot trigger: on every path the backing field ends up null, so
        /// a bound list selection is cleared right away. Offline entries are ignored. An online
        /// entry is forwarded only during an active scan, and periodic scanning is then stopped.
        /// </summary>
        public BLEDeviceStruct SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                if (_SelectedItem == null)
                    return;
                if (_SelectedItem.IsDeviceOnline == false)
                {
                    _SelectedItem = null;
                    return;
                }

                if ((ScanState)CurrentScanState == ScanState.en_Active)
                {
                    BLEDeviceSelectedEvent?.Invoke(value, EventArgs.Empty);
                    CoreBLE.StopPeriodicScan();
                }
                _SelectedItem = null;
            }
        }
        public string BLEActivationDescriptor { get; set; } = AppResources.Notifications.Localization.ActivateBluetooth;

        #endregion Variables/Properties

        /// <summary>
        /// Filter and bootloader name are stored before Init, because Init can start scanning at
        /// once, and scanning reads both values.
        /// </summary>
        public BLEScanViewModel(BLEDeviceStruct DeviceFilter = null, string BootLoaderName = null, ScanDevicePage scanDevicePage = null, bool IsIndirectScan = false)
        {
            this.scanDevicePage = scanDevicePage;
            this.DeviceFilter = DeviceFilter;
            if (BootLoaderName != null)
                _BootloaderName = BootLoaderName;


            SensorDescription = new SensorDescription(false);
            Init();
        }

        #region Init Methods
        private void Init()
        {
            CancelClicked = new RelayCommand(OnCancelClicked);
            // Home cancels the scan and raises ScanForDevicesCanceled before navigating away.
            ButtonBar.HomeTapped = new RelayCommand(() =>
            {
                OnCancelClicked();
                MDPage.currentMDPage.ShowStaticNavigationPage(MDPage.en_Navigations.HOMEPAGE);
            });

            // Handlers are attached before the adapter check, so a later adapter-on event still
            // starts the scan through CoreBLE_BLEAdapterStateChanged.
            Attach_Events();
            if (CoreBLE.CheckAdapterState(CoreBLE.BLEAdapter.Status))
            {
                StartScan(_BootloaderName);
            }
        }

        /// <summary>
        /// A null argument is not equal to string.Empty, so it sets DFU_DeviceName to null, while
        /// an empty string keeps the previous name. Known devices are awaited before ScanForDevices
        /// runs, so the first results are filtered against the fresh list.
        /// </summary>
        private async void StartScan(string DeviceToScanFor)
        {

            if (DeviceToScanFor != string.Empty)
            {
                DFU_DeviceName = DeviceToScanFor;
            }
            ListOfKnownDevices = await BTKonfiguration.LoadKnownDevices();
            CoreBLE.IsPeriodicScan = false;

            CoreBLE.ScanForDevices();
        }


        /// <summary>
        /// Removing each handler before adding it keeps one subscription per handler, even if this
        /// runs again for the same instance.
        /// </summary>
        private void Attach_Events()
        {
            CoreBLE.ScanResultEvent -= ScanResultRecievedEvent;
            CoreBLE.ScanResultEvent += ScanResultRecievedEvent;

            CoreBLE.ScanStateChanged -= ScanStateChangedEvent;
            CoreBLE.ScanStateChanged += ScanStateChangedEvent;
            CoreBLE.PairedDevicesChanged -= PairedDevicesChangedEvent;
            CoreBLE.PairedDevicesChanged += PairedDevicesChangedEvent;
            CoreBLE.BLEAdapterStateChanged -= CoreBLE_BLEAdapterStateChanged;
            CoreBLE.BLEAdapterStateChanged += CoreBLE_BLEAdapterStateChanged;
        }

        /// <summary>
        /// The sender carries the adapter state as a boxed bool: true restarts the scan with the
        /// stored bootloader name, and false stops it.
        /// </summary>
        private void CoreBLE_BLEAdapterStateChanged(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            if ((bool)sender == true)
            {
                StartScan(_BootloaderName);
            }
            else
            {
                CoreBLE.StopScan();
            }
        }

        /// <summary>
        /// Needed before the instance is dropped, because the static CoreBLE events would otherwise
        /// keep a reference to it and keep invoking it.
        /// </summary>
        private void Detach_Events()
        {
            CoreBLE.ScanResultEvent -= ScanResultRecievedEvent;
            CoreBLE.ScanStateChanged -= ScanStateChangedEvent;
            CoreBLE.PairedDevicesChanged -= PairedDevicesChangedEvent;
            CoreBLE.BLEAdapterStateChanged -= CoreBLE_BLEAdapterStateChanged;
        }
        #endregion Init Methods

        #region Methods
        /// <summary>
        /// For example, a new device with MAC X that passes the filters is added online with a
        /// fresh 2-second timer. Another advertisement from X within 2 seconds updates its RSSI and
        /// restarts the timer. After 2 silent seconds the timer marks X offline. Any exception
        /// thrown here is swallowed, which drops only that advertisement.
        /// </summary>
        private void ScanResultRecievedEvent(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                    return;
                IScanResult result = (IScanResult)sender;

                BLEDeviceStruct currentScannedDevice = CoreBLE.FilterScanResults(result, ListOfKnownDevices, DeviceFilter);

                // FilterScanResults signals a rejected advertisement with a null BLEDevice.
                if (currentScannedDevice.BLEDevice == null)
                    return;



                IAdvertisementData advertisementData = result.AdvertisementData;


                // Broken devices skip the availability, MAC and known-list checks, so they are
                // listed even if already known.
                if (!currentScannedDevice.IsDeviceBroken)
                {
                    if (!HelperClass<bool>.CheckIfIsRemoteAvailableForScanResult(currentScannedDevice))
                    {
                        return;
                    }


                    if (currentScannedDevice.MacAdress == null)
                    {
                        return;
                    }
                    if (ListOfKnownDevices.FirstOrDefault(x => x.MacAdress.Equals(currentScannedDevice.MacAdress)) != null)
                        return;
                }

                if (ScanResult.FirstOrDefault(x => x.MacAdress.Equals(currentScannedDevice.MacAdress)) == null)
                {
                    // Advertisements whose DeviceType is -1 never create an entry.
                    if (currentScannedDevice.DeviceType == -1)
                        return;
                    // Both the constructor callback and TimerElapsedEvent mark the entry offline;
                    // the elapsed handler also stops the timer and uses the same grey-on-MistyRose
                    // look as a stopped scan.
                    currentScannedDevice.DeviceActiveTimer = new CancelableTimer(TimeSpan.FromSeconds(2), () =>
                    {
                        currentScannedDevice.DeviceBackgroundColor = OEMModel.DisableColor;
                        currentScannedDevice.DeviceTextColor = Color.White;
                        currentScannedDevice.IsDeviceOnline = false;
                    });
                    currentScannedDevice.DeviceActiveTimer.timespan = TimeSpan.FromSeconds(2);
                    currentScannedDevice.DeviceActiveTimer.Start(true);
                    currentScannedDevice.DeviceActiveTimer.TimerElapsedEvent += (object s, EventArgs eventArgs) =>
                    {
                        currentScannedDevice.DeviceActiveTimer.Stop();
                        currentScannedDevice.DeviceTextColor = Color.Gray;
                        currentScannedDevice.DeviceBackgroundColor = Color.MistyRose;
                        currentScannedDevice.IsDeviceOnline = false;
                    };

                    // Marked online only after the timer is set up, so SelectedItem accepts the
                    // entry from now on.
                    currentScannedDevice.IsDeviceOnline = true;
                    if (DebugHelper.IsDebugWindowAvailable)
                    {
                        currentScannedDevice.IsDeviceRssiVisible = true;
                    }
                    ScanResult.Add(currentScannedDevice);
                }
                else
                {
                    BLEDeviceStruct alreadyScanedDevice = ScanResult.FirstOrDefault(x => x.MacAdress.Equals(currentScannedDevice.MacAdress));

                    if (alreadyScanedDevice == null)
                        return;
                    // The name and normal colours are refreshed only when this advertisement
                    // carries a name; online state, RSSI and the timer restart apply to every
                    // repeat.
                    if (currentScannedDevice.DeviceName != null)
                    {
                        alreadyScanedDevice.DeviceBackgroundColor = Color.White;
                        alreadyScanedDevice.DeviceName = currentScannedDevice.DeviceName;
                        alreadyScanedDevice.DeviceTextColor = Color.Black;
                    }
                    alreadyScanedDevice.IsDeviceOnline = true;
                    alreadyScanedDevice.DeviceRssi = currentScannedDevice.DeviceRssi;
                    alreadyScanedDevice.DeviceActiveTimer.Restart(false);
                }

                // Checked for both new and repeated devices, so DFUScanDeviceFound fires on each
                // matching advertisement.
                if (CheckIfDFUBootloaderFound(currentScannedDevice.DeviceName, advertisementData))
                {
                    DFUScanDeviceFound?.Invoke(currentScannedDevice, EventArgs.Empty);
                    if (ScanResult.FirstOrDefault(x => x.MacAdress.Equals(currentScannedDevice.MacAdress)) == null)
                    {
                        ScanResult.Add(new BLEDeviceStruct() { MacAdress = currentScannedDevice.MacAdress, BLEDevice = currentScannedDevice.BLEDevice, DeviceName = currentScannedDevice.DeviceName });
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The sender is a boxed bool. Animations run on the main thread. When the scan stops,
        /// every timer is stopped and every entry is greyed without clearing IsDeviceOnline;
        /// selection is then blocked by CurrentScanState instead.
        /// </summary>
        private void ScanStateChangedEvent(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            if ((bool)sender == true)
            {
                CurrentScanState = ScanState.en_Active;
                RestartScanVisible = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    FoundDevicesPage.RunAnimation();
                });
            }
            else
            {
                CurrentScanState = ScanState.en_InActive;
                RestartScanVisible = true;

                Device.BeginInvokeOnMainThread(() =>
                {
                    FoundDevicesPage.cancelRotationSource.Cancel();
                });


                foreach (var item in ScanResult)
                {
                    item.DeviceActiveTimer.Stop();

                    item.DeviceTextColor = Color.Gray;
                    item.DeviceBackgroundColor = Color.MistyRose;
                }
            }
        }

        /// <summary>
        /// Spins one full turn in 800 ms, snaps back, then pauses one second. The token is checked
        /// only between cycles, so a running turn completes.
        /// </summary>
        private async Task RotateElement(VisualElement element, CancellationToken ct)
        {
            while (!ct.IsCancellationRequested)
            {
                await element.RotateTo(360, 800, Easing.Linear);
                await element.RotateTo(0, 0);
                await Task.Delay(1000);
            }
        }

        /// <summary>
        /// The sender is the full paired set; the list is rebuilt from it, and each MAC is taken
        /// from the native device through CoreBLE.
        /// </summary>
        private void PairedDevicesChangedEvent(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            IEnumerable<IDevice> pairedDevices = (IEnumerable<IDevice>)sender;
            ListOfPairedDevices = new List<BLEDeviceStruct>();
            for (int i = 0; i < pairedDevices.Count(); i++)
            {
                ListOfPairedDevices.Add(new BLEDeviceStruct() { BLEDevice = pairedDevices.ElementAt(i), MacAdress = CoreBLE.GetMacAdressFromNativeDevice(pairedDevices.ElementAt(i)) });
            }
        }

        /// <summary>
        /// Subscribers are notified before the scan is stopped.
        /// </summary>
        public void OnCancelClicked()
        {
            ScanForDevicesCanceled?.Invoke(null, EventArgs.Empty);
            CoreBLE.StopScan();
        }


        /// <summary>
        /// Both periodic and one-shot scans are stopped before the list is cleared and handlers are
        /// detached, so no late result refills the cleared collection.
        /// </summary>
        public void OnDisappearing()
        {
            CoreBLE.StopPeriodicScan();
            CoreBLE.StopScan();
            ScanResult.Clear();
            Detach_Events();
            BTRemoteViewModel.IsScanPageVisible = false;
            Dispose();
        }

        /// <summary>
        /// On Android the name must equal DFU_DeviceName, or equal it once its last character is
        /// dropped (for example, "Abc1" matches "Abc"), or contain both "dfu" and "pro4",
        /// case-sensitive. On iOS only the advertised service UUIDs count: a null list gives false.
        /// Any other OS gives false.
        /// </summary>
        bool CheckIfDFUBootloaderFound(String DeviceName, IAdvertisementData AdvertismentData)
        {
            bool IsBlue_OTA_Device = false;
            switch (CrossOS_Version.Current.OS)
            {
                case Plugin.OS_Version.OSEnumClass.OSEnum.Android:
                    if (DeviceName.Equals(DFU_DeviceName) || DeviceName.Remove(DeviceName.Length - 1).Equals(DFU_DeviceName) || ((DeviceName.Contains("dfu") && DeviceName.Contains("pro4"))))
                        IsBlue_OTA_Device = true;
                    break;
                case Plugin.OS_Version.OSEnumClass.OSEnum.iOS:
                    if (AdvertismentData.ServiceUuids == null)
                        return false;
                    if (AdvertismentData.ServiceUuids.Count() > 0)
                        if (AdvertismentData.ServiceUuids.Contains(GattDefinesClass.DFU_SERVICE))
                            IsBlue_OTA_Device = true;
                    break;
                default:
                    break;
            }

            return IsBlue_OTA_Device;
        }

        /// <summary>
        /// Mutates and returns the same instance, setting the bootloader flag when the name
        /// contains any of the three substrings, case-sensitive.
        /// </summary>
        BLEDeviceStruct CheckIfInBootloaderMode(BLEDeviceStruct currentScannedDevice, String DeviceName)
        {
            if (DeviceName.Contains("DSNR") || DeviceName.Contains("DfuTarg") || DeviceName.Contains("dfu"))
            {
                currentScannedDevice.IsDeviceInBootloaderState = true;
            }
            return currentScannedDevice;
        }
        /// <summary>
        /// Flags the entry as unconfigured only when DeviceType is 6 and both IDs are 0, and wraps
        /// its name in "**" to mark it in the list.
        /// </summary>
        BLEDeviceStruct CheckIfUnconfigured(BLEDeviceStruct currentScannedDevice)
        {
            if (currentScannedDevice.DeviceType == 6 && currentScannedDevice.Device_ID == 0 && currentScannedDevice.Hybrid_DeviceType_ID == 0)
            {
                currentScannedDevice.IsUnconfigurated = true;
                currentScannedDevice.DeviceName = "**" + currentScannedDevice.DeviceName + "**";
            }
            return currentScannedDevice;
        }

        /// <summary>
        /// Known devices get a light green background, all others light grey.
        /// </summary>
        private BLEDeviceStruct SetDeviceColor(BLEDeviceStruct currentScannedDevice)
        {
            if (currentScannedDevice.IsDeviceKnown)
            {
                currentScannedDevice.DeviceBackgroundColor = Color.LightGreen;
            }
            else
            {
                currentScannedDevice.DeviceBackgroundColor = Color.LightGray;
            }
            return currentScannedDevice;
        }
        #endregion Methods

        #region Dispose Implementation

        /// <summary>
        /// Only records that disposal happened; repeated calls do nothing further.
        /// </summary>
        private bool disposedValue;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(true);
        }

        #endregion Dispose Implementation

        /// <summary>
        /// Reads the first two bytes little-endian: {0x34, 0x12, 0x00} gives 0x1234. Arrays of two
        /// bytes or fewer give 0.
        /// </summary>
        int GetManufacturerIDFromAdvertisingData(byte[] manufacturerData)
        {
            int companyID = 0;

            if (manufacturerData.Count() > 2)
            {
                companyID = manufacturerData.ElementAt(1) << 8;
                companyID |= manufacturerData.ElementAt(0);
            }

            return companyID;
        }

        /// <summary>
        /// Returns true for exactly one fixed ID and false for every other value.
        /// </summary>
        bool CheckManufacturerID(int ID)
        {
            bool IsKnownManufacturer = false;
            if (ID == 1586)
            {
                IsKnownManufacturer = true;
            }

            return IsKnownManufacturer;
        }

        /// <summary>
        /// Passing null clears DFU_DeviceName and reloads the known devices before scanning again.
        /// </summary>
        private void RestartScanButton_Clicked(object sender, EventArgs e)
        {
            StartScan(null);
        }


        #region INotifyPropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters pass nameof explicitly, so the CallerMemberName default is not relied on.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged
    }
}
