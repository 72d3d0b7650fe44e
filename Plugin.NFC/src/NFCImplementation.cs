using Android.App;
using Android.Content;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Java.IO;
using System;
using System.Collections.Generic;
using Java.Lang;
using System.Linq;
using System.Timers;
using System.Threading.Tasks;
using System.Security.Cryptography;


namespace Plugin.NFC
{
    /// <summary>
    /// Implementation for NFC
    /// </summary>
    public class NFCImplementation : INFC
    {
        private NfcAdapter _nfcAdapter;

        private byte[] DataToWrite { get; set; }

        private byte[] DataToWriteWithCMD { get; set; }
        private byte[] ReadData { get; set; }
        /// <summary>
        /// Each entry must hold at least four bytes, and only the first four are sent. It must be
        /// set before any read or write.
        /// </summary>
        public List<byte[]> PasswordList { get; set; }
        /// <summary>
        /// Holds the tag from the last discovery intent until StopListening, so StartListening can
        /// reuse it without a new tap.
        /// </summary>
        private Tag AndroidTag = null;

        private Context CurrentContext
        {
            get
            {
                return CrossNFC.AppContext;
            }
        }
        private Activity CurrentActivity
        {
            get { return CrossNFC.GetCurrentActivity(true); }
        }

        public bool IsAvailable
        {
            // With permission granted but no adapter, the last computed value is returned
            // unchanged.
            get
            {
                //no permission
                if (CurrentContext.CheckCallingOrSelfPermission(Android.Manifest.Permission.Nfc) != Android.Content.PM.Permission.Granted)
                {
                    _IsAvailable = false;
                }
                //permission granted
                else if (_nfcAdapter != null)
                {
                    _IsAvailable = true;
                }
                return _IsAvailable;
            }
            // Assigned values are discarded.
            set
            {
            }
        }

        public bool IsReading { get; set; } = false;

        public bool IsEnabled
        {
            get
            {
                // The short-circuit keeps _nfcAdapter.IsEnabled from being read when IsAvailable
                // is false.
                return IsAvailable && _nfcAdapter.IsEnabled;
            }
        }


        public bool IsWritingTagSupported
        {
            get { return true; }
        }

        public event CustomEventHandler OnEventAppeared;

        public bool CloseSession { get; set; }

        /// <summary>
        /// Static, so the pending action is shared by every instance.
        /// </summary>
        public static NFCAction Action = NFCAction.doNothing;


        private bool _IsAvailable = false;
        private object _AndroidNFCAdapter;
        public object AndroidNFCAdapter { get => _AndroidNFCAdapter;
            // The raw object is stored as given. If it is not an NfcAdapter, the cast failure is
            // swallowed and the previous adapter stays in use.
            set {
                _AndroidNFCAdapter = value;
                try
                {
                    _nfcAdapter = (NfcAdapter)value;
                }
                catch (System.Exception)
                {
                }
            }
        }

        public NFCImplementation()
        {
            _nfcAdapter = NfcAdapter.GetDefaultAdapter(CurrentContext);
        }


        public void StartReading(bool CloseSession = true, string Description = null)
        {
            IsReading = true;
            this.CloseSession = CloseSession;
            Create_NFC_Action();
            StartListening(Description);
        }

        /// <summary>
        /// Before each write mode, we should authenticate with the tag
        /// </summary>
        /// 
        public void StartWriting(byte[] payload, string Description = null)
        {
            DataToWrite = payload;
            DataToWriteWithCMD = new byte[0];
            ReadData = new byte[0];
            IsReading = false;
            Create_NFC_Action();
            StartListening(Description);
        }

        /// <summary>
        /// ReadData is the tag content the payloads are compared against; only blocks that differ
        /// from it are written.
        /// </summary>
        public void StartWriting(byte[] payload, byte[] payloadWithCMD, byte[] ReadData, string Description = null)
        {
            DataToWrite = payload;
            DataToWriteWithCMD = payloadWithCMD;
            this.ReadData = ReadData;
            IsReading = false;
            Create_NFC_Action();
            StartListening(Description);
        }

        public void StartListening(string Description = null)
        {
            if (_nfcAdapter == null) return;
            // A tag still held from an earlier discovery is acted on at once instead of waiting
            // for another tap.
            if (AndroidTag != null)
            {
                DoNFC_Action(Action);
                return;
            }
            // SingleTop routes the dispatch back to the running activity as a new intent rather
            // than starting another instance.
            var tagDetected = new Intent(CurrentActivity, CurrentActivity.GetType())
              .AddFlags(ActivityFlags.SingleTop);
            var pendingIntent = PendingIntent.GetActivity(CurrentActivity, 0, tagDetected, 0);
            // Null filters and tech lists mean every discovered tag is dispatched to this
            // activity.
            _nfcAdapter.EnableForegroundDispatch(CurrentActivity, pendingIntent, null, null);
            System.Console.WriteLine("***************** Enabling ForeGroundDispatch **********************\n");


        }


        public void StopListening(string ErrorMessage = null)
        {
            if (_nfcAdapter != null)
            {
                _nfcAdapter.DisableForegroundDispatch(CurrentActivity);
            }
            // Dropping the tag makes the next StartListening wait for a fresh discovery.
            if (AndroidTag != null)
            {
                AndroidTag.Dispose();
                AndroidTag = null;
            }
        }

        internal void HandleNewIntent(Intent intent)
        {
            // Recomputed from IsReading before the tag is taken, so the action matches the last
            // Start call.
            Create_NFC_Action();

            if (intent == null) return;
            if (intent.Action == NfcAdapter.ActionTagDiscovered || intent.Action == NfcAdapter.ActionNdefDiscovered)
            {

                AndroidTag = intent.GetParcelableExtra(NfcAdapter.ExtraTag) as Tag;

                if (AndroidTag != null)
                {
                    /* you first need to present password using the command : 
                    Request format for mode Present Password, 32-bit password mode:
                    b5 b4 b3 b2 b1 b0	8 bits	32 bits	32 bits
                    
                    SOF Flags Command
                    Code 								Password Password Identifier
                    0x10(Present Password, 32-bit password mode)
                    In response, you receive 00 (success)
                    otherwise you receive 10 (error)

                    If you your tag is protected with a WRITE password or RW password 
                    you have to present the password before each write mode*/

                    DoNFC_Action(Action);
                }

            }
        }

        private void Create_NFC_Action()
        {
            if (IsReading)
            {
                Action = NFCAction.read;
            }
            else
            {
                Action = NFCAction.write;
            }
        }

        private void DoNFC_Action(NFCAction Action)
        {
            CustomEventHandler OnEventAppeared = this.OnEventAppeared;
            // Raised before authentication, so it fires even when no password is accepted.
            OnEventAppeared?.Invoke(Event_Names.TAG_CONNECTED, false, null);
            byte[] errorcode;
            switch (Action)
            {
                case NFCAction.read:
                    errorcode = SendPresentPasswordCommand(AndroidTag, 1);

                    // Only status 0 from the password step lets the read go on. Rejection is
                    // reported by SendPresentPasswordCommand, not here.
                    if (errorcode[0] == 0)
                    {
                        var data = SendReadMultipleBlockCommand(AndroidTag);
                        if (!IsError(data))
                        {
                            CustomEventHandler OnReadEvent = OnEventAppeared;
                            if (OnReadEvent != null)
                            {
                                OnReadEvent.Invoke(Event_Names.READ_SUCCESS, false, data);
                            }
                        }
                    }
                    break;
                case NFCAction.write:
                    errorcode = SendPresentPasswordCommand(AndroidTag, 1);
                    if (errorcode[0] != 0)
                    {
                        return;

                    }

                    // The first pass compares DataToWrite against the ReadData the caller
                    // supplied.
                    byte[] status = SendWriteMultipleBlockCommand(AndroidTag, DataToWrite);
                    if (IsError(status))
                    {
                        break;
                    }
                    //after writing raw data, complete this saved ordre
                    ReadData = DataToWrite;
                    status = SendWriteMultipleBlockCommand(AndroidTag, DataToWriteWithCMD);
                    if (!IsError(status))
                    {
                        CustomEventHandler OnWriteEvent = OnEventAppeared;
                        if (OnWriteEvent != null)
                        {
                            OnWriteEvent.Invoke(Event_Names.WRITE_SUCCESS, false, null);
                        }
                    }
                    break;
                case NFCAction.doNothing:
                    break;
            }

        }

        /// <summary>
        /// 10 (0x0A) is the failure marker the send helpers return. Seeing it here also raises
        /// TAG_DISCONNECTED. data must not be empty.
        /// </summary>
        private bool IsError(byte[] data)
        {
            if (data[0] == 10)
            {
                CustomEventHandler _OnEventAppeared = OnEventAppeared;
                _OnEventAppeared?.Invoke(Event_Names.TAG_DISCONNECTED, false, null);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tries PasswordList in order and returns the first response whose status is 0. A status
        /// of 1 moves on to the next password, and any other status retries the same one. An empty
        /// list returns {10} and raises PASSWORD with false.
        /// </summary>
        private byte[] SendPresentPasswordCommand(Tag myTag, byte PasswordNumber)
        {
            byte[] errorCode = new byte[] { 10 };
            int IndexPassword = 0;
            foreach (byte[] password in PasswordList)
            {
                byte[] PresentPasswordCommand = new byte[] { 0x02, 0xB3, 0x02, PasswordNumber, password[0], password[1], password[2], password[3] };
                int b = 1;
                do
                {
                    try
                    {

                        NfcV nfcVTag = Android.Nfc.Tech.NfcV.Get(myTag);
                        // Closed first so each attempt starts from a fresh connection.
                        nfcVTag.Close();
                        try
                        {
                            nfcVTag.Connect();
                        }
                        catch (System.Exception)
                        {
                            // A failed Connect only raises TAG_DISCONNECTED. The Transceive that
                            // follows then fails and the outer catch returns {10}.
                            CustomEventHandler _OnEventAppeared = OnEventAppeared;
                            _OnEventAppeared?.Invoke(Event_Names.TAG_DISCONNECTED, false, null);
                        }

                        errorCode = nfcVTag.Transceive(PresentPasswordCommand);
                        if ((errorCode[0] == 0) || (errorCode[0] == 1))
                        {
                            b = 0;
                            if (errorCode[0] == 0)
                            {
                                CustomEventHandler _OnEventAppeared = OnEventAppeared;
                                _OnEventAppeared?.Invoke(Event_Names.PASSWORD, true, password);
                                return errorCode;
                            }
                            else
                            {
                                IndexPassword++;
                            }
                        }

                    }
                    catch (System.Exception)
                    {

                        // Any exception ends the search without trying the remaining passwords.
                        return new byte[] { 10 };
                    }
                } while (b != 0);
            }
            // True only when every password was answered with 1, or the list is empty.
            if (IndexPassword == PasswordList.Count)
            {
                CustomEventHandler _OnEventAppeared = OnEventAppeared;
                _OnEventAppeared?.Invoke(Event_Names.PASSWORD, false, null);
            }
            return errorCode; ;

        }

        /// <summary>
        /// Only StartAddress[1], the low byte, is sent, so block numbers must stay below 256. Block
        /// 256 ({0x01, 0x00}) would address block 0.
        /// </summary>
        private byte[] SendWriteSingleBlockCommand(Tag myTag, byte[] StartAddress, byte[] DataToWrite)
        {
            byte[] errorCode = new byte[] { 0xFF };

            //WriteSingleBlock command: 02 21 AB DD DD DD DD
            //AB = block position
            //DD DD DD DD = 32-bit data
            //Flag field = 02 for “High Data Rate” mode

            //Request format with option flag not set, all data bytes
            //SOF Flags Command Code

            //AA BB CC CC DD DD DD DD
            //AA = block number
            //BB BB CC CC = block number

            byte[] WriteSingleBlockCmd = new byte[] { 0x02, 0x21, StartAddress[1], DataToWrite[0], DataToWrite[1], DataToWrite[2], DataToWrite[3] };

            int b = 1;
            do
            {
                try
                {
                    Android.Nfc.Tech.NfcV nfcVTag = Android.Nfc.Tech.NfcV.Get(myTag);

                    // Falls back to NfcA when the tag has no NfcV technology. On that path a
                    // status of 0 or 1 ends the loop, while NfcV needs 0.
                    if (nfcVTag == null)
                    {
                        Android.Nfc.Tech.NfcA nfcATag = Android.Nfc.Tech.NfcA.Get(myTag);
                        nfcATag.Close();
                        try
                        {
                            nfcATag.Connect();
                        }
                        catch (System.Exception)
                        {
                            CustomEventHandler _OnEventAppeared = OnEventAppeared;
                            _OnEventAppeared?.Invoke(Event_Names.TAG_DISCONNECTED, false, null);
                        }
                        errorCode = nfcATag.Transceive(WriteSingleBlockCmd);
                        if ((errorCode[0] == 0) || (errorCode[0] == 1))
                        {
                            b = 0;
                        }
                    }
                    else
                    {
                        // Any NfcV exception or nonzero status ends the write with {10}.
                        nfcVTag.Close();
                        try
                        {
                            nfcVTag.Connect();
                            errorCode = nfcVTag.Transceive(WriteSingleBlockCmd);

                            if ((errorCode[0] == 0))
                            {
                                b = 0;
                            }
                            else
                            {
                                return new byte[] { 10 };
                            }
                        }
                        catch (System.Exception)
                        {
                            return new byte[] { 10 };
                        }

                    }

                }
                catch (System.Exception)
                {

                    return new byte[] { 10 };
                }
            }
            while (b != 0);
            return errorCode;
        }

        /// <summary>
        /// Pads DataToWrite with 0xFF to whole 4-byte blocks and writes only blocks that differ
        /// from ReadData. Example: 10 bytes become 12, with bytes 10 and 11 set to 0xFF, and go out
        /// as blocks 0 to 2.
        /// </summary>
        private byte[] SendWriteMultipleBlockCommand(Tag myTag, byte[] DataToWrite)
        {
            int attempt_count = 0;
            // An empty payload skips the loop and returns {0x01}, which IsError does not count as
            // failure.
            byte[] ReturnedData = new byte[] { 0x01 };
            int taille = DataToWrite.Length;
            while ((taille % 4) != 0)
            {
                taille++;
            }
            byte[] DataToTransmit = new byte[taille];
            //adjust buffer
            for (int i = 0; i < taille; i++)
            {
                if (i < DataToWrite.Length)
                {
                    DataToTransmit[i] = DataToWrite[i];
                }
                else
                {
                    DataToTransmit[i] = 0xFF;
                }
            }
            //if data to write are different from data existing in the tag we rewrite them
            List<byte> ListDataToWrite = DataToTransmit.ToList(),
             ListDataFromTag = ReadData.ToList();

            // Always 0, so writing starts at block 0 and the block number rises by one per 4
            // bytes.
            int PagePositionInt = Convert2BytesHexaFormatToInt(0x00);
            byte[] PagePositionByte = ConvertIntTo2BytesHexaFormat(PagePositionInt);

            for (int i = 0; i < taille; i += 4)
            {
                
                int decimalPagePosition0 = PagePositionByte[0];
                int decimalPagePosition1 = PagePositionByte[1];
                // Reset for each block, so a run that ends with skipped blocks returns status 0.
                ReturnedData[0] = 0x00;

                if (ListDataFromTag.Skip(i).Take(4).ToArray().SequenceEqual(ListDataToWrite.Skip(i).Take(4).ToArray()))
                {
                    attempt_count = 0;
                }
                else
                {
                    ReturnedData = SendWriteSingleBlockCommand(myTag, new byte[] { (byte)decimalPagePosition0, (byte)decimalPagePosition1 }, new byte[] { DataToTransmit[i], DataToTransmit[i + 1], DataToTransmit[i + 2], DataToTransmit[i + 3] });

                    if (ReturnedData[0] != 0)
                    {
                        ReturnedData[0] = 0x0A;
                        // Undoes the loop's i += 4. Because continue also skips the page
                        // increment, the same block is retried.
                        i -= 4;
                        attempt_count++;

                        // Six straight failures on one block abort the write. attempt_count resets
                        // after each success or skipped block.
                        if (attempt_count > 5) // if failed multiple times, tell the user
                        {
                            CustomEventHandler _OnEventAppeared = OnEventAppeared;
                            _OnEventAppeared?.Invoke(Event_Names.WRITE_FAILED, false, null);
                            return ReturnedData;
                        }
                        else
                        {
                            // Blocks the calling thread for 10 ms between retries.
                            System.Threading.Tasks.Task.Delay(10).GetAwaiter().GetResult(); 
                            continue;
                        }

                        
                    }
                    else attempt_count = 0;
                }
                PagePositionInt++;
                PagePositionByte = ConvertIntTo2BytesHexaFormat(PagePositionInt);

            }
            return ReturnedData;
        }

        /// <summary>
        /// Returns the raw response: the status byte first, then the block's data bytes. As with
        /// writes, only the low address byte is sent.
        /// </summary>
        private byte[] SendReadSingleBlockCommand(Tag myTag, byte[] StartAddress)
        {
            byte[] errorCode = new byte[] { 10 };

            //ReadSingleBlock command: 02 20 AB: 
            //AB = block position
            //Flag field = 02 for “High Data Rate” mode

            //Request format with option flag not set, all data bytes
            //SOF Flags Command Code

            //AA BB    XX
            //AA = block number
            //BB = block number

            //response
            //SOF Response flags 	Date 	extension

            //00 	DD DD DD DD 	XX

            //00 = error code , no error
            //DD DD DD DD 4 bytes data to read
            //XX extension

            byte[] readSingleBlockCmd = new byte[] { 0x02, 0x20, StartAddress[1] };

            int b = 1;
            do
            {
                try
                {
                    Android.Nfc.Tech.NfcV nfcVTag = Android.Nfc.Tech.NfcV.Get(myTag);

                    // Without NfcV, NfcA is used. If NfcA is missing too, TAG_DISCONNECTED is
                    // raised and {10} returned.
                    if (nfcVTag == null)
                    {
                        Android.Nfc.Tech.NfcA nfcATag = Android.Nfc.Tech.NfcA.Get(myTag);
                        if (nfcATag == null)
                        {
                            CustomEventHandler _OnEventAppeared = OnEventAppeared;
                            _OnEventAppeared?.Invoke(Event_Names.TAG_DISCONNECTED, false, null);
                            return new byte[] { 10 };
                        }
                        nfcATag.Close();
                        nfcATag.Connect();
                        errorCode = nfcATag.Transceive(readSingleBlockCmd);
                        if ((errorCode[0] == 0) || (errorCode[0] == 1))
                        {
                            b = 0;
                        }
                    }
                    else
                    {
                        nfcVTag.Close();
                        try
                        {
                            nfcVTag.Connect();
                        }
                        catch (System.Exception)
                        {
                            CustomEventHandler _OnEventAppeared = OnEventAppeared;
                            _OnEventAppeared?.Invoke(Event_Names.READ_FAILED, false, null);
                            return new byte[] { 10 };
                        }
                        errorCode = nfcVTag.Transceive(readSingleBlockCmd);

                        // On NfcV a nonzero status raises READ_FAILED and returns {10}.
                        if ((errorCode[0] == 0))
                        {
                            b = 0;
                        }
                        else
                        {
                            CustomEventHandler _OnEventAppeared = OnEventAppeared;
                            _OnEventAppeared?.Invoke(Event_Names.READ_FAILED, false, null);
                            return new byte[] { 10 };
                        }
                    }

                }
                catch (System.Exception)
                {
                    CustomEventHandler _OnEventAppeared = OnEventAppeared;
                    _OnEventAppeared?.Invoke(Event_Names.READ_FAILED, false, null);
                    return new byte[] { 10 };
                }
            }
            while (b != 0);
            return errorCode;
        }

        /// <summary>
        /// Reads 512 bytes as 128 blocks of 4 at addresses 0 to 127, so each address fits in the
        /// single byte sent. Tag byte n lands at data[n], and data[512] stays 0.
        /// </summary>
        private byte[] SendReadMultipleBlockCommand(Tag myTag)
        {
            var isError = 0 > 1;
            int i;
            int j = 0;
            int NumberOfByteToRead = 512;

            byte[] data = new byte[NumberOfByteToRead + 1];

            // i stops at 508, the start of the last full block.
            for (i = 0; i <= NumberOfByteToRead - 4; i += 4)
            {
                int blockAdress = i / 4;
                byte[] ErrorcodeAndfourRetrievedBytes = SendReadSingleBlockCommand(myTag, new byte[] { (byte)blockAdress, (byte)blockAdress });
                // Status 10 is passed straight through. Any other nonzero status becomes {10},
                // after its bytes have been copied.
                if (ErrorcodeAndfourRetrievedBytes[0] == 10)
                {
                    return ErrorcodeAndfourRetrievedBytes;
                }
                for (int block = 1; block < ErrorcodeAndfourRetrievedBytes.Length; block++)
                {
                    data[j] = ErrorcodeAndfourRetrievedBytes[block];
                    j++;
                }
                if (ErrorcodeAndfourRetrievedBytes[0] != 0)
                {
                    return new byte[] { 10 };
                }
            }

            if (isError)
            {
                data[0] = 0x0A;
            }

            return data;

        }



        /// <summary>
        /// Weights the byte as the high byte: 0x01 gives 256 and 0x00 gives 0.
        /// </summary>
        private static int Convert2BytesHexaFormatToInt(byte arrayToConvert)
        {
            int result = 0;
            result += ConvertByteToUnsignedInt(arrayToConvert) * 256;
            return result;
        }

        private static int ConvertByteToUnsignedInt(byte byteToConvert)
        {
            return (byteToConvert & 0x00FF);
        }

        /// <summary>
        /// Big-endian split, so 300 gives {0x01, 0x2C}. Values outside 0..65535 throw.
        /// </summary>
        private static byte[] ConvertIntTo2BytesHexaFormat(int numberToConvert)
        {
            if ((numberToConvert >= 0) && (numberToConvert <= 65535))
            {
                return new byte[] { (byte)((numberToConvert & 0x0000FF00) >> 8), (byte)(numberToConvert & 0x000000FF) };
            }

            else throw new System.Exception("Bad Parameter");
        }

        public enum NFCAction
        {
            doNothing,
            read,
            write
        }
    }
}
