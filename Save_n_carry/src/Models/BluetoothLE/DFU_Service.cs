/*
 * Runs a firmware update of a Bluetooth LE device through a DFU GATT service. It finds and
 * connects the device, sets the MTU, then streams a .dat and a .bin file as command and data
 * objects through a control-point and a packet characteristic. BLE callbacks store the discovered
 * characteristics on myBLEDevice and raise private events. The waiting methods hook those events
 * and spin on local flags with a timeout until the matching signal arrives. PerformDFU sets the
 * order: an optional switch into the bootloader under a random name, a rescan for that name, the
 * service wait, MTU setup and then the object transfers, while a timer copies progress fields to a
 * popup. Separate helpers pick the newest hash-verified package in the local DFU folder and decide
 * whether an update is allowed.
 */
using Plugin.Permissions;
using Plugin.BluetoothLE;
using Plugin.OS_Version;
using Plugin.Permissions.Abstractions;
using Save_n_carry.Views.BluetoothLE;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Plugin.BLE_ProductDefines.BLEProductDefines;

namespace Save_n_carry.Models.BluetoothLE
{
    public class DFU_Service
    {
        private Stopwatch stopwatch;

        #region Event section
        /// <summary>
        /// Raised when a RequestMtu reply arrives, with the reported MTU boxed as an int in the
        /// sender; SetNewMTU attaches the handler that reads it.
        /// </summary>
        private event EventHandler MTUChanged;
        /// <summary>
        /// Internal signals between BLE callbacks and waiting methods: the discovered events tell
        /// WaitForNeededServices which characteristics exist, and DFU_ControlPointSubscribedEvent
        /// hands each control-point notification's bytes to the response parser as the sender.
        /// </summary>
        private event EventHandler DFU_GattSubscribedEvent, DFU_PacketSubscribedEvent, DFU_ControlPointSubscribedEvent,
            DFU_DiscoveredEvent, DFU_DiscoveredControlPointEvent, DFU_DiscoveredPacketEvent, DFU_CanceledEvent;
        #endregion Event Section

        #region DFU Define IDs        

        /// <summary>
        /// DFU commands
        /// </summary>
        public enum DFU_Protocol
        {
            /// <summary>
            /// The opcode is the first byte of each control-point request; the response parser
            /// matches it again at index 1 of a reply.
            /// </summary>
            ProtocolVersion = 0x00,
            Create = 0x01,
            SetRPN = 0x02,
            CRC = 0x03,
            Execute = 0x04,
            Select = 0x06,
            MTUGet = 0x07,
            Write = 0x08,
            Ping = 0x09,
            HWVersion_Get = 0x0A,
            FWVersion_Get = 0x0B,
            Abort = 0x0C,
        }

        /// <summary>
        /// Bytes used by role; Success, Create and Command all equal 0x01, so they compare equal as
        /// values. Response (0x60) marks a control-point reply in its first byte.
        /// </summary>
        public enum DFU_Bytes
        {
            Response = 0x60,
            Success = 0x01,
            Create = 0x01,
            Command = 0x01,
            Select = 0x06,
            SET_RPN = 0x02,
            /// <summary>
            /// Evaluates to 0x03, so it differs from SET_RPN.
            /// </summary>
            RPN = 0x02 + 0x01,
        }

        /// <summary>
        /// DFU commands
        /// </summary>
        public enum DFU_ResultCodes
        {
            /// <summary>
            /// Status byte read at index 2 of a short reply to Create or Execute; only SUCCESS ends
            /// the wait, and every other code leaves it running until the timeout.
            /// </summary>
            INVALID = 0x00,
            SUCCESS = 0x01,
            CODE_NOT_SUPPORTED = 0x02,
            INVALID_PARAMTER = 0x03,
            INSUFFICENT_RESOURCES = 0x04,
            INVALID_OBJECT = 0x05,
            UNSUPPORTED_TYPE = 0x07,
            OPERATION_NOT_PERMITTED = 0x08,
            OPERATION_FAILED = 0x0A,
            EXT_ERROR = 0x0B,
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// The device being updated; a new instance replaces it whenever a scan connects, and the
        /// handlers are attached to that new instance.
        /// </summary>
        private BLEDevice myBLEDevice { get; set; }
        /// <summary>
        /// Name the bootloader is searched under; once set, PerformDFU scans for it and the cancel
        /// handler writes the abort.
        /// </summary>
        private string BootLoaderName { get;  set; }

        /// <summary>
        /// Folder searched for the first .dat and the first .bin file to send.
        /// </summary>
        private string DFUFolderPath {get;set;} = Models.Helper.StaticPaths.InternalDFU_Path;
        /// <summary>
        /// Starting MTU request; replaced by the negotiated value, or fixed to 183 on Android
        /// before the transfer. Each chunk size is MTUSize - 3, e.g. 247 gives 244 and 183 gives
        /// 180.
        /// </summary>
        private int MTUSize { get; set; } = 247;
        /// <summary>
        /// Size handed to SplitBy to cut the .bin into data objects; each object gets its own
        /// Create, packet stream and Execute.
        /// </summary>
        private int DataPackageSize { get; set; } = 4096;

        /// <summary>
        /// Progress percentage from 0 to 100 that the UI timer copies to the popup.
        /// </summary>
        private double OverallProcess { get; set; }

        /// <summary>
        /// Keeps the popup refresh timer alive; the timer stops at its first tick after this turns
        /// false.
        /// </summary>
        private bool DFUInProgress { get; set; }
        private string DFUFileName { get; set; } = string.Empty;
        private string DFUHeadline { get; set; } = string.Empty;
        #endregion Private Properties

        #region ConnectionSection
        /// <summary>
        /// Attach to the events
        /// </summary>
        private void Attach_BLE_Events()
        {
            //detach the event handler in advance of attaching
            Detach_BLE_Events();

            //attach the local event handlers
            myBLEDevice.ConnectionStateChanged += ConnectionStateChangedEvent;
            // The detach call before these lines makes repeated attaching leave one subscription
            // per handler, because removing a handler that is not attached does nothing.
            myBLEDevice.GattCharacteristicChanged += GattCharacteristicChangedEvent;
            myBLEDevice.GattServiceChanged += GattServiceChangedEvent;
        }

        /// <summary>
        /// Detach the event handlers of the bluetooth device
        /// </summary>
        private void Detach_BLE_Events()
        {
            // The null check lets the first attach run before any device existed.
            if (myBLEDevice != null)
            {
                myBLEDevice.ConnectionStateChanged -= ConnectionStateChangedEvent;
                myBLEDevice.GattCharacteristicChanged -= GattCharacteristicChangedEvent;
                myBLEDevice.GattServiceChanged -= GattServiceChangedEvent;
            }
        }

        /// <summary>
        /// Start to discover Gatt Services and Charateristics then subscribe to it
        /// </summary>
        private void DiscoverAndSubscribeServicesAndGatt()
        {
           // Only requests discovery; each characteristic found comes back through
           // GattCharacteristicChanged, which stores it and raises the discovered events.
           myBLEDevice.GetGattCharacteristics(GattDefinesClass.DFU_SERVICE);
        }
        #endregion ConnectionSection

        /// <summary>
        /// The sender carries the new ConnectionStatus. On Connected the timeout timer stops, the
        /// MTU is negotiated for up to 20 seconds, and only then does discovery start, so the
        /// characteristics arrive after the MTU is set.
        /// </summary>
        async void ConnectionStateChangedEvent(object sender, EventArgs e)
        {
            if (sender != null)
            {
                Plugin.BluetoothLE.ConnectionStatus state = (Plugin.BluetoothLE.ConnectionStatus)sender;
                if (state == ConnectionStatus.Connected)
                {
                    myBLEDevice.ConnectionTimeoutTimer.Stop();
                    await SetNewMTU(MTUSize);
                    DiscoverAndSubscribeServicesAndGatt();
                }
            }
        }

        /// <summary>
        /// Fired this event if a gatt characteristic changed on BLE device
        /// </summary>
        /// <param name="characteristic">changed characteristic</param>
        void GattCharacteristicChangedEvent(IGattCharacteristic characteristic)
        {
            // Buttonless DFU characteristic of the running app; finding it alone ends
            // WaitForNeededServices, and PerformDFU writes the new name and the bootloader request
            // to it.
            if (characteristic.Uuid == GattDefinesClass.DFU_GATT)
            {
                // Stored before the discovered event fires, so listeners can already read it from
                // the device.
                myBLEDevice.DFU_GATTCharacteristic = characteristic;
                
                DFU_DiscoveredEvent?.Invoke(null, EventArgs.Empty);

                characteristic
            .RegisterAndNotify(true, true)
            .Subscribe(
                (result) =>
                {
                    DFU_GattSubscribedEvent?.Invoke(null, EventArgs.Empty);
                },
                exception =>
                {
                });
            }
            else if (characteristic.Uuid == GattDefinesClass.DFU_CONTROL_POINT_GATT)
            {
                myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic = characteristic;

                DFU_DiscoveredControlPointEvent?.Invoke(null, EventArgs.Empty);

                characteristic
            .RegisterAndNotify(true, true)
            .Subscribe(
                (result) =>
                {
                    // The notification bytes travel as the sender;
                    // SendCommandAndWaitForControlPointResponseAsync parses them as its reply.
                    DFU_ControlPointSubscribedEvent?.Invoke(result.Data, EventArgs.Empty);
                },
                exception =>
                {
                });

            }
            else if (characteristic.Uuid == GattDefinesClass.DFU_PACKET_GATT)
            {
                // Packet characteristic; together with the control point it ends
                // WaitForNeededServices and lets the object transfer start.
                myBLEDevice.DFU_PACKET_GATTCharacteristic = characteristic;

                DFU_DiscoveredPacketEvent?.Invoke(null, EventArgs.Empty);
                try
                {
                    characteristic
                .RegisterAndNotify(true, true)
                .Subscribe(
                    (result) =>
                    {
                        DFU_PacketSubscribedEvent?.Invoke(null, EventArgs.Empty);
                    },
                    exception =>
                    {
                    });
                }
                catch (Exception ex)
                {
                    // Ignore exception and do nothing
                }
            }
        }

        /// <summary>
        /// Adapter for the EventHandler signature: a non-null sender is the characteristic and goes
        /// on to the typed overload, and a null sender is ignored.
        /// </summary>
        void GattCharacteristicChangedEvent(object sender, EventArgs e)
        {
            if (sender != null)
            {
                IGattCharacteristic BleDevice = (IGattCharacteristic)sender;
                GattCharacteristicChangedEvent(BleDevice);
            }
        }

        void GattServiceChangedEvent(object sender, EventArgs e)
        {
        }

        #region SetAndGetMTU
        /// <summary>
        /// Set Mulitple transmit unit value on connected ble device
        /// </summary>
        /// <param name="size">The value how the transmitunit should be changed to</param>
        private async Task<bool> SetNewMTU(int size)
        {
            // Flags shared with the handler below: MTUChangedAndValid ends the wait with success,
            // and TaskCanceled stops the iOS retry once the wait is over.
            bool MTUChangedAndValid = false;
            bool TaskCanceled = false;

            if (myBLEDevice == null)
                return false;

            // A new handler is added on each call; it reads the reported MTU from the sender.
            MTUChanged += async (s, e) =>
            {
                int newMTU = (int)s;
                switch (Models.Project.OEMModel.AppOs)
                {
                    case Plugin.OS_Version.OSEnumClass.OSEnum.iOS:
                        {
                            // On iOS a reported value above 247 is not taken; the request is
                            // retried at 183 after 500 ms, and that reply raises MTUChanged again.
                            // Example: 251 is reported, the retry follows, 183 is reported,
                            // MTUSize becomes 183 and the wait ends true.
                            if (newMTU > 247)
                            {
                                // No retry once the 20-second wait has already returned.
                                if (TaskCanceled)
                                    break;

                                size = 183; // BugFix or MTU on IOS - in case of reboot and no subsequent MTU changed event is fired
                                await Task.Delay(500);

                                //Re-Try to set the MTU to 183
                                myBLEDevice.myBLEDevice.RequestMtu(size).Subscribe(newSize =>
                                {
                                    // The retry reply runs through this same handler, so another
                                    // value above 247 triggers another retry, until the wait ends.
                                    if (MTUChanged != null)
                                        MTUChanged(newSize, EventArgs.Empty);
                                });
                            }
                            else
                            {
                                MTUSize = newMTU;
                                MTUChangedAndValid = true;
                            }
                            break;
                        }
                    // Android takes any reported value. On any other OS neither flag is set, so
                    // the wait below times out and returns false.
                    case Plugin.OS_Version.OSEnumClass.OSEnum.Android:
                        MTUSize = newMTU;
                        MTUChangedAndValid = true;
                        break;
                }
            };

            //Try to change the MTU size, from here the application will run further
            myBLEDevice.myBLEDevice.RequestMtu(size)
                .Subscribe(newSize =>
                {
                    if (MTUChanged != null)
                        MTUChanged(newSize, EventArgs.Empty);
                });

            //Wait for 20Seconds to finished - if not cancel otherwise return true
            CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromMilliseconds(20000));
            CancellationToken token = cts.Token;

            // Spins on a thread-pool thread until the handler marks the MTU valid, which returns
            // true, or until the 20-second token fires, which returns false.
            var Result = await Task.Factory.StartNew(() =>
               {
                   try
                   {
                       while (!MTUChangedAndValid)
                           token.ThrowIfCancellationRequested();
                       return true;
                   }
                   catch (OperationCanceledException)
                   {
                       return false;
                   }
               });
            // Tells the iOS handler not to retry after the result is known.
            TaskCanceled = true;
            return Result;
        }
        #endregion SetAndGetMTU

        /// <summary>
        /// Writes DFU_Protocol commands on control point characteristic
        /// </summary>
        /// <param name="data2Send"></param>
        /// <param name="characteristicToWriteTo"></param>
        public void DFU_Write(byte[] data2Send, IGattCharacteristic characteristicToWriteTo)
        {
            // Writes only while connected; otherwise nothing is sent and nothing reports it.
            // Exceptions are swallowed too, so callers see a failure only as a reply that never
            // comes.
            try
            {
                if (myBLEDevice.myBLEDevice.Status == ConnectionStatus.Connected)
                {
                    try
                    {
                        // Packet data goes out as write-without-response; the control point and
                        // the buttonless characteristic get acknowledged writes.
                        if (characteristicToWriteTo.Uuid == GattDefinesClass.DFU_PACKET_GATT)
                        {
                            characteristicToWriteTo.WriteWithoutResponse(data2Send)
                                                    .Subscribe(
                                                        x =>
                                                        {
                                                        },
                                                        exception =>
                                                        {
                                                            return;
                                                        });
                        }
                        else
                        {
                            Stopwatch sw = new Stopwatch();
                            sw.Start();

                            // The stopwatch runs until the acknowledged write completes.
                            characteristicToWriteTo.Write(data2Send)
                            .Subscribe(
                                resultData =>
                                {
                                    sw.Stop();
                                },
                                exception =>
                                {
                                    return;
                                });
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #region SearchForDevices
        /// <summary>
        /// Scans for devices and connects to the found or selected one
        /// </summary>
        public async Task<bool> ScanForDevicesAndConnectAsync(string DFUDeviceName = null, CancellationTokenSource cts = null)
        {
            // Returns false at once when the adapter state check fails.
            if (!await CoreBLE.MonitorAdapterStateAsync())
            {
                return false;
            }

            // Flags set by the page handlers and read by the wait loop below: ScanCanceledOrReady
            // ends the loop and ScanAndConnectResult becomes the return value.
            bool ScanAndConnectResult = false;
            bool ScanCanceledOrReady = false;
            // Each scan has its own guard: the handlers of an earlier scan stay attached to
            // CoreBLE, keep theirs set and so leave this scan's device alone.
            bool IsAlreadyConnected = false;

            // The page is disposed when this method returns, on every path.
            using (ScanDevicePage DFUScan = new ScanDevicePage(null, DFUDeviceName))
            {
                // Without a name the page opens for the user to pick a device; with a name the
                // page reports a matching device by itself.
                if (DFUDeviceName == null)
                    await DFUScan.OpenPage();
                else
                {
                    DFUScan.DFU_DeviceName = DFUDeviceName;
                    DFUScan.DFUScanDeviceFound += (s, sendResult) =>
                    {
                        if (s != null)
                        {
                            BLEDeviceStruct ScannedDevice = (BLEDeviceStruct)s;

                            // Connecting waits until the scan reports stopped (a false sender),
                            // which the StopScan calls below bring about.
                            CoreBLE.ScanStateChanged += (sender, eventArgs) =>
                            {
                                if (sender != null)
                                    if ((bool)sender == false)
                                    {
                                        if (IsAlreadyConnected)
                                            return;

                                        // The guard is set before connecting, so a second stopped
                                        // report for this scan does not connect twice.
                                        IsAlreadyConnected = true;

                                        Task.Delay(250).GetAwaiter();
                                        // The connection is started but not awaited; true only
                                        // means a connect was begun, and the caller waits for the
                                        // services afterwards.
                                        myBLEDevice = new BLEDevice(ScannedDevice);
                                        Attach_BLE_Events();
                                        myBLEDevice.ConnectToDeviceAndSubscribe(false, true);
                                        ScanCanceledOrReady = true;
                                        ScanAndConnectResult = true;
                                    }
                            };
                            CoreBLE.StopScan();
                            CoreBLE.StopPeriodicScan();
                        }
                    };
                }

                // A null sender means the page did not stop scanning itself, so it is stopped
                // here; in both cases the method returns false.
                DFUScan.ScanForDevicesCanceled += (s, e) =>
                {
                    if (s == null)
                    {
                        CoreBLE.StopScan();
                        CoreBLE.StopPeriodicScan();
                    }
                    ScanCanceledOrReady = true;
                    ScanAndConnectResult = false;
                };

                // Manual selection path: stops scanning, closes the page, then connects the chosen
                // device.
                DFUScan.BLEDeviceSelectedEvent += async (s, e) =>
                {
                    if (s != null)
                    {
                        //Stop scanning activity now
                        BLEDeviceStruct ScannedDevice = (BLEDeviceStruct)s;
                        CoreBLE.StopScan();

                        await DFUScan.ClosePage();

                        myBLEDevice = new BLEDevice(ScannedDevice);

                        Attach_BLE_Events();
                        myBLEDevice.ConnectToDeviceAndSubscribe(false, true);
                        ScanCanceledOrReady = true;
                        ScanAndConnectResult = true;
                    }
                };

                // Busy-waits on a thread-pool thread until a handler sets the flag; the optional
                // cts ends the wait with false and stops periodic scanning.
                await Task.Factory.StartNew(() =>
                {
                    while (!ScanCanceledOrReady)
                    {
                        if (cts != null && cts.IsCancellationRequested)
                        {
                            ScanCanceledOrReady = true;
                            ScanAndConnectResult = false;
                            CoreBLE.StopPeriodicScan();
                        }
                    }
                });

                // With a name no selection closed the page, so it is closed here on failure.
                if (ScanCanceledOrReady && !ScanAndConnectResult)
                {
                    if (DFUDeviceName != null)
                        await DFUScan.ClosePage();
                }

                return ScanAndConnectResult;
            }
        }
        #endregion SearchForDevices

        #region DFU Related functions

        /// <summary>
        /// Sends bootloader activation packet to start Buttonless DFU.
        /// </summary>
        private void SendBootloaderRequest()
        {
            // A single Command byte (0x01) to the buttonless characteristic; PerformDFU sends it
            // after the new name and then disconnects.
            byte[] DFU_WriteData = new byte[1];
            DFU_WriteData[0] = (byte)DFU_Bytes.Command;
            DFU_Write(DFU_WriteData, myBLEDevice.DFU_GATTCharacteristic);
        }

        /// <summary>
        /// Sends Command + Data with control write and waits for control response.
        /// </summary>
        /// <param name="Command">List<byte> Contains Command</param>
        /// <param name="Data">List<byte> Contains Data</param>
        /// <param name="AwaitSeconds">int AwaitSeconds</param>
        /// <returns>class DFUResponseClass with response and transfer result</returns>
        private async Task<DFU_Helper.DFUResponseClass> SendCommandAndWaitForControlPointResponseAsync(List<byte> Command, List<byte> Data, int AwaitSeconds, IGattCharacteristic characteristic)
        {
            // Result goes back as constructed when the characteristic is null or no accepted reply
            // arrives.
            DFU_Helper.DFUResponseClass Result = new DFU_Helper.DFUResponseClass();
            bool WaitForResponse = true;
            List<byte> DataToWrite = new List<byte>();
            //Wait for the given seconds for a response
            CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(AwaitSeconds));
            // The token fires after AwaitSeconds; it also guards the wait task below.
            CancellationToken token = cts.Token;

            //Check if the needed services are discovered
            if (characteristic == null)
                return Result;

            // Request bytes are Command followed by Data; for packet chunks Command is empty and
            // Data is the chunk.
            Command.ForEach(x => DataToWrite.Add(x));
            Data.ForEach(x => DataToWrite.Add(x));

            // Each call adds this parser and clears the event at the end, so only the current
            // request's parser sees notifications.
            DFU_ControlPointSubscribedEvent += (s, e) =>
            {
                if (s != null)
                {
                    byte[] Received = (byte[])s;
                    // Only replies starting with 0x60 are parsed; other notifications are ignored
                    // and the wait goes on.
                    if(Received[0] == (byte)DFU_Bytes.Response)
                    {
                        // Any reply longer than three bytes ends the wait with success without
                        // looking at its status byte; short replies are judged by the echoed
                        // opcode at index 1.
                        if (Received.Length > 3)
                        {
                            var DFUProtocol = Received[1];
                            Result.Response = Received;
                            Result.TransferResult = true;
                            WaitForResponse = false;
                        }
                        else
                            switch (Received[1])
                            {
                                case (byte)DFU_Protocol.Create:
                                case (byte)DFU_Protocol.Execute:
                                    // Create and Execute need SUCCESS at index 2; an error code
                                    // leaves WaitForResponse set, so the call ends at the timeout
                                    // with the unchanged Result.
                                    switch (Received[2])
                                    {
                                        case (byte)DFU_ResultCodes.SUCCESS:
                                            Result.Response = Received; Result.TransferResult = true;
                                            WaitForResponse = false;
                                            break;
                                        case (byte)DFU_ResultCodes.INVALID:
                                        case (byte)DFU_ResultCodes.CODE_NOT_SUPPORTED:
                                        case (byte)DFU_ResultCodes.INVALID_PARAMTER:
                                        case (byte)DFU_ResultCodes.INSUFFICENT_RESOURCES:
                                        case (byte)DFU_ResultCodes.INVALID_OBJECT:
                                        case (byte)DFU_ResultCodes.UNSUPPORTED_TYPE:
                                        case (byte)DFU_ResultCodes.OPERATION_NOT_PERMITTED:
                                        case (byte)DFU_ResultCodes.OPERATION_FAILED:
                                        case (byte)DFU_ResultCodes.EXT_ERROR:
                                            break;
                                    }
                                    break;
                                // SetRPN is accepted whatever its status byte.
                                case (byte)DFU_Protocol.SetRPN:
                                    Result.Response = Received;
                                    Result.TransferResult = true;
                                    WaitForResponse = false;
                                    break;
                                // Short CRC replies and unknown opcodes, Select among them, are
                                // ignored and also run to the timeout.
                                case (byte)DFU_Protocol.CRC:
                                default:
                                    break;
                            }
                    }
                }
            };

            stopwatch = new Stopwatch();
            stopwatch.Start();
            // Written after the parser is attached, so a fast reply is not missed.
            DFU_Write(DataToWrite.ToArray(), characteristic);

            // Spins until the parser or the timeout clears WaitForResponse.
            await Task.Factory.StartNew(() =>
             {
                 while (WaitForResponse)
                     if (token.IsCancellationRequested)
                         WaitForResponse = false;
             }, token);

            stopwatch.Stop();
            // Setting the event to null removes this call's parser together with any other handler
            // on the event.
            DFU_ControlPointSubscribedEvent = null;
            return Result;
        }

        /// <summary>
        /// Sends Command + Data with control write.
        /// </summary>
        /// <param name="Command">List<byte> Contains Command</param>
        /// <param name="Data">List<byte> Contains Data</param>
        private void SendCommandWithoutResponse(List<byte> Command, List<byte> Data, IGattCharacteristic characteristic)
        {
            // Same framing as the waiting variant, but nothing checks for a reply.
            List<byte> DataToWrite = new List<byte>();
            Command.ForEach(x => DataToWrite.Add(x));
            Data.ForEach(x => DataToWrite.Add(x));

            DFU_Write(DataToWrite.ToArray(), characteristic);
        }

        /// <summary>
        /// Wait for that application discovers GATT service needed for DFU Update with timeout.
        /// </summary>
        /// <param name="TimeOut">int Timeout</param>
        private async Task<bool> WaitForNeededServices(int TimeOut)
        {
            CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(TimeOut));
            CancellationToken token = cts.Token;

            // WaitForDFU ends the loop; it clears when the buttonless characteristic alone is
            // found, or when both packet and control point are found in either order.
            bool WaitForDFU = true;
            bool PacketDiscovered = false;
            bool ControlPointDiscovered = false;
            bool TimedOut = false;

            DFU_DiscoveredEvent += (s, e) =>
                {
                    WaitForDFU = false;
                };

            DFU_DiscoveredPacketEvent += (s, e) =>
            {
                PacketDiscovered = true;
                if ((PacketDiscovered) && (ControlPointDiscovered))
                    WaitForDFU = false;
            };

            DFU_DiscoveredControlPointEvent += (s, e) =>
            {
                ControlPointDiscovered = true;
                if ((PacketDiscovered) && (ControlPointDiscovered))
                    WaitForDFU = false;
            };

            // Returns true when time ran out first, so callers treat true as failure.
            await Task.Factory.StartNew(() =>
            {
                while (WaitForDFU)
                    if (token.IsCancellationRequested)
                    {
                        TimedOut = true;
                        WaitForDFU = false;
                    }
            }, token);

            return TimedOut;
        }

        /// <summary>
        /// Set new device bootloader name.
        /// </summary>
        /// <returns>string The new bootloader name</returns>
        public string SetNewBootloaderName()
        {
            //Set bootloader name
            List<byte> Target = new List<byte>();
            // The packet is SET_RPN (0x02), the byte 8, then the ASCII name, written to the
            // buttonless characteristic; the returned name is what PerformDFU scans for next.
            Target.Add((byte)DFU_Bytes.SET_RPN);
            Target.Add(8);
            string BootloaderName = CreateNewRandomBootloaderName();
            byte[] NewBootloader = Encoding.ASCII.GetBytes(BootloaderName);
            foreach (byte i in NewBootloader)
                Target.Add(i);

            DFU_Write(Target.ToArray(), myBLEDevice.DFU_GATTCharacteristic);
            return BootloaderName;
        }

        /// <summary>
        /// Creates a random bootloader name.
        /// </summary>
        /// <returns>string New name</returns>
        public string CreateNewRandomBootloaderName()
        {
            return $"DSNR{DFU_RandomHelperClass.RandomID}";
        }

        /// <summary>
        /// Checks and requests the storage permission.
        /// </summary>
        /// <returns>TRUE if permission is granted</returns>
        private async Task<bool> CheckStoragePermissionAsync()
        {
            // Storage is requested only when the check is not Granted; the method returns true if
            // either the check or the request result grants it, and a result without a Storage
            // entry counts as refused.
            Dictionary<Permission, PermissionStatus> PermissionRequestResult = new Dictionary<Permission, PermissionStatus>();
            PermissionStatus isPermissionGrated = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
            if (isPermissionGrated != PermissionStatus.Granted)
                PermissionRequestResult = await CrossPermissions.Current.RequestPermissionsAsync(new Permission[] { Permission.Storage });

            if (isPermissionGrated != PermissionStatus.Granted
                && (!PermissionRequestResult.TryGetValue(Permission.Storage, out isPermissionGrated) || isPermissionGrated != PermissionStatus.Granted))
                return false;

            return true;
        }

        /// <summary>
        /// Check if revision based on setup type is outdated.
        /// </summary>
        /// <param name="OEM_ID">en_oem_id enum as int</param>
        /// <param name="ClockType">en_Clock_type enum as int</param>
        /// <param name="Device_ID">int dynamically read device type revision</param>
        /// <param name="DeviceRevision">int dynamically read device type revision</param>
        /// <returns>string Filepath of highest available package, int revision</returns>
        public Task<(string RevisionZipFileName, int FoundRevision, int DeviceRevision)> CheckRevisionOnStorage(en_oem_id OEM_ID, en_Clock_type ClockType, int Device_ID, int DeviceRevision)
        {
            List<string> FilesToDelete = new List<string>();
            // A null package name means no package exists for this setup, giving (empty, -1,
            // DeviceRevision).
            string PackageName = HelperClass<string>.ConvertBLEDefinesStructToDFUPackageName(OEM_ID, ClockType, Device_ID);//PackageName = P1_B1_N1_Rev_000x_dfu_package.zip, P2_B2_N1_Rev_0002_dfu_package.zip and so on
            if (PackageName == null)
                return Task.FromResult((string.Empty, -1, DeviceRevision));

            //This returns full path names of internal DFU path
            var CachedFiles = Directory.GetFiles(Models.Helper.StaticPaths.InternalDFU_Path).ToList();
            // Entries are full paths; matching with Contains keeps both the .zip packages and
            // their .sha256 files for this device.
            List<string> ListOfPackagesForDevice = CachedFiles.FindAll(x => x.Contains(PackageName));
            if (ListOfPackagesForDevice != null)
            {
                foreach (string FileToGetHashFrom in ListOfPackagesForDevice)
                {
                    string OwnFileHash = null;
                    //First lets look for stored hash files in internal DFU directory to verify files after download
                    if (FileToGetHashFrom.EndsWith(".zip"))
                    {
                        // Path.Combine returns its second argument when that one is rooted, so a
                        // rooted entry from GetFiles passes through unchanged.
                        OwnFileHash = GetSHAHashFromFile(Path.Combine(Models.Helper.StaticPaths.InternalDFU_Path, FileToGetHashFrom));
                        // The hash file is the zip path with .zip replaced by .sha256; a zip
                        // without one is dropped from the list as well.
                        string HashFilePath = ListOfPackagesForDevice.Find(x => x.Contains(FileToGetHashFrom.Replace(".zip", ".sha256")));
                        if (HashFilePath != null)
                        {
                            using (StreamReader reader = new StreamReader(Path.Combine(Models.Helper.StaticPaths.InternalDFU_Path, HashFilePath)))
                            {
                                try
                                {
                                    // Takes the first 64 characters of the first line, upper-cased
                                    // to match the upper-case hex from GetSHAHashFromFile. An
                                    // empty file or a line shorter than 64 characters throws and
                                    // lands in the catch.
                                    string fileHash = reader.ReadLine().ToUpper().Substring(0, 64);
                                    // On a mismatch the zip and its hash file are deleted and the
                                    // zip is dropped from the list.
                                    if (!OwnFileHash.Equals(fileHash))//Datei ist defekt
                                    {
                                        FilesToDelete.Add(FileToGetHashFrom);
                                        File.Delete(FileToGetHashFrom);
                                        File.Delete(HashFilePath);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An unreadable hash drops the zip from the list but leaves
                                    // both files on disk.
                                    FilesToDelete.Add(FileToGetHashFrom);
                                }
                                continue;
                            }
                        }
                        else
                            FilesToDelete.Add(FileToGetHashFrom);
                    }
                }
                // Removes the rejected zips, then the hash files, leaving the verified packages
                // plus any other matching non-zip files.
                FilesToDelete.ForEach(x => ListOfPackagesForDevice.Remove(x));
                ListOfPackagesForDevice.RemoveAll(x => x.Contains(".sha256"));//Ignor sha256 file

                List<string> RevisionsList = new List<string>();
                // Strips the PackageName_Rev_ part, the folder prefix and the suffix, leaving the
                // revision digits. Example: <folder>/X_Rev_0003_dfu_package.zip becomes 0003.
                ListOfPackagesForDevice.ForEach(x =>
                {
                    string Rev = "";
                    //Does not work with trim because it deletes too much characters
                    Rev = x.Replace(PackageName + "_Rev_", "");
                    Rev = Rev.Replace(Models.Helper.StaticPaths.InternalDFU_Path + "/", "");
                    Rev = Rev.Replace("_dfu_package.zip", "");
                    RevisionsList.Add(Rev);
                });

                // Starts at the device revision, so only a newer file raises it; with none, the
                // lookup below looks for a package of the device's own revision.
                var HighestRevision = DeviceRevision;
                for (var count = 0; count < RevisionsList.Count; ++count)
                {
                    try
                    {
                        // Convert.ToInt16 turns "0003" into 3; non-numeric leftovers or values
                        // beyond 32767 throw and are skipped.
                        var Parsed = Convert.ToInt16(RevisionsList.ElementAt(count));
                        if (Parsed > HighestRevision)
                            HighestRevision = Parsed;
                    }
                    catch (Exception ex)
                    {
                        //  We just ignore the wrong values
                    }
                }

                return CheckRevisionVersions(PackageName, ListOfPackagesForDevice, HighestRevision, DeviceRevision);
            }
            else
                return Task.FromResult((string.Empty, -1, DeviceRevision));
        }

        /// <summary>
        /// Check if current device revision version is the latest version.
        /// </summary>
        /// <param name="PackageName">string PackageName</param>
        /// <param name="ListOfPackagesForDevice">List of packages</param>
        /// <param name="HighestRevision">Highest Revision</param>
        /// <param name="deviceRevision">Revision of the DFU clock</param>
        /// <returns>string path to package, highest revision, device revision</returns>
        static Task<(string, int, int)> CheckRevisionVersions(string PackageName, List<string> ListOfPackagesForDevice, int HighestRevision, int deviceRevision)
        {
            //Wir prüfen ob die die im Hardware verbaute Version mit der auf dem Gerät verfügbaren Version übereinstimmt
            string Highest_Revision_Path = Path.Combine(Models.Helper.StaticPaths.InternalDFU_Path, string.Format("{0}_Rev_{1:D4}_dfu_package.zip", PackageName, HighestRevision));

            // The path is rebuilt with the revision zero-padded to four digits, e.g. 3 gives
            // X_Rev_0003_dfu_package.zip, and must exactly match a verified entry; otherwise
            // (empty, -1, deviceRevision) is returned.
            if (ListOfPackagesForDevice.Contains(Highest_Revision_Path))
                return Task.FromResult((Highest_Revision_Path, HighestRevision, deviceRevision)); //Found the data in according directory
            else
                return Task.FromResult((string.Empty, -1, deviceRevision));
        }

        /// <summary>
        /// Loads file and writes sha256 hash from package file
        /// </summary>
        /// <param name="file">path to package</param>
        /// <returns>string SHA256 hash</returns>
        string GetSHAHashFromFile(string @file)
        {
            using (FileStream stream = File.OpenRead(@file))
            {
                //Verify hash is correct
                var sha256 = new System.Security.Cryptography.SHA256Managed();
                // BitConverter.ToString gives upper-case hex pairs joined by dashes; removing the
                // dashes leaves 64 hex characters for the 32-byte SHA-256 digest.
                return BitConverter.ToString(sha256.ComputeHash(stream)).Replace("-", string.Empty).Substring(0, 64);
            }
        }

        /// <summary>
        /// Checks if its allowed to install fw update
        /// </summary>
        /// <param name="DFUVersion">version info about plugged package zip file</param>
        /// <param name="DeviceVersion">revision from connected device</param>
        /// <returns>TRUE update is allowed</returns>
        public bool CheckIfAllowUpdate(int DFUVersion, int DeviceVersion)
        {
            bool AllowUpdate = false;
            // With the debug window available an equal version may be reinstalled; otherwise only
            // a strictly newer one is. Example: 5 against 5 is allowed only in debug.
            if (DebugHelper.IsDebugWindowAvailable)
            {
                if (DFUVersion >= DeviceVersion)
                    AllowUpdate = true;
            }
            else
            {
                if (DFUVersion > DeviceVersion)
                    AllowUpdate = true;
            }
            return AllowUpdate;
        }

        /// <summary>
        /// Update device without knowing what device
        /// </summary>
        /// <returns></returns>
        public async Task<bool> PerformDFUWithUnknownDevice()
        {
            // Permission, a user-picked connection and discovery within 5 seconds must all succeed
            // before PerformDFU runs; WaitForNeededServices returns true on timeout.
            if (await PermissionClass.RequestBluetoothPermission())
            {
                if (await ScanForDevicesAndConnectAsync() == false)
                    return false;
                if (await WaitForNeededServices(5))
                    return false;
            }
            else
                return false;

            bool Result = await PerformDFU();
            // Old DFU files are deleted after the update, whatever its result.
            HelperClass<bool>.DeleteOldDFUFiles(Models.Helper.StaticPaths.InternalDFU_Path);

            return Result;
        }

        /// <summary>
        /// Performs the update with an already connected device
        /// </summary>
        /// <param name="bLEDevice"></param>
        /// <returns></returns>
        public async Task<bool> PerformDFUWithConnectedDevice(BLEDevice bLEDevice)
        {
            // A null device returns false and leaves the current device untouched.
            if (bLEDevice != null)
            {
                myBLEDevice = bLEDevice;

                Attach_BLE_Events();
                // The wait listens before the discovery starts, so an early discovery is not missed.
                Task<bool> ServicesTimedOut = WaitForNeededServices(5);
                DiscoverAndSubscribeServicesAndGatt();
                if (await ServicesTimedOut)
                    return false;

                return await PerformDFU();
            }
            return false;
        }

        /// <summary>
        /// Performs bootloader procedure to update connected output devices.
        /// </summary>
        /// <returns>bool Result of function</returns>
        public async Task<bool> PerformDFU(string BootloaderName = null)
        {
            // A given name skips the switch into the bootloader and goes straight to scanning for
            // that name.
            BootLoaderName = BootloaderName;
            List<byte> Target = new List<byte>();
            List<byte> Data = new List<byte>();
            // Every way out, also a failure or a cancel, ends the popup's update timer.
            using (DownUploadPage UploadProcess = new DownUploadPage(1))
            try
            {
                CancellationTokenSource cts = new CancellationTokenSource();
                bool IsCancelRequested = false;
                // Cancel stops a running scan through cts and sets the flag checked before each
                // firmware chunk. Once a bootloader name is known, it also writes the abort and
                // disconnects.
                UploadProcess.CancelDownload += (s, e) =>
                {
                    cts.Cancel();
                    IsCancelRequested = true;
                    if (BootLoaderName != null)
                        CancelDFU();
                };
                // The popup timer reads DFUHeadline, DFUFileName and OverallProcess every second
                // until DFUInProgress turns false.
                UpdateUIEveryxSeconds(UploadProcess, 1);
                UploadProcess.ActivateCloseTimer = false;

                DFUHeadline = AppLanguages.AppResources.DFU.Localization.Updating ?? "";
                DFUFileName = AppLanguages.AppResources.DFU.Localization.Starting_Firmwareupdate ?? "";

                //Provoke the bootloader name state if we dont want to specify another source with given bootloader Name via BootLoaderName
                if (myBLEDevice != null)
                    if (myBLEDevice.DFU_GATTCharacteristic != null)
                    {
                        // Without a given name the running app gets a random bootloader name and
                        // then the bootloader request, with one-second pauses around the writes.
                        if (BootLoaderName == null)
                        {
                            await Task.Delay(1000);

                            BootLoaderName = SetNewBootloaderName();
                            await Task.Delay(1000);
                            SendBootloaderRequest();
                            await Task.Delay(1000);
                        }

                        //Kill old connection
                        await myBLEDevice.DisconnectAndClear(false);
                        // The old link is dropped and its characteristics cleared, so the checks
                        // after the rescan see only those of the new connection.
                        myBLEDevice.Dispose();

                        myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic = null;
                        myBLEDevice.DFU_GATTCharacteristic = null;
                        myBLEDevice.DFU_PACKET_GATTCharacteristic = null;
                        await Task.Delay(1000);
                    }

                //Search for Bootloader (Device ID Gateway Service) to find the device if user was restarting device
                if (BootLoaderName != null)
                {
                    if (BootLoaderName != null)
                    {
                        // Scanning by name connects the bootloader, and a cancel through cts ends
                        // it with false. Discovery then has 10 seconds.
                        if ((await ScanForDevicesAndConnectAsync(BootLoaderName, cts)) == false)
                        {
                            CoreBLE.StopPeriodicScan();
                            IsCancelRequested = true;
                            return false;
                        }
                        if (await WaitForNeededServices(10))
                        {
                            return false;
                        }
                        CoreBLE.StopPeriodicScan();
                        CoreBLE.StopScan();
                    }
                    else
                    {
                        return false;
                    }

                    // Without both characteristics the transfer is skipped, and after the pause
                    // below the method still returns true.
                    if ((myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic != null) && (myBLEDevice.DFU_PACKET_GATTCharacteristic != null))
                    {
                        switch (Models.Project.OEMModel.AppOs)
                        {
                            case Plugin.OS_Version.OSEnumClass.OSEnum.Android:
                                // Android uses a fixed MTU of 183; iOS negotiates, and the update
                                // fails if no valid MTU comes back.
                                MTUSize = 183;
                                break;
                            case Plugin.OS_Version.OSEnumClass.OSEnum.iOS:
                                if (!await SetNewMTU(MTUSize))
                                    return false;
                                break;
                        }

                        await Task.Delay(1000);
                        Target.Clear();
                        Data.Clear();

                        //Set packet receipt notification value
                        Target.Add((byte)DFU_Protocol.SetRPN);
                        // SetRPN goes out with the value 1 and must be answered before the
                        // transfer continues.
                        Data.Add(1);
                        DFU_Helper.DFUResponseClass Response = await SendCommandAndWaitForControlPointResponseAsync(Target, Data, 5, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
                        if (!Response.TransferResult)
                            return false;
                        //Select command object
                        DFUFileName = AppLanguages.AppResources.DFU.Localization.Transmitting ?? "";
                        Target.Clear();
                        Data.Clear();
                        // Select with Command (0x01) addresses the command object that the .dat
                        // file is written into.
                        Target.Add((byte)DFU_Protocol.Select);
                        Target.Add((byte)DFU_Bytes.Command);
                        Response = await SendCommandAndWaitForControlPointResponseAsync(Target, Data, 5, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
                        if (!Response.TransferResult)
                            return false;

                        ////Send DAT File
                        String DFU_DatFilePath = Directory.GetFiles(DFUFolderPath).ToList().Where(i => i.Contains(".dat")).FirstOrDefault();
                        // The first .dat file in DFUFolderPath is used; if none is found, the
                        // update ends with false.
                        if (DFU_DatFilePath == null)
                            return false;
                        string Path2File = DFU_DatFilePath ?? string.Empty;
                        byte[] DataBytes = File.ReadAllBytes(Path2File);

                        ////Create Packet
                        Target.Clear();
                        Data.Clear();
                        Target.Add((byte)DFU_Protocol.Create);
                        Target.Add((byte)DFU_Bytes.Command);
                        // The length goes out as the four bytes of BitConverter.GetBytes(int),
                        // little-endian on common devices; e.g. 141 bytes gives 8D 00 00 00.
                        BitConverter.GetBytes(DataBytes.Length).ToList().ForEach(x => Data.Add(x));
                        Response = await SendCommandAndWaitForControlPointResponseAsync(Target, Data, 5, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
                        if (!Response.TransferResult)
                            return false;

                        //Send Packet data
                        Target.Clear();
                        Data.Clear();
                        DataBytes.ToList().ForEach(x => Data.Add(x));
                        // Chunks of MTUSize - 3 bytes go to the packet characteristic, and each
                        // waits up to 5 seconds for an accepted control-point reply before the
                        // next one is sent.
                        var MTU_Data_Packages = Data.SplitBy(MTUSize - 3);
                        foreach (var i in MTU_Data_Packages)
                        {
                            Response = await SendCommandAndWaitForControlPointResponseAsync(Target, i, 5, myBLEDevice.DFU_PACKET_GATTCharacteristic);
                            if (!Response.TransferResult)
                                return false;
                        }
                        await Task.Delay(50);

                        ////Execute
                        Target.Clear();
                        Data.Clear();
                        // Execute follows the last .dat chunk; its short reply must carry SUCCESS.
                        Target.Add((byte)DFU_Protocol.Execute);
                        Response = await SendCommandAndWaitForControlPointResponseAsync(Target, Data, 5, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
                        if (!Response.TransferResult)
                            return false;
                        await Task.Delay(50);

                        //Select data object to get max BIN size
                        Target.Clear();
                        Data.Clear();
                        // Select with 2 precedes the .bin transfer; it needs a reply longer than
                        // three bytes, since the parser ignores short Select replies.
                        Target.Add((byte)DFU_Protocol.Select);
                        Target.Add(2);
                        Response = await SendCommandAndWaitForControlPointResponseAsync(Target, Data, 5, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
                        if (!Response.TransferResult)
                            return false;

                        ////Send Bin File
                        String DFU_BinFilePath = Directory.GetFiles(DFUFolderPath).ToList().Where(i => i.Contains(".bin")).FirstOrDefault();
                        if (DFU_BinFilePath == null)
                            return false;
                        Path2File = DFU_BinFilePath ?? string.Empty;
                        DataBytes = File.ReadAllBytes(Path2File);

                        // The .bin goes to SplitBy with DataPackageSize, giving the data objects
                        // that are sent one after another.
                        List<List<byte>> DataPackagesToTransfer = DataBytes.ToList().SplitBy(DataPackageSize);
                        // Estimated chunk total for the progress bar: objects times
                        // DataPackageSize / (MTUSize - 3), rounded. Example on Android: 10 objects
                        // × 4096 / 180 = 227.6, rounded to 228.
                        int NoOfMTUDataPackagesToTransferUpdate = (int)Math.Round((DataPackagesToTransfer.Count * ((double)DataPackageSize / (double)(MTUSize - 3))), MidpointRounding.AwayFromZero);
                        int PackageCounter = 1;
                        foreach (List<byte> PackageNr in DataPackagesToTransfer)
                        {
                            Stopwatch CompletePackage = new Stopwatch();
                            CompletePackage.Start();

                            Stopwatch BigPackageWatch = new Stopwatch();
                            BigPackageWatch.Start();
                            List<List<byte>> DataForDataObjectToWrite = new List<List<byte>>();
                            // Splitting the object into MTU chunks runs on the thread pool while
                            // the Create command waits for its reply; WaitAll below joins it
                            // before the chunks are used.
                            var FillDataForDataObjectTask = Task.Factory.StartNew(() =>
                            {
                                Stopwatch BigDataToPackageTimeToPUT1 = new Stopwatch();
                                BigDataToPackageTimeToPUT1.Start();
                                DataForDataObjectToWrite = PackageNr.SplitBy(MTUSize - 3);
                                BigDataToPackageTimeToPUT1.Stop();
                            });
                            //Write amount of packages of package nr
                            stopwatch = new Stopwatch();
                            stopwatch.Start();

                            Target.Clear();
                            Data.Clear();
                            Target.Add((byte)DFU_Protocol.Create);
                            Target.Add(2);
                            // Create carries this object's byte count, e.g. 4096 as 00 10 00 00.
                            BitConverter.GetBytes(PackageNr.Count).ToList().ForEach(x => Data.Add(x));

                            Response = await SendCommandAndWaitForControlPointResponseAsync(Target, Data, 5, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
                            if (!Response.TransferResult)
                                return false;

                            stopwatch.Stop();

                            ////Send Packet data
                            Target.Clear();
                            Data.Clear();
                            Task.WaitAll(FillDataForDataObjectTask);
                            foreach (var i in DataForDataObjectToWrite)
                            {
                                Stopwatch packageTimer = new Stopwatch();
                                packageTimer.Start();

                                // Cancel is checked before every chunk; it writes the abort,
                                // closes the popup and ends with false.
                                if (IsCancelRequested)
                                {
                                    CancelDFU();
                                    UploadProcess.ClosePage();
                                    return false;
                                }
                                Response = await SendCommandAndWaitForControlPointResponseAsync(Target, i, 5, myBLEDevice.DFU_PACKET_GATTCharacteristic);
                                if (!Response.TransferResult)
                                    return false;
                                packageTimer.Stop();
                                // Percent of the estimate, capped at 100 because the counted
                                // chunks can exceed the rounded estimate. Example: chunk 114 of
                                // 228 gives 50.
                                var next = Math.Round(((double)PackageCounter / (double)NoOfMTUDataPackagesToTransferUpdate) * 100, 0);
                                OverallProcess = next > 100 ? 100 : next;
                                PackageCounter++;
                            }

                            BigPackageWatch.Stop();
                            stopwatch = new Stopwatch();
                            stopwatch.Start();

                            await Task.Delay(30);
                            ////Execute
                            Target.Clear();
                            Data.Clear();
                            Target.Add((byte)DFU_Protocol.Execute);

                            // Execute after each object; a reply without SUCCESS ends the update
                            // with false.
                            Response = await SendCommandAndWaitForControlPointResponseAsync(Target, Data, 5, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
                            if (!Response.TransferResult)
                                return false;
                            stopwatch.Stop();
                            await Task.Delay(30);
                            CompletePackage.Stop();
                        }
                        // Final values for the last timer ticks; with DFUInProgress false the
                        // timer stops at its next tick.
                        OverallProcess = 100;
                        DFUFileName = AppLanguages.AppResources.DFU.Localization.Update_Finished ?? "";
                        DFUInProgress = false;
                    }
                    // Waits 5 seconds before the popup closes, giving the timer ticks to show the
                    // finished text.
                    await Task.Delay(5000);
                }
                UploadProcess.ClosePage();
            }
            finally { DFUInProgress = false; }
            // Also reached when there was no device, no buttonless characteristic and no given
            // name, so true comes back without a transfer.
            return true;
        }

        /// <summary>
        /// Update all x Seconds resets text to init
        /// </summary>
        /// <param name="UploadProcess"></param>
        /// <param name="Seconds"></param>
        private void UpdateUIEveryxSeconds(DownUploadPage UploadProcess, double Seconds)
        {
            // Set before the timer starts, so the first tick keeps it running; the callback runs
            // on the main thread, and returning false ends it.
            DFUInProgress = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                Device.StartTimer(TimeSpan.FromSeconds(Seconds), () =>
                 {
                     UploadProcess.DownloadFileName = DFUFileName;
                     UploadProcess.ProgressChangedValue = OverallProcess;
                     UploadProcess.PopUpHeadline = DFUHeadline;
                     return DFUInProgress;
                 });
            });
        }
        /// <summary>
        /// Cancel update process
        /// </summary>
        async void CancelDFU()
        {
            // Nothing is sent without a device.
            if (myBLEDevice == null) return;

            // The byte 12 equals 0x0C, the value of DFU_Protocol.Abort. It is written to the
            // control point before the link is dropped, and as an async void method the caller
            // does not wait for the disconnect.
            var Data2Send = new byte[] { 12 };
            DFU_Write(Data2Send, myBLEDevice.DFU_CONTROL_POINT_GATTCharacteristic);
            await myBLEDevice.DisconnectAndClear(false);
        }
        #endregion DFU Related functions
    }
}
