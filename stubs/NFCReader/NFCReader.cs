// Stand-in for the phone's NFC reader (what Plugin.NFC's NFCImplementation does on Android's NfcAdapter): the host
// places a simulated time switch tag on it; reads and writes go to that tag's memory with the commands and the events
// of NFCImplementation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.NFC
{
    public class NFCReader : INFC
    {
        /// <summary>
        /// The radio time of one command: a read of the memory takes about 1.3 s, as on a phone.
        /// </summary>
        private static readonly TimeSpan CommandTime = TimeSpan.FromMilliseconds(10);

        /// <summary>
        /// The memory the reader reads: 128 blocks of 4 bytes.
        /// </summary>
        private const int NumberOfByteToRead = 512;

        public bool IsAvailable { get; set; } = true;

        public List<byte[]> PasswordList { get; set; } = new List<byte[]>();

        public object AndroidNFCAdapter { get; set; }

        public bool IsEnabled => IsAvailable;

        public bool IsReading { get; set; }

        public bool IsWritingTagSupported => true;

        public event CustomEventHandler OnEventAppeared;

        /// <summary>
        /// The tag from the last discovery, until it leaves or StopListening drops it, as in NFCImplementation.
        /// </summary>
        private TimeSwitchTag Tag;

        private bool Listening;

        private byte[] DataToWrite;
        private byte[] DataToWriteWithCMD;
        private byte[] ReadData;

        /// <summary>
        /// The tag comes into the reader's field; while the app listens, the pending read or write starts at once.
        /// </summary>
        public void PlaceTag(TimeSwitchTag tag)
        {
            tag.EnterField();
            Tag = tag;
            if (Listening)
                DoNFC_Action();
        }

        /// <summary>
        /// The tag leaves the field; a transfer under way fails.
        /// </summary>
        public void RemoveTag()
        {
            Tag = null;
        }

        public void StartReading(bool CloseSession = true, string Description = null)
        {
            IsReading = true;
            StartListening(Description);
        }

        /// <summary>
        /// Writes the whole payload.
        /// </summary>
        public void StartWriting(byte[] payload, string Description = null)
        {
            StartWriting(payload, payload, new byte[0], Description);
        }

        /// <summary>
        /// Writes the blocks of payload that differ from ReadData, then those of payloadWithCMD that differ from payload.
        /// </summary>
        public void StartWriting(byte[] payload, byte[] payloadWithCMD, byte[] ReadData, string Description = null)
        {
            DataToWrite = payload;
            DataToWriteWithCMD = payloadWithCMD;
            this.ReadData = ReadData;
            IsReading = false;
            StartListening(Description);
        }

        /// <summary>
        /// A tag still held from an earlier discovery is acted on at once.
        /// </summary>
        public void StartListening(string Description = null)
        {
            Listening = true;
            if (Tag != null)
                DoNFC_Action();
        }

        public void StopListening(string ErrorMessage = null)
        {
            Listening = false;
            Tag = null;
        }

        /// <summary>
        /// Runs on a thread of its own (the radio), so the caller goes on.
        /// </summary>
        private void DoNFC_Action()
        {
            bool reading = IsReading;
            Task.Run(() =>
            {
                Raise(Event_Names.TAG_CONNECTED);
                if (!SendPresentPasswordCommand())
                    return;
                if (reading)
                {
                    byte[] data = SendReadMultipleBlockCommand();
                    if (data != null)
                        Raise(Event_Names.READ_SUCCESS, false, data);
                }
                else if (SendWriteMultipleBlockCommand(DataToWrite, ReadData) && SendWriteMultipleBlockCommand(DataToWriteWithCMD, DataToWrite))
                {
                    Raise(Event_Names.WRITE_SUCCESS);
                }
            });
        }

        private void Raise(Event_Names Name, bool indicator = false, byte[] data = null)
        {
            OnEventAppeared?.Invoke(Name, indicator, data);
        }

        private byte[] Transceive(byte[] command)
        {
            TimeSwitchTag tag = Tag ?? throw new IOException("Tag was lost.");
            Thread.Sleep(CommandTime);
            return tag.Transceive(command);
        }

        /// <summary>
        /// Tries PasswordList in order (password number 1) and raises PASSWORD with the one the tag accepted, or with
        /// false when it accepted none. A lost tag ends the search without an event, as in NFCImplementation.
        /// </summary>
        private bool SendPresentPasswordCommand()
        {
            try
            {
                foreach (byte[] password in PasswordList)
                {
                    if (Transceive(new byte[] { 0x02, 0xB3, 0x02, 1, password[0], password[1], password[2], password[3] })[0] == 0)
                    {
                        Raise(Event_Names.PASSWORD, true, password);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            Raise(Event_Names.PASSWORD, false, null);
            return false;
        }

        /// <summary>
        /// Tag byte n lands at data[n]; as in NFCImplementation the array has one byte more, which stays 0.
        /// </summary>
        private byte[] SendReadMultipleBlockCommand()
        {
            byte[] data = new byte[NumberOfByteToRead + 1];
            try
            {
                for (int i = 0; i < NumberOfByteToRead; i += 4)
                {
                    byte[] answer = Transceive(new byte[] { 0x02, 0x20, (byte)(i / 4) });
                    if (answer[0] != 0)
                        throw new IOException("Read failed.");
                    Array.Copy(answer, 1, data, i, 4);
                }
            }
            catch (Exception)
            {
                Raise(Event_Names.READ_FAILED);
                Raise(Event_Names.TAG_DISCONNECTED);
                return null;
            }
            return data;
        }

        /// <summary>
        /// Pads DataToWrite with 0xFF to whole blocks and writes the blocks that differ from TagData, from block 0.
        /// </summary>
        private bool SendWriteMultipleBlockCommand(byte[] DataToWrite, byte[] TagData)
        {
            byte[] data = DataToWrite.Concat(Enumerable.Repeat((byte)0xFF, (4 - DataToWrite.Length % 4) % 4)).ToArray();
            try
            {
                for (int i = 0; i < data.Length; i += 4)
                {
                    if (TagData.Skip(i).Take(4).SequenceEqual(data.Skip(i).Take(4)))
                        continue;
                    if (Transceive(new byte[] { 0x02, 0x21, (byte)(i / 4), data[i], data[i + 1], data[i + 2], data[i + 3] })[0] != 0)
                        throw new IOException("Write failed.");
                }
            }
            catch (Exception)
            {
                Raise(Event_Names.WRITE_FAILED);
                Raise(Event_Names.TAG_DISCONNECTED);
                return false;
            }
            return true;
        }
    }
}
