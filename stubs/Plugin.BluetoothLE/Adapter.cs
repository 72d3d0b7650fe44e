// Stand-in for Plugin.BluetoothLE (aritchie) in this build: the phone's radio, always on; a scan reports the
// advertisements of the peripherals in range (CrossBleAdapter.Peripherals), nothing else.
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Plugin.BluetoothLE
{
    internal class Adapter : IAdapter
    {
        /// <summary>
        /// How often a peripheral in range is seen advertising.
        /// </summary>
        static readonly TimeSpan AdvertisingInterval = TimeSpan.FromMilliseconds(500);

        readonly Subject<Unit> stopScan = new Subject<Unit>();

        public AdapterStatus Status => AdapterStatus.PoweredOn;

        public bool IsScanning { get; private set; }

        public IObservable<IScanResult> Scan(ScanConfig config = null) => Observable.Create<IScanResult>(observer =>
        {
            IsScanning = true;
            IDisposable advertisements = Observable.Timer(TimeSpan.Zero, AdvertisingInterval)
                .TakeUntil(stopScan)
                .SelectMany(_ => CrossBleAdapter.Peripherals.Where(p => p.IsAdvertising).Select(p => (IScanResult)new ScanResult(p)).ToList())
                .Subscribe(observer);
            return () =>
            {
                advertisements.Dispose();
                IsScanning = false;
            };
        });

        public void StopScan()
        {
            stopScan.OnNext(Unit.Default);
            IsScanning = false;
        }

        /// <summary>
        /// The radio is always on: its status once.
        /// </summary>
        public IObservable<AdapterStatus> WhenStatusChanged() => Observable.Return(Status);

        /// <summary>
        /// The stand-in radio has no settings screen (see Extensions.CanOpenSettings).
        /// </summary>
        public void OpenSettings()
        {
        }
    }

    /// <summary>
    /// One advertisement as the radio received it.
    /// </summary>
    internal class ScanResult : IScanResult, IAdvertisementData
    {
        public ScanResult(Peripheral peripheral)
        {
            Device = peripheral.Device;
            Rssi = peripheral.Rssi;
            LocalName = peripheral.Name;
            ManufacturerData = (byte[])peripheral.ManufacturerData?.Clone();
            ServiceUuids = peripheral.ServiceUuids;
        }

        public IDevice Device { get; }
        public int Rssi { get; }
        public IAdvertisementData AdvertisementData => this;
        public string LocalName { get; }
        public byte[] ManufacturerData { get; }
        public Guid[] ServiceUuids { get; }
    }
}
