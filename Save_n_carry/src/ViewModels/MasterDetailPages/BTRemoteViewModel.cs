// Written for this repo (the class was missing): the view model of BT_RemotePage, the remote's list of remembered
// devices. While the page is shown a periodic scan marks each remembered device that advertises as online; a tapped
// online device opens BT_RemoteDevicePage, the plus button the scan for a new device (FoundDevicesPage).
using Plugin.BluetoothLE;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.BluetoothLE.RemoteGroup;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.Views.MasterDetailPages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Save_n_carry.ViewModels.MasterDetailPages
{
    public class BTRemoteViewModel : INotifyPropertyChanged
    {
        #region Variables/Properties
        /// <summary>
        /// Set while the scan page is open (BLEScanViewModel clears it when the page goes), so it opens once.
        /// </summary>
        public static bool IsScanPageVisible { get; set; }

        /// <summary>
        /// A remembered device that sends no advertisement for this long is shown offline (as in the scan list).
        /// </summary>
        private static readonly TimeSpan DeviceActiveTimeSpan = TimeSpan.FromSeconds(2);

        private List<BT_Device_db.bt_device_table> ListOfKnownDevices = new List<BT_Device_db.bt_device_table>();

        public string MiPuckLabel { get; } = OEMModel.MiPuckLabel;
        public string MyDevicesLabel { get; } = AppLanguages.AppResources.Localization.BTRemote_MyDevices;
        public ButtonBarClass ButtonBar { get; } = new ButtonBarClass() { IsSendButtonVisible = false, IsSettingsButtonVisible = false };
        public ObservableCollection<BTRemoteDeviceClass> RemoteDevices { get; } = new ObservableCollection<BTRemoteDeviceClass>();
        public ICommand AddNewDevicesButtonCMD { get; }

        private bool _AreDevicesRemembered;
        /// <summary>
        /// Without remembered devices the page shows only the add view (AddItemPage).
        /// </summary>
        public bool AreDevicesRemembered
        {
            get { return _AreDevicesRemembered; }
            set
            {
                _AreDevicesRemembered = value;
                OnPropertyChanged(nameof(AreDevicesRemembered));
                OnPropertyChanged(nameof(IsAddItemVisible));
            }
        }
        public bool IsAddItemVisible
        {
            get { return !_AreDevicesRemembered; }
        }

        private BTRemoteDeviceClass _SelectedItem;
        /// <summary>
        /// A tap opens the device; the list keeps no selection, so the same row can be tapped again.
        /// </summary>
        public BTRemoteDeviceClass SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                if (value != null)
                {
                    OpenDevice(value);
                }
                _SelectedItem = null;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }
        #endregion Variables/Properties

        public BTRemoteViewModel()
        {
            AddNewDevicesButtonCMD = new Command(AddNewDevicesButtonPressed);
            ButtonBar.HomeTapped = new Command(() => MDPage.currentMDPage.StartseiteClicked());
        }

        #region Page Events
        /// <summary>
        /// The list is read again each time, so a device configured meanwhile is listed.
        /// </summary>
        public async void OnPageAppearing()
        {
            ListOfKnownDevices = await BTKonfiguration.LoadKnownDevices();

            RemoteDevices.Clear();
            foreach (BT_Device_db.bt_device_table Device in ListOfKnownDevices.Where(x => x.MacAdress != null))
            {
                BTRemoteDeviceClass RemoteDevice = new BTRemoteDeviceClass()
                {
                    MacAdress = Device.MacAdress,
                    BLEDeviceStruct = new BLEDeviceStruct()
                    {
                        MacAdress = Device.MacAdress,
                        DeviceName = Device.friendlyName,
                        BT_DeviceSettings = Device,
                        IsDeviceKnown = true
                    }
                };
                SetDeviceOffline(RemoteDevice.BLEDeviceStruct);
                RemoteDevice.BLEDeviceStruct.DeviceActiveTimer = new CancelableTimer(DeviceActiveTimeSpan, RemoteDevice);
                RemoteDevice.BLEDeviceStruct.DeviceActiveTimer.TimerElapsedEvent_RemoteArgs += DeviceActiveTimerElapsed;
                RemoteDevices.Add(RemoteDevice);
            }
            AreDevicesRemembered = RemoteDevices.Count > 0;

            StartScan();
        }

        /// <summary>
        /// The scan page, once opened, runs its own scan: a stop here would end it.
        /// </summary>
        public void OnPageDisappearing()
        {
            if (!IsScanPageVisible)
                StopScan();
        }
        #endregion Page Events

        #region Scan
        private void StartScan()
        {
            // Removing before adding keeps one subscription however often the page appears.
            CoreBLE.ScanResultEvent -= ScanResultRecievedEvent;
            CoreBLE.ScanResultEvent += ScanResultRecievedEvent;
            CoreBLE.BLEAdapterStateChanged -= CoreBLE_BLEAdapterStateChanged;
            CoreBLE.BLEAdapterStateChanged += CoreBLE_BLEAdapterStateChanged;

            CoreBLE.IsPeriodicScan = true;
            CoreBLE.ScanForDevices();
        }

        private void StopScan()
        {
            CoreBLE.ScanResultEvent -= ScanResultRecievedEvent;
            CoreBLE.BLEAdapterStateChanged -= CoreBLE_BLEAdapterStateChanged;
            CoreBLE.StopPeriodicScan();
        }

        /// <summary>
        /// The sender carries the adapter state as a bool; the scan starts again when the adapter comes back on.
        /// </summary>
        private void CoreBLE_BLEAdapterStateChanged(object sender, EventArgs e)
        {
            if (sender == null)
                return;
            if ((bool)sender == true)
            {
                StartScan();
            }
        }

        /// <summary>
        /// The sender is the IScanResult. A device alternates device packets (its type, with the native device) and
        /// channel packets (a channel's state only); both are kept on the remembered device's struct.
        /// </summary>
        private void ScanResultRecievedEvent(object sender, EventArgs e)
        {
            try
            {
                if (sender == null)
                    return;
                BLEDeviceStruct ScannedDevice = CoreBLE.FilterScanResults((IScanResult)sender, ListOfKnownDevices);

                BTRemoteDeviceClass RemoteDevice = RemoteDevices.FirstOrDefault(x => x.MacAdress.Equals(ScannedDevice.MacAdress));
                if (RemoteDevice == null)
                    return;

                Device.BeginInvokeOnMainThread(() =>
                {
                    BLEDeviceStruct RememberedDevice = RemoteDevice.BLEDeviceStruct;
                    if (ScannedDevice.ChannelState != null)
                    {
                        RememberedDevice.ChannelState = ScannedDevice.ChannelState;
                    }
                    if (ScannedDevice.BLEDevice == null)
                        return;

                    RememberedDevice.BLEDevice = ScannedDevice.BLEDevice;
                    RememberedDevice.OEM_ID = ScannedDevice.OEM_ID;
                    RememberedDevice.DeviceType = ScannedDevice.DeviceType;
                    RememberedDevice.Device_ID = ScannedDevice.Device_ID;
                    RememberedDevice.Hybrid_DeviceType_ID = ScannedDevice.Hybrid_DeviceType_ID;
                    RememberedDevice.Hybrid_ClockType = ScannedDevice.Hybrid_ClockType;
                    RememberedDevice.IsUnconfigurated = ScannedDevice.IsUnconfigurated;
                    RememberedDevice.DeviceRssi = ScannedDevice.DeviceRssi;

                    RememberedDevice.DeviceBackgroundColor = Color.White;
                    RememberedDevice.DeviceTextColor = Color.Black;
                    RememberedDevice.IsDeviceOnline = true;
                    RememberedDevice.DeviceActiveTimer.Restart(false);
                });
            }
            catch (Exception)
            {
            }
        }

        private void DeviceActiveTimerElapsed(object sender, CustomEventClass.CancelableTimer_RemoteEventArgs e)
        {
            SetDeviceOffline(e.RemoteDevice.BLEDeviceStruct);
        }

        private void SetDeviceOffline(BLEDeviceStruct Device)
        {
            Device.DeviceTextColor = Color.Gray;
            Device.DeviceBackgroundColor = Color.MistyRose;
            Device.IsDeviceOnline = false;
        }
        #endregion Scan

        #region Navigation
        /// <summary>
        /// Only a device whose advertisement was received can be connected to.
        /// </summary>
        private async void OpenDevice(BTRemoteDeviceClass RemoteDevice)
        {
            if (!RemoteDevice.BLEDeviceStruct.IsDeviceOnline)
                return;

            StopScan();
            await PushPage(new BT_RemoteDevicePage(RemoteDevice.BLEDeviceStruct, false));
        }

        /// <summary>
        /// Opens the scan for devices not remembered yet; this page's own scan stops first, the scan page runs its own.
        /// </summary>
        private async void AddNewDevicesButtonPressed()
        {
            if (IsScanPageVisible)
                return;
            IsScanPageVisible = true;

            StopScan();
            BLEScanViewModel ScanViewModel = new BLEScanViewModel();
            ScanViewModel.BLEDeviceSelectedEvent += NewDeviceSelected;
            ScanViewModel.ScanForDevicesCanceled += ScanForDevicesCanceled;
            await PushPage(new FoundDevicesPage(ScanViewModel));
        }

        /// <summary>
        /// The sender is the picked device: it is configured and remembered on its remote page.
        /// </summary>
        private async void NewDeviceSelected(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PopAsync();
            await PushPage(new BT_RemoteDevicePage((BLEDeviceStruct)sender, true));
        }

        private async void ScanForDevicesCanceled(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        private async System.Threading.Tasks.Task PushPage(Page page)
        {
            NavigationPage.SetHasNavigationBar(page, false);
            await Application.Current.MainPage.Navigation.PushAsync(page);
        }
        #endregion Navigation

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged
    }
}
