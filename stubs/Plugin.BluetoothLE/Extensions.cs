// Stand-in for Plugin.BluetoothLE (aritchie) in this build: the extension methods the app calls.
using System;
using System.Reactive.Linq;

namespace Plugin.BluetoothLE
{
    public static class Extensions
    {
        /// <summary>
        /// The stand-in radio has no settings screen to open.
        /// </summary>
        public static bool CanOpenSettings(this IAdapter adapter) => false;

        public static bool IsConnected(this IDevice device) => device.Status == ConnectionStatus.Connected;

        public static IObservable<IDevice> ScanUntilDeviceFound(this IAdapter adapter, string deviceName)
            => adapter.Scan().Where(x => x.Device.Name == deviceName).Select(x => x.Device).Take(1);

        /// <summary>
        /// Turns notifications on and gives each one, until the subscription is disposed.
        /// </summary>
        /// <param name="useIndicationIfAvailable">Indications and notifications arrive alike here.</param>
        /// <param name="autoCleanup">Here they stop with the subscription (or the connection) either way.</param>
        public static IObservable<CharacteristicGattResult> RegisterAndNotify(this IGattCharacteristic characteristic, bool useIndicationIfAvailable = false, bool autoCleanup = true)
            => characteristic.WhenNotificationReceived();
    }
}
