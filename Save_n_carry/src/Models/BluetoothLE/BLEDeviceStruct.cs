// Written for this repo (the class was missing): one scanned BLE device as CoreBLE.FilterScanResults decodes it from
// the advertisement, also a row of the scan lists.
using System.ComponentModel;
using Plugin.BluetoothLE;
using Save_n_carry.Interfaces.AdvertisingInterfaces;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.Helper;
using Xamarin.Forms;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// A class, not a struct: it is handed on and changed by reference. The decoded ids start at -1 (not decoded).
    /// </summary>
    public class BLEDeviceStruct : INotifyPropertyChanged
    {
        #region Advertising
        /// <summary>
        /// The scanned device; null when the advertisement was rejected.
        /// </summary>
        public IDevice BLEDevice { get; set; }
        public string MacAdress { get; set; }
        public int OEM_ID { get; set; } = -1;
        public int DeviceType { get; set; } = -1;
        public int Device_ID { get; set; } = -1;
        public int Hybrid_DeviceType_ID { get; set; } = -1;
        public int Hybrid_ClockType { get; set; } = -1;
        /// <summary>
        /// Channel states sent in the advertisement instead of the device type data.
        /// </summary>
        public IDecodedAdvertisingChannelData ChannelState { get; set; }
        #endregion

        #region State
        public bool IsDeviceKnown { get; set; }
        public bool IsUnconfigurated { get; set; }
        public bool IsDeviceInBootloaderState { get; set; }
        public bool IsDeviceBroken { get; set; }
        public bool IsTestDevice { get; set; }
        /// <summary>
        /// The device type chosen in the app is written to the device after connecting.
        /// </summary>
        public bool ForceNewDeviceType { get; set; }
        /// <summary>
        /// The stored settings of a known device (PIN, names, channels); null for an unknown one.
        /// </summary>
        public BT_Device_db.bt_device_table BT_DeviceSettings { get; set; }
        /// <summary>
        /// Restarted by each advertisement; when it runs down the row shows the device offline.
        /// </summary>
        public CancelableTimer DeviceActiveTimer { get; set; }
        #endregion

        #region List row
        string _DeviceName;
        public string DeviceName
        {
            get { return _DeviceName; }
            set { _DeviceName = value; OnPropertyChanged("DeviceName"); }
        }

        Color _DeviceBackgroundColor = Color.Transparent;
        public Color DeviceBackgroundColor
        {
            get { return _DeviceBackgroundColor; }
            set { _DeviceBackgroundColor = value; OnPropertyChanged("DeviceBackgroundColor"); }
        }

        Color _DeviceTextColor = Color.Black;
        public Color DeviceTextColor
        {
            get { return _DeviceTextColor; }
            set { _DeviceTextColor = value; OnPropertyChanged("DeviceTextColor"); }
        }

        bool _IsDeviceOnline;
        public bool IsDeviceOnline
        {
            get { return _IsDeviceOnline; }
            set { _IsDeviceOnline = value; OnPropertyChanged("IsDeviceOnline"); }
        }

        int _DeviceRssi;
        public int DeviceRssi
        {
            get { return _DeviceRssi; }
            set { _DeviceRssi = value; OnPropertyChanged("DeviceRssi"); }
        }

        bool _IsDeviceRssiVisible;
        /// <summary>
        /// The RSSI is shown only with the debug window.
        /// </summary>
        public bool IsDeviceRssiVisible
        {
            get { return _IsDeviceRssiVisible; }
            set { _IsDeviceRssiVisible = value; OnPropertyChanged("IsDeviceRssiVisible"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
