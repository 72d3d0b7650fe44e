/*
 * Declares property-only interfaces for decoded Bluetooth LE advertising data: one exposes a
 * hybrid device type, two expose a decoded channel ID.
 */
using Plugin.BluetoothLE;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.BluetoothLE;
using static Save_n_carry.Models.BluetoothLE.AdvertisingResultClasses;
using System;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Timers;
using Xamarin.Forms;
using static Plugin.Clocks.ClockPosMethods;



namespace Save_n_carry.Interfaces.AdvertisingInterfaces
{
    public interface IDeviceClockType 
    {
        BLEProductDefines.en_Hybrid_DeviceType DeviceType { get; set; }


    }

    public interface IDecodedAdvertisingClockType
    {
        Int32 DecodedDataFromChannel_ID { get; set; }
        

    }

    public interface IDecodedAdvertisingChannelData
    {
        Int32 DecodedDataFromChannel_ID { get; set; }
        /// <summary>
        /// The channel interface adds the channel function; both ID properties share a name, so one
        /// implementation can serve both interfaces.
        /// </summary>
        en_ChannelFunction function { get; set; }
        

    }
}
