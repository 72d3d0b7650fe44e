/*
 * Wraps the shared BLE adapter in two static events, forwarding adapter status changes and scan
 * results with the payload as sender and empty event args. InitCoreBLEDevice keeps its status
 * subscription in DisposableItems, which DisposeCoreBLE disposes. The scan subscription is held
 * separately in ScanDisposable.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Plugin.BluetoothLE;

namespace Save_n_carry.Models.BaseClasses.Bluetooth
{
    public static class CoreBLE
    {
        #region EventHandling

        public static event EventHandler ScanResultEvent;
        public static event EventHandler BLEAdapaterStateEvent;

        #endregion

        #region prop

        public static IDisposable ScanDisposable { get; private set; }

        #endregion

        #region public methods

        public static void InitCoreBLEDevice() => DisposableItems.Add(CrossBleAdapter.Current.WhenStatusChanged().Subscribe(adapterState => BLEAdapaterStateEvent?.Invoke(adapterState, EventArgs.Empty)));

        public static void ScanForBLEDevices()
        {
            if (IsAdapterAlreadyScanning()) return;

            // Each result raises ScanResultEvent. Scan errors go to an empty handler, so no
            // listener is told about them.
            ScanDisposable = CrossBleAdapter.Current.Scan().Subscribe(scanResult =>
            {
                ScanResultEvent?.Invoke(scanResult, EventArgs.Empty);
            }, scanError => { });
        }

        public static bool IsAdapterAlreadyScanning() => CrossBleAdapter.Current.IsScanning;

        public static void StopCurrentScan()
        {
            // Disposes the scan subscription only while the adapter reports that it is scanning.
            if (!IsAdapterAlreadyScanning()) return;

            ScanDisposable.Dispose();
        }

        public static void DisposeCoreBLE() => DisposableItems.ForEach(item => item.Dispose());

        #endregion

        #region disposables

        public static List<IDisposable> DisposableItems { get; private set; } = new List<IDisposable>();

        #endregion
    }
}
