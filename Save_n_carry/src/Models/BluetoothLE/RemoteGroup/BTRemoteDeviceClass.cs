// Written for this repo (the class was missing): a device of the BT remote list.
namespace Save_n_carry.Models.BluetoothLE.RemoteGroup
{
    public class BTRemoteDeviceClass
    {
        public string MacAdress { get; set; }

        /// <summary>
        /// What the last scan decoded from the device, with its stored settings.
        /// </summary>
        public BLEDeviceStruct BLEDeviceStruct { get; set; }
    }
}
