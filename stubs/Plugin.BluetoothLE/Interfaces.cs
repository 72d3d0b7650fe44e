// Stand-in for Plugin.BluetoothLE (aritchie) in this build: the interfaces and result types the app uses.
using System;

namespace Plugin.BluetoothLE
{
    public interface IAdapter
    {
        AdapterStatus Status { get; }
        bool IsScanning { get; }

        /// <summary>
        /// Reports each advertisement of every peripheral in range until the subscription is disposed or StopScan is called.
        /// </summary>
        IObservable<IScanResult> Scan(ScanConfig config = null);
        void StopScan();

        /// <summary>
        /// The current status at once, then every change.
        /// </summary>
        IObservable<AdapterStatus> WhenStatusChanged();
        void OpenSettings();
    }

    public interface IScanResult
    {
        IDevice Device { get; }
        int Rssi { get; }
        IAdvertisementData AdvertisementData { get; }
    }

    public interface IAdvertisementData
    {
        string LocalName { get; }

        /// <summary>
        /// The manufacturer specific data, the company id (2 bytes, low byte first) included.
        /// </summary>
        byte[] ManufacturerData { get; }
        Guid[] ServiceUuids { get; }
    }

    public interface IDevice
    {
        /// <summary>
        /// As on Android: its ToString() is the device's MAC address.
        /// </summary>
        object NativeDevice { get; }
        string Name { get; }
        Guid Uuid { get; }
        ConnectionStatus Status { get; }
        int MtuSize { get; }

        /// <summary>
        /// Connects now when the peripheral is in range, else as soon as it comes in range (until CancelConnection).
        /// </summary>
        void Connect();
        void CancelConnection();
        IObservable<ConnectionStatus> WhenStatusChanged();

        /// <summary>
        /// The services of the connected peripheral, then completes.
        /// </summary>
        IObservable<IGattService> DiscoverServices();
        IObservable<IGattService> GetKnownService(Guid serviceUuid);

        /// <summary>
        /// The MTU agreed with the peripheral (at most the requested size).
        /// </summary>
        IObservable<int> RequestMtu(int size);
    }

    public interface IGattService
    {
        IDevice Device { get; }
        Guid Uuid { get; }

        /// <summary>
        /// The characteristics of this service, then completes.
        /// </summary>
        IObservable<IGattCharacteristic> DiscoverCharacteristics();
    }

    public interface IGattCharacteristic
    {
        IGattService Service { get; }
        Guid Uuid { get; }

        IObservable<CharacteristicGattResult> Read();
        IObservable<CharacteristicGattResult> Write(byte[] value);
        IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value);

        /// <summary>
        /// The notifications the peripheral sends on this characteristic while subscribed.
        /// </summary>
        IObservable<CharacteristicGattResult> WhenNotificationReceived();
    }

    public class CharacteristicGattResult
    {
        public CharacteristicGattResult(IGattCharacteristic characteristic, byte[] data)
        {
            Characteristic = characteristic;
            Data = data;
        }

        public IGattCharacteristic Characteristic { get; }
        public byte[] Data { get; }
    }

    public class ScanConfig
    {
        public BleScanType ScanType { get; set; }
    }
}
