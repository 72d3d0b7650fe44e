/*
 * Builds a fully populated BTRemoteDeviceClass from fixed literal values, so code that needs a
 * remote device can get one without a Bluetooth connection. Each call creates new objects: the
 * device, its BLEDeviceStruct flagged as a test device, and a bt_device_table with a friendly name
 * and two channel settings, which is attached to the struct last.
 */
using System.Collections.Generic;
using Save_n_carry.Models.BluetoothLE.RemoteGroup;
using static Save_n_carry.Models.BTDatabase.BT_Device_db;

namespace Save_n_carry.Models.BaseClasses
{
    public static  class BT_RemoteTestClass  
    {
        public static BTRemoteDeviceClass CreateBTTestDevice()
        {

            BTRemoteDeviceClass btTestDevice =  new BTRemoteDeviceClass();

            btTestDevice.MacAdress = "MacAdress1222336";

            // The struct's MacAdress is taken from the device's, set just above, so both report
            // the same address.
            btTestDevice.BLEDeviceStruct = new BluetoothLE.BLEDeviceStruct
            {                    
                             MacAdress = btTestDevice.MacAdress,
                             IsTestDevice= true,
                             OEM_ID=0,
                             DeviceType = 6,
                             Device_ID = 0,
                             Hybrid_DeviceType_ID = 2,
                             Hybrid_ClockType = 0                  
             };


             bt_device_table bt_device_table = new bt_device_table();
            bt_device_table.friendlyName = "myFriendlyName";                   

            List<bt_device_ChannelSettings> bT_Device_ChannelSettings = new List<bt_device_ChannelSettings>();

            // Channel A is created active and Channel B inactive, so the device holds one channel
            // in each state.
            bT_Device_ChannelSettings.Add(new bt_device_ChannelSettings { Channel = en_Channel.Channel_A, ChannelActiveState = true, User_ChannelName = "FriendlyName Channel A" });          

            bT_Device_ChannelSettings.Add(new bt_device_ChannelSettings { Channel = en_Channel.Channel_B, ChannelActiveState = false, User_ChannelName = "FriendlyName Channel B" });

            bt_device_table.ChannelSettings = bT_Device_ChannelSettings;
            btTestDevice.BLEDeviceStruct.BT_DeviceSettings = bt_device_table;    

            return btTestDevice;

        }
    }
}
