// Written for this repo (the class was missing): the app's connection to one Bluetooth LE device (time switch) and
// the UART protocol it speaks over the Nordic UART service (GattDefinesClass.NORDIC_UART_SERVICE).
//
// UART protocol (the device's side is not in the app; this is the framing used on both sides here):
//   request (app -> device, written on TX 6e400002):   [Target, Command, Length (2 bytes), Payload]
//   answer  (device -> app, notified on RX 6e400003):  [Target, Command, Length (2 bytes), Payload]
//   error   (device -> app):                           [0x45 'E', Code (2 bytes)]   (codes: Extensions.UARTErrorCodes)
// Target and Command are the bytes of BLE_Commands.BLE_UART_Commands (Target, *_Commands). One request is open at a
// time and gets one answer with the same Target and Command (a write is answered without payload) or one error. A
// frame longer than a packet (MTU - 3 bytes) goes in consecutive packets; the receiver joins them until the length
// in the header is complete. Numbers are little endian (low byte first), texts ASCII without terminator.
// Payloads (a read is answered with what the matching write takes; "read: [x]" is the read's request payload):
//   System    DateTime [year (2), month, day, hour, minute, second]; DeviceType_Write [device id, hybrid device type,
//             hybrid clock type]; OperationMode [mode]; Random [0/1]; Cycle [index 0-3, on, on h, m, s, off h, m, s]
//             (read: [index]); SummerWinter [rule]; ReturnImpulse, ShutterImpulse [time (2)]; Jalousie [0/1];
//             TransferCancel, TransferComplete [].
//   SWT       Delete []; SetIndex [index (2)] (where the next Write/Read starts; each moves it on);
//             UsedCount_Read -> [count (2)]; Write [8-byte records]; Read [count] -> [records]; Crc_Write [crc];
//             Climate_Write [target 'T'/'H', index (2), records]; Climate_Read [target] -> [target, records];
//             ClimateEnable [target, 0/1] (read: [target]).
//   Bluetooth Name [name]; Unlock_Write [PIN] (answered when it is the device's PIN); Unlock_Read -> [1 when the
//             device is unlocked]; PinCode [PIN] (only on an unlocked device).
//   Bluetooh_Central (the equipment) Connection [id, 0/1]; Data_Write [id, DeviceDataType, data];
//             Data_Read [id, DeviceDataType] -> [id, DeviceDataType, data]; FirmwareUpdate [id, bootloader name];
//             Erase [id].
//   Display   LightTime [time (2)].
//   Input     Configuration [channel, mode, function, retrigger, timer time (4), switching program, off warning]
//             (read: [channel]); Active [channel, 0/1] (read: [channel]).
//   Language  Language [language].
//   Position  Coordinates [latitude (2), longitude (2), GMT in minutes (2)]; PLZVersion_Read -> [version];
//             PLZAndCountry [country, zip index from 0 (2)]; SystemAstro [channel, 0/1] (read: [channel]);
//             BlockingTime [morning h, m, evening h, m].
//   Remote    SetPoint, Offset [letter, letter, value (float, 4)]; Value_Read [letter, letter] -> [letter, letter, value];
//             ChannelState [channel, state (switch 0 off/1 on, shutter 0 stop/1 up/2 down)] (read: [channel]).
using Plugin.BluetoothLE;
using Save_n_carry.Models.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Save_n_carry.Models.BluetoothLE
{
    public partial class BLEDevice : IDisposable
    {
        const byte ErrorPrefix = 0x45;
        const int HeaderLength = 4;
        const int ErrorLength = 3;
        static readonly TimeSpan ConnectionTimeout = TimeSpan.FromSeconds(15);
        static readonly TimeSpan AnswerTimeout = TimeSpan.FromSeconds(5);
        static readonly TimeSpan DisconnectTimeout = TimeSpan.FromSeconds(2);

        public class UARTResponseClass
        {
            public bool IsSuccessful { get; set; }
            public bool IsCanceled { get; set; }
            /// <summary>
            /// The decoded value of a read.
            /// </summary>
            public object ResultObject { get; set; }
            /// <summary>
            /// The answer as received (the whole answer frame, or the error answer); empty when none came.
            /// </summary>
            public List<byte> UARTResponse { get; set; } = new List<byte>();
        }

        public BLEDevice(BLEDeviceStruct bleDeviceStruct)
        {
            BLEDeviceStruct = bleDeviceStruct;
            myBLEDevice = bleDeviceStruct.BLEDevice;
            BLEDeviceName = myBLEDevice?.Name;
            ConnectionTimeoutTimer.TimerElapsedEvent += (s, e) => myBLEDevice?.CancelConnection();
        }

        #region Events
        /// <summary>
        /// Sender: the new ConnectionStatus.
        /// </summary>
        public event EventHandler ConnectionStateChanged;
        /// <summary>
        /// Sender: each IGattService discovered.
        /// </summary>
        public event EventHandler GattServiceChanged;
        /// <summary>
        /// Sender: each IGattCharacteristic discovered.
        /// </summary>
        public event EventHandler GattCharacteristicChanged;
        /// <summary>
        /// Once per connection, when RX and TX are known.
        /// </summary>
        public event EventHandler UARTReadyChangedEvent;
        /// <summary>
        /// Sender: the agreed MTU (int).
        /// </summary>
        public event EventHandler MTUSizeChanged;
        public event EventHandler SoftwareRevisionChanged;
        public event EventHandler SerialNumberChanged;
        public event EventHandler DFUServiceChanged;
        #endregion

        #region Properties
        public BLEDeviceStruct BLEDeviceStruct { get; }
        public IDevice myBLEDevice { get; }
        /// <summary>
        /// The technical (Bluetooth) name.
        /// </summary>
        public string BLEDeviceName { get; set; }
        public string BLEDeviceTechnicalName { get; set; }
        public string MacAdress => BLEDeviceStruct.MacAdress;
        public bool IsConnected => myBLEDevice != null && myBLEDevice.IsConnected();
        /// <summary>
        /// Cancels the connection attempt when it runs down before the device connected.
        /// </summary>
        public CancelableTimer ConnectionTimeoutTimer { get; } = new CancelableTimer(ConnectionTimeout);
        public string DFU_Path => StaticPaths.InternalDFU_Path;
        /// <summary>
        /// The number in the software revision string (0 until read).
        /// </summary>
        public int SoftwareRevision { get; private set; }
        public bool IsDFUAvailable { get; private set; }
        public bool IsUARTSubscribed { get; private set; }

        /// <summary>
        /// The device notifies its answers on it (the caller subscribes and hands them to UART_RX_Reciever).
        /// </summary>
        public IGattCharacteristic RXCharacteristic { get; set; }
        /// <summary>
        /// The app writes its requests on it.
        /// </summary>
        public IGattCharacteristic TXCharacteristic { get; set; }
        public IGattCharacteristic SoftwareRevisionCharacteristic { get; set; }
        public IGattCharacteristic SerialNumberCharacteristic { get; set; }
        public IGattCharacteristic HardwareRevisionCharacteristic { get; set; }
        public IGattCharacteristic DFU_GATTCharacteristic { get; set; }
        public IGattCharacteristic DFU_CONTROL_POINT_GATTCharacteristic { get; set; }
        public IGattCharacteristic DFU_PACKET_GATTCharacteristic { get; set; }
        #endregion

        readonly CompositeDisposable Subscriptions = new CompositeDisposable();
        readonly SemaphoreSlim UARTLock = new SemaphoreSlim(1, 1);
        readonly object AnswerLock = new object();
        List<byte> AnswerBytes;
        TaskCompletionSource<List<byte>> AnswerReceived;

        #region Connection
        /// <summary>
        /// Connects and reports every connection state with ConnectionStateChanged; the caller discovers the services.
        /// </summary>
        /// <param name="AutoConnect">Wait for the device however long it takes (no ConnectionTimeoutTimer).</param>
        /// <param name="HighConnectionPriority">Asked for by the firmware transfer; the stand-in radio has one speed.</param>
        public void ConnectToDeviceAndSubscribe(bool AutoConnect, bool HighConnectionPriority)
        {
            Subscriptions.Add(myBLEDevice.WhenStatusChanged().Subscribe(OnConnectionStatus));
            if (!AutoConnect)
            {
                ConnectionTimeoutTimer.Start();
            }
            myBLEDevice.Connect();
        }

        void OnConnectionStatus(ConnectionStatus Status)
        {
            if (Status == ConnectionStatus.Connected)
            {
                ConnectionTimeoutTimer.Stop();
            }
            else if (Status == ConnectionStatus.Disconnected)
            {
                ResetUART();
            }
            ConnectionStateChanged?.Invoke(Status, EventArgs.Empty);
        }

        /// <summary>
        /// Ends the connection without reporting it (the caller cleans up itself) and forgets the UART state.
        /// </summary>
        /// <param name="ClearGattCharacteristics">Also forget the characteristics, so a new connection finds them anew.</param>
        public async Task DisconnectAndClear(bool ClearGattCharacteristics = true)
        {
            ConnectionTimeoutTimer.Stop();
            Subscriptions.Clear();
            if (myBLEDevice != null && myBLEDevice.Status != ConnectionStatus.Disconnected)
            {
                Task Disconnected = myBLEDevice.WhenStatusChanged().FirstAsync(s => s == ConnectionStatus.Disconnected).ToTask();
                myBLEDevice.CancelConnection();
                await Task.WhenAny(Disconnected, Task.Delay(DisconnectTimeout));
            }
            ResetUART();
            if (ClearGattCharacteristics)
            {
                RXCharacteristic = null;
                TXCharacteristic = null;
                SoftwareRevisionCharacteristic = null;
                SerialNumberCharacteristic = null;
                HardwareRevisionCharacteristic = null;
                DFU_GATTCharacteristic = null;
                DFU_CONTROL_POINT_GATTCharacteristic = null;
                DFU_PACKET_GATTCharacteristic = null;
            }
        }

        public void SetMTUSize(int Size)
        {
            Subscriptions.Add(myBLEDevice.RequestMtu(Size).Subscribe(NewSize => MTUSizeChanged?.Invoke(NewSize, EventArgs.Empty), Error => { }));
        }

        public int GetCurrentMTUSize()
        {
            return myBLEDevice.MtuSize;
        }

        public void Dispose()
        {
            ConnectionTimeoutTimer.Stop();
            Subscriptions.Dispose();
            ResetUART();
        }
        #endregion

        #region GATT
        public void GetGattServices()
        {
            Subscriptions.Add(myBLEDevice.DiscoverServices().Subscribe(Service => GattServiceChanged?.Invoke(Service, EventArgs.Empty), Error => { }));
        }

        public void GetGattCharacteristics(Guid ServiceUuid)
        {
            Subscriptions.Add(myBLEDevice.GetKnownService(ServiceUuid)
                .SelectMany(Service => Service.DiscoverCharacteristics())
                .Subscribe(OnCharacteristicDiscovered, Error => { }));
        }

        /// <summary>
        /// Like GetGattCharacteristics, for the given characteristics of the service only.
        /// </summary>
        public void GetKnownCharacteristic(Guid ServiceUuid, params Guid[] CharacteristicUuids)
        {
            Subscriptions.Add(myBLEDevice.GetKnownService(ServiceUuid)
                .SelectMany(Service => Service.DiscoverCharacteristics())
                .Where(Characteristic => CharacteristicUuids.Contains(Characteristic.Uuid))
                .Subscribe(OnCharacteristicDiscovered, Error => { }));
        }

        void OnCharacteristicDiscovered(IGattCharacteristic Characteristic)
        {
            if (Characteristic.Service.Uuid == GattDefinesClass.DFU_SERVICE && !IsDFUAvailable)
            {
                IsDFUAvailable = true;
                DFUServiceChanged?.Invoke(Characteristic.Service, EventArgs.Empty);
            }
            GattCharacteristicChanged?.Invoke(Characteristic, EventArgs.Empty);
        }

        /// <summary>
        /// True when RX and TX are known; the first time per connection it raises UARTReadyChangedEvent.
        /// </summary>
        public bool CheckIfGattUARTIsReady()
        {
            if (RXCharacteristic == null || TXCharacteristic == null)
            {
                return false;
            }
            bool IsFirstTime;
            lock (AnswerLock)
            {
                IsFirstTime = !IsUARTSubscribed;
                IsUARTSubscribed = true;
            }
            if (IsFirstTime)
            {
                UARTReadyChangedEvent?.Invoke(this, EventArgs.Empty);
            }
            return true;
        }

        public void ReadSoftwareRevision()
        {
            Subscriptions.Add(SoftwareRevisionCharacteristic.Read().Subscribe(Result =>
            {
                string Digits = new string(Encoding.ASCII.GetString(Result.Data).Where(char.IsDigit).ToArray());
                SoftwareRevision = Digits.Length > 0 ? int.Parse(Digits) : 0;
                SoftwareRevisionChanged?.Invoke(SoftwareRevision, EventArgs.Empty);
            }, Error => { }));
        }

        public void ReadSerialNumber()
        {
            Subscriptions.Add(SerialNumberCharacteristic.Read().Subscribe(Result =>
                SerialNumberChanged?.Invoke(Encoding.ASCII.GetString(Result.Data), EventArgs.Empty), Error => { }));
        }

        /// <summary>
        /// The name the device has on air (its GAP name).
        /// </summary>
        public string ReadBLEDeviceName()
        {
            return myBLEDevice.Name;
        }
        #endregion

        #region UART
        /// <summary>
        /// Takes the notifications of RX; they complete the answer of the open request.
        /// </summary>
        public void UART_RX_Reciever(byte[] Data)
        {
            lock (AnswerLock)
            {
                // Nothing is asked: the notification answers nothing.
                if (AnswerReceived == null)
                {
                    return;
                }
                AnswerBytes.AddRange(Data);
                if (IsAnswerComplete(AnswerBytes))
                {
                    AnswerReceived.TrySetResult(AnswerBytes.ToList());
                }
            }
        }

        static bool IsAnswerComplete(List<byte> Answer)
        {
            if (Answer.Count > 0 && Answer[0] == ErrorPrefix)
            {
                return Answer.Count >= ErrorLength;
            }
            return Answer.Count >= HeaderLength && Answer.Count >= HeaderLength + (Answer[2] | (Answer[3] << 8));
        }

        /// <summary>
        /// Sends one request and waits for its answer; IsSuccessful when the answer (not an error) came in time.
        /// </summary>
        async Task<UARTResponseClass> SendCommandAsync(byte Target, byte Command, IEnumerable<byte> Payload = null)
        {
            List<byte> Request = new List<byte>(Payload ?? Enumerable.Empty<byte>());
            Request.InsertRange(0, new byte[] { Target, Command, (byte)Request.Count, (byte)(Request.Count >> 8) });
            UARTResponseClass Response = new UARTResponseClass();

            await UARTLock.WaitAsync();
            try
            {
                if (TXCharacteristic == null)
                {
                    return Response;
                }
                TaskCompletionSource<List<byte>> Answer = new TaskCompletionSource<List<byte>>(TaskCreationOptions.RunContinuationsAsynchronously);
                lock (AnswerLock)
                {
                    AnswerBytes = new List<byte>();
                    AnswerReceived = Answer;
                }
                int PacketSize = GetCurrentMTUSize() - 3;
                for (int Sent = 0; Sent < Request.Count; Sent += PacketSize)
                {
                    await TXCharacteristic.Write(Request.Skip(Sent).Take(PacketSize).ToArray());
                }
                if (await Task.WhenAny(Answer.Task, Task.Delay(AnswerTimeout)) == Answer.Task)
                {
                    Response.UARTResponse = await Answer.Task;
                    Response.IsSuccessful = Response.UARTResponse[0] == Target && Response.UARTResponse[1] == Command;
                }
            }
            catch (Exception)
            {
                // The write failed (no connection) or the connection ended before the answer.
            }
            finally
            {
                lock (AnswerLock)
                {
                    AnswerReceived = null;
                }
                UARTLock.Release();
            }
            return Response;
        }

        /// <summary>
        /// A request whose answer payload is decoded into ResultObject.
        /// </summary>
        async Task<UARTResponseClass> ReadAsync(byte Target, byte Command, Func<List<byte>, object> Decode, params byte[] Request)
        {
            UARTResponseClass Response = await SendCommandAsync(Target, Command, Request);
            if (Response.IsSuccessful)
            {
                Response.ResultObject = Decode(Payload(Response));
            }
            return Response;
        }

        static List<byte> Payload(UARTResponseClass Response)
        {
            return Response.UARTResponse.Skip(HeaderLength).ToList();
        }

        /// <summary>
        /// A new connection has its own UART state; an open request ends without answer.
        /// </summary>
        void ResetUART()
        {
            lock (AnswerLock)
            {
                IsUARTSubscribed = false;
                AnswerReceived?.TrySetCanceled();
            }
        }
        #endregion
    }
}
