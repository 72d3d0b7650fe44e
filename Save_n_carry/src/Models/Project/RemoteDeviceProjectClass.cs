// Written for this repo (the class was missing): the connected device a project page works on.
using Save_n_carry.Models.BluetoothLE;

namespace Save_n_carry.Models.Project
{
    public class RemoteDeviceProjectClass
    {
        /// <summary>
        /// True when the page shows the device itself (BT remote) rather than a saved project.
        /// </summary>
        public bool IsRemoteProject { get; set; }
        public BLEDevice CurrentBLEDevice { get; set; }
        public BLEDeviceStruct CurrentBLEDeviceStruct { get; set; }
    }
}
