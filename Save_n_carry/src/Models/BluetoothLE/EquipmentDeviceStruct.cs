/*
 * Holds the state of one piece of BLE equipment as bindable properties: identity (name, ID, MAC
 * string, PIN, software revision, type and OEM id), dusk and sun-protection settings, inside and
 * outside sensor readings, and battery status. Every setter stores the value and then raises
 * PropertyChanged through OnPropertyChanged, so UI bindings and other listeners see each
 * assignment. No setter validates or compares values, so assigning the same value again still
 * notifies. CheckIfEquipmentIsKnown reads DeviceTypeID, whose -1 default marks equipment whose
 * type has not been assigned yet.
 */
using BLE_Commands;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.BluetoothLE;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// Class for Equipment containers to propagate all relevant features as properties
    /// </summary>
    public class EquipmentDeviceStruct : INotifyPropertyChanged
    {
        #region PropertyHolder
        string _DeviceName = string.Empty;
        string _MacAdress = "00:00:00:00:00:00";
        /// <summary>
        /// Starts as an empty list rather than null, so callers can enumerate AvailableSensors on a
        /// fresh instance without a null check.
        /// </summary>
        List<EquipmentFunctionType.Sensors> availableSensors = new List<EquipmentFunctionType.Sensors>();
        string _PinCode = string.Empty;
        string _SoftwareRevision = "- - - -";
        int _DeviceID = 0;

        /// <summary>
        /// Dusk and sun-protection settings start disabled with a value of 0 until a setter assigns
        /// them.
        /// </summary>
        bool _isDuskFunctionEnabled = false;
        float _DuskFunctionValue = 0.0f;

        bool _isSunProtectionEnabled = false;
        float _SunProtectionValue = 0.0f;

        /// <summary>
        /// -1 marks an unassigned type, and CheckIfEquipmentIsKnown compares against it, so any
        /// other value, including 0, counts as known.
        /// </summary>
        int deviceTypeID = -1;
        /// <summary>
        /// Starts at the enum's zero value and is not tied to deviceTypeID, so DeviceType alone
        /// does not tell whether the type was ever set.
        /// </summary>
        BLEProductDefines.en_Clock_type deviceType;

        BLEProductDefines.en_oem_id oem_Id;
        float sensorValue_Inside;
        float sensorValue_Outside;
        /// <summary>
        /// batteryValidState starts false while batteryState starts at 100, so a fresh instance
        /// reports a full battery that is flagged as not valid; read BatteryValidState before
        /// relying on BatteryState.
        /// </summary>
        bool batteryValidState;
        short batteryState = 100;
        #endregion

        #region Properties
        /// <summary>
        /// Each property below follows the same pattern: store into its backing field, then notify
        /// with the property's own name, which must match the property name exactly or bindings
        /// miss the change.
        /// </summary>
        public string DeviceName
        {
            get
            {
                return _DeviceName;
            }
            set
            {
                _DeviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }

        public int DeviceID
        {
            get
            {
                return _DeviceID;
            }
            set
            {
                _DeviceID = value;
                OnPropertyChanged("DeviceID");
            }
        }
        public string MacAdress
        {
            get
            {
                return _MacAdress;
            }
            set
            {
                _MacAdress = value;
                OnPropertyChanged("MacAdress");
            }
        }
        /// <summary>
        /// The getter returns the stored list itself, so Add or Remove on it changes this instance
        /// without raising PropertyChanged; only assigning a new list notifies.
        /// </summary>
        public List<EquipmentFunctionType.Sensors> AvailableSensors
        {
            get
            {
                return availableSensors;
            }
            set
            {
                availableSensors = value;
                OnPropertyChanged("AvailableSensors");
            }
        }

        public string PinCode
        {
            get
            {
                return _PinCode;
            }
            set
            {
                _PinCode = value;
                OnPropertyChanged("PinCode");
            }
        }
        public string SoftwareRevision
        {
            get
            {
                return _SoftwareRevision;
            }
            set
            {
                _SoftwareRevision = value;
                OnPropertyChanged("SoftwareRevision");
            }
        }

        public bool isDuskFunctionEnabled
        {
            get
            {
                return _isDuskFunctionEnabled;
            }
            set
            {
                _isDuskFunctionEnabled = value;
                OnPropertyChanged("isDuskFunctionEnabled");
            }
        }

        public float DuskFunctionValue
        {
            get
            {
                return _DuskFunctionValue;
            }
            set
            {
                _DuskFunctionValue = value;
                OnPropertyChanged("DuskFunctionValue");
            }
        }

        public bool isSunProtectionEnabled
        {
            get
            {
                return _isSunProtectionEnabled;
            }
            set
            {
                _isSunProtectionEnabled = value;
                OnPropertyChanged("isSunProtectionEnabled");
            }
        }

        public float SunProtectionValue
        {
            get
            {
                return _SunProtectionValue;
            }
            set
            {
                _SunProtectionValue = value;
                OnPropertyChanged("SunProtectionValue");
            }
        }

        public BLEProductDefines.en_Clock_type DeviceType
        {
            get
            {
                return deviceType;
            }
            set
            {
                deviceType = value;
                OnPropertyChanged("DeviceType");
            }
        }
        public int DeviceTypeID
        {
            get
            {
                return deviceTypeID;
            }
            set
            {
                deviceTypeID = value;
                OnPropertyChanged("DeviceTypeID");
            }
        }


        public BLEProductDefines.en_oem_id OEM_ID
        {
            get
            {
                return oem_Id;

            }
            set
            {
                oem_Id = value;
                OnPropertyChanged("OEM_ID");
            }
        }

        /// <summary>
        /// Reports whether the equipment type is known by checking DeviceTypeID against -1: a fresh
        /// instance returns false, and after DeviceTypeID = 3 it returns true. DeviceType is not
        /// consulted.
        /// </summary>
        public bool CheckIfEquipmentIsKnown()
        {
            bool result = false;
            if (this.DeviceTypeID != -1)
            {
                result = true;
            }
            return (result);
        }

        /// <summary>
        /// Measured value of inside sensor.
        /// </summary>
        public float SensorValue_Inside
        {
            get
            {
                return sensorValue_Inside;
            }
            set
            {
                sensorValue_Inside = value;
                OnPropertyChanged("SensorValue_Inside");
            }
        }

        /// <summary>
        /// Measured value of outside sensor.
        /// </summary>
        public float SensorValue_Outside
        {
            get
            {
                return sensorValue_Outside;
            }
            set
            {
                sensorValue_Outside = value;
                OnPropertyChanged("SensorValue_Outside");
            }
        }

        /// <summary>
        /// Indicates the validity of the battery value indicator
        /// </summary>
        public bool BatteryValidState
        {
            get
            {
                return batteryValidState;
            }
            set
            {
                batteryValidState = value;
                OnPropertyChanged("BatteryValidState");
            }
        }

        /// <summary>
        /// Indicates the battery state in percent
        /// </summary>
        public short BatteryState
        {
            get
            {
                return batteryState;
            }
            set
            {
                batteryState = value;
                OnPropertyChanged("BatteryState");
            }
        }
        #endregion

        #region NotifyPropertyChanged
        /// <summary>
        /// To Generate Property changed action.
        /// This field create bindable objects within this class, but need a specific setting for bindable.
        /// It's currently in case of controlling
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this instance as sender; the null-conditional call makes it
        /// a no-op when nobody is subscribed. Setters pass the name explicitly, and if they omitted
        /// it CallerMemberName would supply the calling member's name, which inside a setter is the
        /// property name.
        /// </summary>
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
