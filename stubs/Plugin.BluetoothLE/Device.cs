// Stand-in for Plugin.BluetoothLE (aritchie) in this build: the app's side of one peripheral. Everything that goes
// over the air (status changes, GATT results, notifications) is delivered in order on the device's own radio thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;

namespace Plugin.BluetoothLE
{
    internal class Device : IDevice
    {
        /// <summary>
        /// The ATT MTU of a new connection.
        /// </summary>
        const int DefaultMtu = 23;

        static readonly TimeSpan DiscoveryTime = TimeSpan.FromSeconds(1);
        bool servicesDiscovered;

        readonly Peripheral peripheral;
        readonly EventLoopScheduler radio = new EventLoopScheduler(start => new Thread(start) { IsBackground = true, Name = "BLE radio" });
        readonly Subject<ConnectionStatus> statusChanged = new Subject<ConnectionStatus>();
        readonly Subject<Tuple<Guid, byte[]>> notifications = new Subject<Tuple<Guid, byte[]>>();

        public Device(Peripheral peripheral)
        {
            this.peripheral = peripheral;
        }

        public object NativeDevice => peripheral.Address;
        public string Name => peripheral.Name;

        /// <summary>
        /// As on Android: the MAC address in the last 6 bytes.
        /// </summary>
        public Guid Uuid => Guid.Parse("00000000-0000-0000-0000-" + peripheral.Address.Replace(":", ""));

        public ConnectionStatus Status { get; private set; } = ConnectionStatus.Disconnected;
        public int MtuSize { get; private set; } = DefaultMtu;

        public void Connect() => radio.Schedule(() =>
        {
            if (Status != ConnectionStatus.Disconnected)
                return;
            SetStatus(ConnectionStatus.Connecting);
            if (CrossBleAdapter.Peripherals.Contains(peripheral))
                SetConnected();
        });

        public void CancelConnection() => radio.Schedule(() =>
        {
            if (Status == ConnectionStatus.Disconnected)
                return;
            bool wasConnected = Status == ConnectionStatus.Connected;
            SetStatus(ConnectionStatus.Disconnected);
            if (wasConnected)
                peripheral.OnConnectionChanged(false);
        });

        public IObservable<ConnectionStatus> WhenStatusChanged() => Observable.Defer(() => statusChanged.StartWith(Status));

        /// <summary>
        /// As on a phone, the first service discovery of a connection takes a while; later ones answer from what it found.
        /// </summary>
        public IObservable<IGattService> DiscoverServices()
            => Observable.Timer(servicesDiscovered ? TimeSpan.Zero : DiscoveryTime, radio).SelectMany(_ => Gatt(() =>
            {
                servicesDiscovered = true;
                return peripheral.Services.Select(s => (IGattService)new GattService(this, s.Key, s.Value));
            }));

        public IObservable<IGattService> GetKnownService(Guid serviceUuid)
            => DiscoverServices().Where(s => s.Uuid == serviceUuid).Take(1);

        public IObservable<int> RequestMtu(int size) => Gatt(() =>
        {
            MtuSize = Math.Min(size, peripheral.Mtu);
            return new[] { MtuSize };
        });

        /// <summary>
        /// The peripheral came in range: a pending Connect completes.
        /// </summary>
        internal void CameInRange() => radio.Schedule(() =>
        {
            if (Status == ConnectionStatus.Connecting)
                SetConnected();
        });

        /// <summary>
        /// The link broke (out of range, or the peripheral ended it).
        /// </summary>
        internal void LinkLost() => radio.Schedule(() =>
        {
            if (Status != ConnectionStatus.Connected)
                return;
            SetStatus(ConnectionStatus.Disconnected);
            peripheral.OnConnectionChanged(false);
        });

        internal void Notify(Guid characteristic, byte[] data)
        {
            byte[] sent = (byte[])data.Clone();
            radio.Schedule(() =>
            {
                if (Status == ConnectionStatus.Connected)
                    notifications.OnNext(Tuple.Create(characteristic, sent));
            });
        }

        /// <summary>
        /// The notifications on a characteristic until the connection ends.
        /// </summary>
        internal IObservable<byte[]> WhenNotificationReceived(Guid characteristic) => notifications
            .Where(n => n.Item1 == characteristic)
            .Select(n => n.Item2)
            .TakeUntil(statusChanged.Where(s => s == ConnectionStatus.Disconnected));

        internal byte[] Read(Guid characteristic) => peripheral.Read(characteristic);

        internal void Write(Guid characteristic, byte[] data) => peripheral.Write(characteristic, (byte[])data.Clone());

        /// <summary>
        /// Runs a GATT operation over the connection: its results, then completion, or the error of the peripheral.
        /// </summary>
        internal IObservable<T> Gatt<T>(Func<IEnumerable<T>> operation) => Observable.Create<T>(observer => radio.Schedule(() =>
        {
            if (Status != ConnectionStatus.Connected)
            {
                observer.OnError(new InvalidOperationException("The device is not connected"));
                return;
            }
            List<T> results;
            try
            {
                results = operation().ToList();
            }
            catch (Exception ex)
            {
                observer.OnError(ex);
                return;
            }
            foreach (T result in results)
                observer.OnNext(result);
            observer.OnCompleted();
        }));

        void SetConnected()
        {
            MtuSize = DefaultMtu;
            servicesDiscovered = false;
            SetStatus(ConnectionStatus.Connected);
            peripheral.OnConnectionChanged(true);
        }

        void SetStatus(ConnectionStatus status)
        {
            Status = status;
            statusChanged.OnNext(status);
        }
    }

    internal class GattService : IGattService
    {
        readonly Device device;
        readonly Guid[] characteristics;

        public GattService(Device device, Guid uuid, Guid[] characteristics)
        {
            this.device = device;
            this.characteristics = characteristics;
            Uuid = uuid;
        }

        public IDevice Device => device;
        public Guid Uuid { get; }

        public IObservable<IGattCharacteristic> DiscoverCharacteristics()
            => device.Gatt(() => characteristics.Select(c => (IGattCharacteristic)new GattCharacteristic(device, this, c)));
    }

    internal class GattCharacteristic : IGattCharacteristic
    {
        readonly Device device;

        public GattCharacteristic(Device device, IGattService service, Guid uuid)
        {
            this.device = device;
            Service = service;
            Uuid = uuid;
        }

        public IGattService Service { get; }
        public Guid Uuid { get; }

        public IObservable<CharacteristicGattResult> Read()
            => device.Gatt(() => new[] { new CharacteristicGattResult(this, device.Read(Uuid)) });

        public IObservable<CharacteristicGattResult> Write(byte[] value) => device.Gatt(() =>
        {
            device.Write(Uuid, value);
            return new[] { new CharacteristicGattResult(this, value) };
        });

        /// <summary>
        /// Goes the same way as Write; only the peripheral's acknowledgement is not waited for on air.
        /// </summary>
        public IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value) => Write(value);

        public IObservable<CharacteristicGattResult> WhenNotificationReceived()
            => device.WhenNotificationReceived(Uuid).Select(data => new CharacteristicGattResult(this, data));
    }
}
