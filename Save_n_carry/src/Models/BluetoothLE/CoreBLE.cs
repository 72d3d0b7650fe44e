using Plugin.BluetoothLE;
using Plugin.BLE_ProductDefines;
using Save_n_carry.Models.BTDatabase;
using Save_n_carry.Models.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.OS_Version;

namespace Save_n_carry.Models.BluetoothLE
{
    public static class CoreBLE
    {
        public static IAdapter BLEAdapter = CrossBleAdapter.Current;

        private static AdapterStatus adapterStatus { get; set; } = AdapterStatus.Unknown;
        public static bool BLEActivatedAndReady = false; // <-- Ist gefuellt durch MonitorAdapterState()
        public static bool BLEMonitorSubscribed = false; // <-- Ist gefuellt durch MonitorAdapterState()

        public static bool BLESettingsOpen { get; private set; } = false;

        public enum BLETranmissionSpeeds { HighSpeed = 30, LowSpeed = 120 };

        #region Events
        public static event EventHandler ScanResultEvent;
        public static event EventHandler ScanStateChanged;

        public static event EventHandler PairedDevicesChanged;
        public static event EventHandler BLEAdapterStateChanged;


        #endregion

        #region Scan Timer
        public static TimeSpan ScanDuration = TimeSpan.FromSeconds(1); // <-- Vorsicht! Kein Wert unter 2 Sekunden einstellen, dann wird der Scan nicht gefunden! :((
        private static int TimerCountResetValue = 60;

        public static bool IsPeriodicScan { get; set; } = false;
        #endregion

        #region private Fields Properties
        private static int TimerCount { get; set; } = TimerCountResetValue;
        private static CancelableTimer ScanTimer { get; set; } = new CancelableTimer(ScanDuration);
        private static bool IsScanning { get; set; } = false;
        private static BLEDisposables BLEDisposeItems { get; set; }
        private static IDisposable Scan { get; set; }
        private static IDisposable BLEStatusChanged { get; set; }

        #endregion

        #region Methods

        #region Scan functions
        /// <summary>
        /// Starts the Scanning Process and subscribes to the 
        /// </summary>
        public static async void ScanForDevices()
        {
            if (CrossOS_Version.Current.IsSimulator)
            {
                return;
            }

            await PermissionClass.RequestBluetoothPermission();

            /// Check due to doubled Scan
            if (IsBLEAdpaterScanning()) /// Little Check-Up
            {
                return; /// This may cause further problems, but this we will see :)
            }

            CheckAndInitBLEScanDispoable();

            // Removing the handler before adding it keeps exactly one subscription, however often
            // a scan is started.
            ScanTimer.TimerElapsedEvent -= ScanTimerElapsed;    //*<-- avoid multiple subscription*/
            ScanTimer.TimerElapsedEvent += ScanTimerElapsed;

            // The adapter is checked only if it is not ready and no monitor has been subscribed
            // yet. Once subscribed, later calls rely on the callback to update
            // BLEActivatedAndReady.
            if (!BLEActivatedAndReady && !BLEMonitorSubscribed)
            {
                if (!await MonitorAdapterStateAsync())
                {
                    return; /// <-- BLE not ready to Start
                }
            }

            //Exception Opens here!! Adapter state does not change fast enogth
            await Task.Delay(500); /// Pragmatic Solution because Bluetooth Robot needs some time. 

            try
            {
                /// Double check of double checkat the End 
                if (IsBLEAdpaterScanning()) /// Another doubled check to prevent fail
                {
                    return;
                }

                BLEDisposables BLEDispoableItems = BLEDisposeItems;
                IObservable<IScanResult> scan = CrossBleAdapter.Current.Scan(new ScanConfig { ScanType = BleScanType.LowLatency }); // scan constantly
                BLEDispoableItems.AddDisposableItem(scan.Subscribe(scanResult =>       /// <-- IScanResult is the Data we get via Bluethooth
                {

                    // With no subscribers, the scan is stopped at the first result instead of
                    // running on unobserved.
                    if (ScanResultEvent == null)
                    {
                        /// Stop immedeatly all further Scancalls
                        CoreBLE.StopScan();
                        return;
                        /// if nobody subscribed any further call will produced to low signal quality issues when Large Number of BLE-Devices are i range
                    }

                    ScanResultEvent?.Invoke(scanResult, EventArgs.Empty);

                }, scanError => { }));

                IsScanning = true;

            }
            catch (Exception)
            {
            }

            //start the timeout timer
            ScanTimer.timespan = ScanDuration;
            // The timer runs in every case, even if the subscription threw and IsScanning stayed
            // false. In that case the elapsed handler just returns.
            ScanTimer.Start(false);
            ScanStateChanged?.Invoke(IsScanning, EventArgs.Empty);
        }

        /// <summary>
        /// Delegate of Elasped Event --> _ then be executed when Timer Runs down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ScanTimerElapsed(object sender, EventArgs e)
        {
            if (!IsScanning)
            {
                return;
            }

            if (IsPeriodicScan)
            {
                // Restart to periodic scanning.
                ScanTimer.Restart(false);
                //Normale Scanvorgaenge benoetigen einen Timeout
                return;
            }
            else
            {
                // A non-periodic scan restarts the timer TimerCount times before it stops. With
                // the 1 second duration and a reset value of 60, that is about 61 seconds in
                // total.
                if (TimerCount > 0)
                {
                    TimerCount--;
                    ScanTimer.Restart(false);

                    //Normale Scanvorgaenge benoetigen einen Timeout
                    return;
                }
                else
                {
                    // The counter is reset before stopping, so the next scan gets the full count
                    // again.
                    TimerCount = TimerCountResetValue;

                }
            }

            StopScan();
        }
        /// <summary>
        /// Simple Check if BLE Module is busy
        /// </summary>
        /// <returns></returns>
        public static bool IsBLEAdpaterScanning()
        {
            if (CrossOS_Version.Current.IsSimulator)
            {
                return false;
            }
            return CrossBleAdapter.Current.IsScanning;
        }

        /// <summary>
        /// Stops Scan Procress and disposes Scan Objects
        /// </summary>
        private static void StopCurrentScanProcess()
        {
            if (CrossOS_Version.Current.IsSimulator)
            {
                return;
            }

            CrossBleAdapter.Current.StopScan();

            IsScanning = false;
            TimerCount = TimerCountResetValue;
            ScanTimer.Stop();
            ScanStateChanged?.Invoke(IsBLEAdpaterScanning(), EventArgs.Empty);

            // The disposables are disposed here. CheckAndInitBLEScanDispoable creates a new set
            // before the next scan subscribes.
            BLEDisposeItems?.Dispose();

        }

        /// <summary>
        /// Should be treated to do maintanence on BLE Proceces --> After this call <code>ScanForDevices()</code> places new BLEDeviceDataList if found
        /// </summary>
        public static void StopScan()
        {
            StopCurrentScanProcess();

        }
        /// <summary>
        /// Should be used to stp a Periodic scan and does exacty the same as <seealso cref="StopScan()"/>
        /// </summary>
        public static void StopPeriodicScan()
        {
            IsPeriodicScan = false;
            StopCurrentScanProcess();
        }

        /// <summary>
        /// Sets new Time in seconds how long a scan should be run before process stops
        /// </summary>
        /// <param name="newTime"></param>
        public static void SetNewScanDuration(TimeSpan newTime)
        {
            ScanTimer.timespan = newTime;
        }
        #endregion

        /// <summary>
        /// Static Extension to monitor Global BLE-Radio Status live
        /// </summary>
        /// <returns></returns>
        public static async Task<bool> MonitorAdapterStateAsync()
        {
            if (CrossOS_Version.Current.IsSimulator)
            {
                return false;
            }

            if (BLEAdapter != null)
            {
                await PermissionClass.RequestBluetoothPermission();

                BLEActivatedAndReady = CheckAdapterState(BLEAdapter.Status);
                if (!BLEMonitorSubscribed)
                {
                    // The subscription is made only once per app run, guarded by
                    // BLEMonitorSubscribed. If the adapter is not ready, settings are opened and
                    // no state change event is raised.
                    BLEStatusChanged = BLEAdapter.WhenStatusChanged().Subscribe(AdapterState =>
                            {
                                bool AdapterStatus = CheckAdapterState(AdapterState);
                                if (!AdapterStatus)
                                {
                                    OpenSettings();
                                    adapterStatus = AdapterState;
                                    BLEActivatedAndReady = AdapterStatus;
                                    return;
                                }

                                // BLEAdapterStateChanged fires only for a ready status that
                                // differs from the last one stored.
                                if (adapterStatus != AdapterState)
                                {
                                    adapterStatus = AdapterState;
                                    BLEActivatedAndReady = AdapterStatus;
                                    BLEAdapterStateChanged?.Invoke(BLEActivatedAndReady, EventArgs.Empty);
                                }
                            });
                    BLEMonitorSubscribed = true;

                    // this waits for the result to come back
                    CancellationTokenSource cts = new CancellationTokenSource();
                    cts.CancelAfter(TimeSpan.FromSeconds(2));

                    await Task.Factory.StartNew(() =>
                    {
                        // This loop busy-waits on a pool thread for up to two seconds, until the
                        // status callback sets BLEActivatedAndReady. It does not block the
                        // caller's thread.
                        while (!cts.Token.IsCancellationRequested && !BLEActivatedAndReady)
                        {
                            // wait....

                        }
                    }, cts.Token);
                }
            }
            /// pleacholder in case of adapter is not found
            return BLEActivatedAndReady;
        }

        public static BLEDeviceStruct DecodeAdvertisingData(IDevice BLEDevice, string DeviceName, List<byte> Advertisingdata)
        {
            BLEDeviceStruct DecodedData = new BLEDeviceStruct();

            try
            {
                DecodedData.DeviceName = DeviceName;
                // The mask 0xFF >> 1 equals 0x7F, so the top bit of byte 2 is dropped. For
                // example, 0x85 gives OEM_ID 5.
                DecodedData.OEM_ID = Advertisingdata.ElementAt(2) & (0xFF >> 1);
                DecodedData.DeviceType = Advertisingdata.ElementAt(3);
                DecodedData.Device_ID = Advertisingdata.ElementAt(4);

                try
                {
                    // This removes the first five header bytes so the decoder sees only the
                    // payload. With fewer than five bytes it throws, and the catch below returns
                    // without a MacAdress.
                    Advertisingdata.RemoveRange(0, 5);

                    if (Advertisingdata.Count > 0)
                    {
                        AdvertisingResultClasses.DecodedHybridDeviceType ResultHybridDeviceType = AdvertisingDecoderClass.DecodeDeviceTypeDataFromAdvertising(Advertisingdata);

                        // A channel ID of 0 means the payload carries hybrid device type data. Any
                        // other value is decoded as channel state instead.
                        if (ResultHybridDeviceType.DecodedDataFromChannel_ID == 0)
                        {
                            DecodedData.Hybrid_DeviceType_ID = (int)ResultHybridDeviceType.DeviceType;
                            switch (ResultHybridDeviceType.DeviceType)
                            {
                                case BLEProductDefines.en_Hybrid_DeviceType.en_Hybrid_DeviceType_SC_Clock_30:
                                    AdvertisingResultClasses.ClockTypes_SC ClocktypeSC = (AdvertisingResultClasses.ClockTypes_SC)ResultHybridDeviceType.ClockType;
                                    DecodedData.Hybrid_ClockType = (int)ClocktypeSC.ClockType;
                                    break;
                                case BLEProductDefines.en_Hybrid_DeviceType.en_Hybrid_DeviceType_ReminderClock_5:
                                    AdvertisingResultClasses.ClockTypes_RC ClocktypeRC = (AdvertisingResultClasses.ClockTypes_RC)ResultHybridDeviceType.ClockType;
                                    DecodedData.Hybrid_ClockType = (int)ClocktypeRC.ClockType;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            DecodedData.ChannelState = AdvertisingDecoderClass.DecodeChannelFunctionFromAdvertising(Advertisingdata);
                        }
                    }
                }
                catch
                {
                    /// No more data available in Advertising-Block
                    /// Use default device adress
                    return DecodedData;
                }
                DecodedData.MacAdress = GetMacAdressFromNativeDevice(BLEDevice);

            }
            catch (Exception)
            {
            }

            // This check runs even when decoding failed, because the outer catch swallows the
            // exception. DeviceName must not be null here, or Contains throws.
            if (DeviceName.Contains("DSNR") || DeviceName.Contains("DfuTarg") || DeviceName.Contains("dfu")) // <-- Need to discus, maybe better to check OEM-ID equals 5 AND 103 :)
            {
                DecodedData.IsDeviceInBootloaderState = true;
            }

            DecodedData.BLEDevice = BLEDevice; // <-- pin Reference to IDevice for Dematiralization and passing through the app

            return DecodedData;
        }

        public static string GetMacAdressFromNativeDevice(IDevice bLEDevice)
        {
            switch (Models.Project.OEMModel.AppOs)
            {
                case OSEnumClass.OSEnum.Android:
                    return bLEDevice.NativeDevice.ToString();
                case OSEnumClass.OSEnum.iOS:
                    // On iOS the address is taken from the second comma-separated part of the
                    // native ToString text. This throws if that text has fewer than two parts.
                    return bLEDevice.NativeDevice.ToString().Split(',').ElementAt(1).Replace(" identifier = ", "");
                default:
                    return null;
            }
        }

        public static string GetDFUNameFromNativeDevice(IDevice bLEDevice)
        {
            switch (Models.Project.OEMModel.AppOs)
            {
                case OSEnumClass.OSEnum.Android:
                    return bLEDevice.Name;
                case OSEnumClass.OSEnum.iOS:
                    // On iOS the name is taken from the third comma-separated part of the native
                    // ToString text.
                    return bLEDevice.NativeDevice.ToString().Split(',').ElementAt(2).Replace(" name = ", "");
                default:
                    return null;
            }
        }
        public static async Task<bool> ScanUntilDeviceFound(string DeviceName, bool IsPeriodic = false)
        {

            // Any running scan is stopped first, so this scan replaces it rather than being
            // skipped as in ScanForDevices.
            if (IsBLEAdpaterScanning())
            {
                StopScan();
            }
            CheckAndInitBLEScanDispoable();

            ScanTimer.TimerElapsedEvent -= ScanTimerElapsed;    /// <-- avoid multiple subscription
            ScanTimer.TimerElapsedEvent += ScanTimerElapsed;

            if (!BLEActivatedAndReady && !BLEMonitorSubscribed)
            {
                if (!await MonitorAdapterStateAsync())
                {
                    return false; /// <-- BLE not ready to Start
                }
            }

            BLEDisposeItems.AddDisposableItem(CrossBleAdapter.Current.ScanUntilDeviceFound(DeviceName).Subscribe(scanResult =>
            {

                if (ScanResultEvent == null)
                {
                    /// We have to Check here if already scanned devices are still alive!
                    /// Stop immedeatly all further Scancalls
                    StopScan();
                    return;
                    /// if nobody subscribed any further call will produced to low signal quality issues when Large Number of BLE-Devices are i range

                }

                ScanResultEvent?.Invoke(scanResult, EventArgs.Empty);

            }, scanError => { }));
            IsScanning = true;
            IsPeriodicScan = IsPeriodic;


            ScanStateChanged?.Invoke(true, EventArgs.Empty);

            //start the timeout timer
            ScanTimer.timespan = ScanDuration;
            // The periodic flag is passed on to the timer, and IsPeriodicScan is set above. The
            // elapsed handler then restarts without counting down.
            ScanTimer.Start(IsPeriodic);

            return true;

        }
        public static bool CheckAdapterState(AdapterStatus AdapterState)
        {
            bool BLEState = false;
            switch (AdapterState)
            {
                case AdapterStatus.PoweredOn: // The local adapter is powered on and ready to scan/connect to devices
                    BLEState = true;
                    break;
                case AdapterStatus.PoweredOff: // The local adapter has been powered off
                    BLEState = false;
                    break;
                case AdapterStatus.Unknown: // The state of the local adapter is unknown
                case AdapterStatus.Unauthorized: // The application is not authorized to use the local adapter
                case AdapterStatus.Unsupported: // Bluetooth LE is unsupported (not available) on the local device
                default:
                    BLEState = false;
                    break;
            }

            return BLEState;
        }

        public static bool OpenSettings()
        {
            if (CrossBleAdapter.Current.CanOpenSettings() && !BLESettingsOpen)
            {
                CrossBleAdapter.Current.OpenSettings();
                BLESettingsOpen = true;
                return true;
            }
            return false;
        }

        public static void SetBLESettingsClosed()
        {
            BLESettingsOpen = false;
        }

        public static BLEDeviceStruct FilterScanResults(IScanResult ScanData, List<BT_Device_db.bt_device_table> ListOfKnownDevices, BLEDeviceStruct DeviceFilter = null, string BootloaderName = null)
        {
            /// Zur Info
            /// Bytearräy[0],[1] wird vom System mitgeliefert und dient der Identifikation des Herstellers
            /// Bytearräy[2] ist Element 0 un diesen Funktionen hier (PLATZHALTER)

            /// Get current available Data from advertising
            BLEDeviceStruct CurrentScannedDevice = new BLEDeviceStruct();


            IDevice Device = ScanData.Device;
            IAdvertisementData AdvertiseData = ScanData.AdvertisementData;

            Guid DeviceGuid = ScanData.Device.Uuid;

            string NativDevice = ScanData.Device.NativeDevice.ToString();



            string MacAdress = GetMacAdressFromNativeDevice(Device);


            string AdvertisedDeviceName = AdvertiseData.LocalName;

            // On iOS a null name rejects the device, and an empty name is replaced by the name
            // parsed from the native device.
            if (CrossOS_Version.Current.OS == OSEnumClass.OSEnum.iOS)
            {
                if (AdvertisedDeviceName == null)
                {
                    return new BLEDeviceStruct(); // <--Ignore devices without name
                }
                else if (AdvertisedDeviceName == "")
                {
                    AdvertisedDeviceName = GetDFUNameFromNativeDevice(Device);
                }

            }

            int ManufacturerID = 0;
            try
            {
                // This throws if ManufacturerData is null, and the device is then rejected with an
                // empty struct.
                ManufacturerID = GetManufacturerIDFromAdvertisingData(AdvertiseData.ManufacturerData);
            }
            catch (Exception)
            {
                /// With no Information about the device the following code would throw an exeption
                return new BLEDeviceStruct();
            }

            // Only the manufacturer ID accepted by CheckManufacturerID passes. All others return
            // an empty struct.
            if (!CheckManufacturerID(ManufacturerID))
            {
                return CurrentScannedDevice;
            }

            if (AdvertisedDeviceName == null)
            {
                return CurrentScannedDevice;
            }


            // Copying to a list is needed because DecodeAdvertisingData removes bytes from its
            // list.
            List<byte> advertisingdataArray = AdvertiseData.ManufacturerData.ToList();


            CurrentScannedDevice = DecodeAdvertisingData(Device, AdvertisedDeviceName, advertisingdataArray);
            CurrentScannedDevice.MacAdress = MacAdress; /// Pin MAC-Adress to result

            /// Init ScanResult with Minimum-Data

            BLEDeviceStruct ScanResultDefault = new BLEDeviceStruct();
            // The fallback result carries only the channel state and MAC address. It is returned
            // for rejected or filtered-out devices.
            ScanResultDefault.ChannelState = CurrentScannedDevice.ChannelState;
            ScanResultDefault.MacAdress = CurrentScannedDevice.MacAdress;


            /// Prevent the further sorting procedure if a Bootloader Name is togive
            if (BootloaderName != null)
            {
                // A device whose name matches the bootloader name is returned at once, skipping
                // known-device lookup and all filters.
                if (CurrentScannedDevice.DeviceName.Equals(BootloaderName))
                {
                    return CurrentScannedDevice;
                }
            }



            // BLEDevice is set only after decoding finishes, so null here means
            // DecodeAdvertisingData returned early.
            if (CurrentScannedDevice.BLEDevice == null)
            {
                return ScanResultDefault;
            }


            /// Check if Device is Known to BT-DB an if "Global BLE Tranmission Speed" is set
            if (BTKonfiguration.CheckIfDeviceIsKnown(CurrentScannedDevice.BLEDevice, CurrentScannedDevice.MacAdress, ListOfKnownDevices))
            {
                CurrentScannedDevice = BTKonfiguration.GetDeviceKonfiguration(CurrentScannedDevice, ListOfKnownDevices);
            }

            CurrentScannedDevice.DeviceBackgroundColor = SetDeviceColor(CurrentScannedDevice);

            // --> The device does not know this state and sends no know star command, so we need to handle this Problem with renaming it :)
            BLEDeviceStruct structUnconfigured = CheckIfUnconfigured(CurrentScannedDevice);
            CurrentScannedDevice.IsUnconfigurated = structUnconfigured.IsUnconfigurated;
            CurrentScannedDevice.DeviceName = structUnconfigured.DeviceName;

            CurrentScannedDevice.IsDeviceInBootloaderState = CheckIfInBootloaderMode(CurrentScannedDevice, AdvertisedDeviceName);

            // Saver-N-Carry is not our Device -> Return empty Data
            if (CurrentScannedDevice.OEM_ID == (int)Plugin.BLE_ProductDefines.BLEProductDefines.E_OEM_ID.en_OEM_Generic_SunProCZ)
            {
                return ScanResultDefault;
            }

            // Hama Speichstick is not our Device -> Return empty Data (DeviceType for Pools & Accu-driven Devices)
            if (CurrentScannedDevice.OEM_ID == (int)Plugin.BLE_ProductDefines.BLEProductDefines.E_OEM_ID.en_OEM_Hama)
            {
                return ScanResultDefault;
            }


            string SettingsString = string.Empty;
            if (CurrentScannedDevice.DeviceType == (int)BLEProductDefines.en_DeviceType.Hybrid_Device)
            {


                BLEProductDefines.en_Hybrid_DeviceType DeviceTypeID = (BLEProductDefines.en_Hybrid_DeviceType)CurrentScannedDevice.Hybrid_DeviceType_ID;
                var ClockType = string.Empty;
                List<string> SplittedSettingsString = new List<string>();

                SettingsString = $"Hybridsettings:\n";

                switch (DeviceTypeID)
                {
                    case BLEProductDefines.en_Hybrid_DeviceType.en_Hybrid_DeviceType_Clock_4:
                        ClockType = $"{CurrentScannedDevice.Hybrid_ClockType}";
                        break;
                    case BLEProductDefines.en_Hybrid_DeviceType.en_Hybrid_DeviceType_ReminderClock_5:
                        ClockType = $"{(BLEProductDefines.en_Hybrid_ClockType_RC)CurrentScannedDevice.Hybrid_ClockType}";
                        break;
                    case BLEProductDefines.en_Hybrid_DeviceType.en_Hybrid_DeviceType_SC_Clock_30:
                        ClockType = $"{(BLEProductDefines.en_Hybrid_ClockType_SC)CurrentScannedDevice.Hybrid_ClockType}";
                        break;
                    default:
                        ClockType = "Unbekannt";
                        break;
                }

                SplittedSettingsString.Add($"Hybrid-Type: {DeviceTypeID}\n");
                SplittedSettingsString.Add($"Hybrid-ID: {ClockType}\n");
                SettingsString += string.Join("", SplittedSettingsString);
            }
            ///Is app Started with Bootloader Extension?
            if (DeviceFilter != null)
            {
                // When a filter is given, Device_ID and DeviceType must both match first. Later
                // checks refine only hybrid devices.
                if (CurrentScannedDevice.Device_ID != DeviceFilter.Device_ID || CurrentScannedDevice.DeviceType != DeviceFilter.DeviceType)
                    return ScanResultDefault; // Case 1 --> Default Device Found --> Wrong Device found

                if (CurrentScannedDevice.DeviceType == (int)BLEProductDefines.en_DeviceType.Hybrid_Device)
                {
                    if (!CurrentScannedDevice.IsUnconfigurated)
                    {
                        if (CurrentScannedDevice.Hybrid_DeviceType_ID != DeviceFilter.Hybrid_DeviceType_ID)
                            return ScanResultDefault; // Case 3 --> Hybrid Device Found --> Wrong Clock Found
                    }
                    else
                    {
                        if (CurrentScannedDevice.IsUnconfigurated)
                        {

                            return CurrentScannedDevice;
                        }
                        else if (CurrentScannedDevice.Device_ID != DeviceFilter.Device_ID ||
                            CurrentScannedDevice.Hybrid_ClockType != DeviceFilter.Hybrid_ClockType ||
                            CurrentScannedDevice.Hybrid_DeviceType_ID != DeviceFilter.Hybrid_DeviceType_ID)
                        {
                            return ScanResultDefault;

                        }
                    }

                }
                else
                {
                    if (CurrentScannedDevice.Device_ID != DeviceFilter.Device_ID)
                        return ScanResultDefault; // Case 2 --> PC-Navi found --> Wrong Number Found
                }

            }

            // A hybrid device with both hybrid fields at -1 was never decoded and is dropped,
            // unless it is in bootloader state.
            if (CurrentScannedDevice.DeviceType == (int)BLEProductDefines.en_DeviceType.Hybrid_Device)
            {
                if (CurrentScannedDevice.IsUnconfigurated)
                {
                    return CurrentScannedDevice;
                }

                if (CurrentScannedDevice.Hybrid_ClockType == -1 && CurrentScannedDevice.Hybrid_DeviceType_ID == -1 && !CurrentScannedDevice.IsDeviceInBootloaderState)
                {
                    return ScanResultDefault;
                }
            }

            ///set return as current Scanned Device
            ///                    vvvvvvvvv
            ScanResultDefault = CurrentScannedDevice;



            /// Eval Data
            ScanResultDefault.DeviceRssi = ScanData.Rssi;



            return ScanResultDefault;
        }

        private static int GetManufacturerIDFromAdvertisingData(byte[] manufacturerData)
        {
            /// Init ID
            int ID = 0;
            /// Check if Data is available for max bitshift of 8 (== 2 bytes)
            if (manufacturerData.Count() > (1 * 8 / 4))
            {
                //Get Manufacturer ID from advertising
                ID = manufacturerData.ElementAt(1) << 8;
                ID |= manufacturerData.ElementAt(0);
            }

            /// returns 0 if no Manufacturer is known
            return ID;
        }
        private static bool CheckManufacturerID(int ID)
        {
            bool ret = false;

            if (ID == (int)BLEProductDefines.E_Manufacturer_ID.en_Manufacturer_ID_1586)
            {
                ret = true;
            }
            return ret;
        }

        private static Xamarin.Forms.Color SetDeviceColor(BLEDeviceStruct currentScannedDevice)
        {

            if (currentScannedDevice.IsDeviceKnown)
            {
                currentScannedDevice.DeviceBackgroundColor = Xamarin.Forms.Color.LightGreen;
            }
            else
            {
                currentScannedDevice.DeviceBackgroundColor = Xamarin.Forms.Color.LightGray;
            }

            // This always ends as Transparent, whatever the known state set above.
            currentScannedDevice.DeviceBackgroundColor = Xamarin.Forms.Color.Transparent; // DBG for unifying appearance of devices in Frontend

            return currentScannedDevice.DeviceBackgroundColor;
        }

        private static bool CheckIfInBootloaderMode(BLEDeviceStruct currentScannedDevice, string DeviceName)
        {
            if (DeviceName.Contains("DSNR") || DeviceName.Contains("DfuTarg") || DeviceName.Contains("dfu")) // <-- Need to discus, maybe better to check OEM-ID equals 5 AND 103 :)
            {

                currentScannedDevice.IsDeviceInBootloaderState = true;
            }
            return currentScannedDevice.IsDeviceInBootloaderState;
        }

        private static BLEDeviceStruct CheckIfUnconfigured(BLEDeviceStruct currentScannedDevice)
        {
            if (currentScannedDevice.DeviceType == (int)BLEProductDefines.en_DeviceType.Hybrid_Device)
            {
                // A hybrid device counts as unconfigured when Device_ID is 0, 1 or 2 and
                // Hybrid_DeviceType_ID is 0.
                if (currentScannedDevice.Device_ID == 0 || currentScannedDevice.Device_ID == 1 || currentScannedDevice.Device_ID == 2)
                {
                    if (currentScannedDevice.Hybrid_DeviceType_ID == 0)
                    {
                        currentScannedDevice.IsUnconfigurated = true;
                        currentScannedDevice.DeviceName = "**" + currentScannedDevice.DeviceName + "**";
                    }
                }

            }
            return currentScannedDevice;
        }
        /// <summary>
        /// A new disposables set is created when none exists or the old one was disposed by
        /// StopCurrentScanProcess.
        /// </summary>
        private static void CheckAndInitBLEScanDispoable()
        {
            /// Check if existing DisposeClass is already disposed or null
            if (BLEDisposeItems != null)
            {
                if (BLEDisposeItems.IsDisposed)
                {
                    BLEDisposeItems = new BLEDisposables();
                }
            }
            else
            {
                BLEDisposeItems = new BLEDisposables();
            }

        }

        #endregion
    }
}
