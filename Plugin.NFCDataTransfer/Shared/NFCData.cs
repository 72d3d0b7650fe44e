// Written for this repo in place of the maker's NFC transfer library (not in the repo).
using System.Collections.Generic;

namespace Plugin.NFCDataTransfer.Shared
{
    /// <summary>
    /// The data of a transfer, shared between the app and the library.
    /// </summary>
    public static class NFCData
    {
        /// <summary>
        /// The clocks whose passwords are presented to the tag, in this order.
        /// </summary>
        public static List<PasswordAndNameClass> ListOfAvailablePasswords { get; set; } = new List<PasswordAndNameClass>();

        /// <summary>
        /// The result of the last read; Data holds the tag's memory.
        /// </summary>
        public static NFCReadDataStruct SharedCodeDataToRead { get; set; } = new NFCReadDataStruct();

        /// <summary>
        /// Which parts of the time switch's memory a transfer covers.
        /// </summary>
        public class Transfer
        {
            public Transfer(bool Swt = false, bool Jalorlad = false, bool DatetimeM = false, bool Language = false)
            {
                SWT = Swt;
                JalousieRollladen = Jalorlad;
                TimeDate = DatetimeM;
                this.Language = Language;
            }

            public bool SWT { get; set; }
            public bool TimeDate { get; set; }
            public bool PosMethod { get; set; }
            public bool SummerwinterChange { get; set; }
            public bool Language { get; set; }
            public bool DisplayLight { get; set; }
            public bool Runtime { get; set; }
            public bool Shutterimpuls { get; set; }
            public bool AstroBlocking { get; set; }
            public bool JalousieRollladen { get; set; }
            public bool Returnimpuls { get; set; }
        }

        public class PosMethodFallback
        {
            public double GMT { get; set; }
            public int Latitude { get; set; }
            public int Longitude { get; set; }
        }

        /// <summary>
        /// A point on the screen in pixels, with the screen's size.
        /// </summary>
        public struct TouchStruct
        {
            public int TouchedXPosition { get; set; }
            public int TouchedYPosition { get; set; }
            public int DisplayHeight { get; set; }
            public int DisplayWidth { get; set; }
        }
    }

    public class PasswordAndNameClass
    {
        public string ClockName { get; set; }
        public int PasswordID { get; set; }
        /// <summary>
        /// Eight digits, e.g. "01181000"; each pair is sent as one byte (0x01, 0x18, 0x10, 0x00).
        /// </summary>
        public string Password { get; set; }
    }

    public struct NFCWriteDataStruct
    {
        public NFCWriteDataStruct(byte[] Data, byte[] CommandData, NFCData.Transfer TransferData, int NumberOfProjects, NFCData.PosMethodFallback PosData)
        {
            this.Data = Data;
            this.CommandData = CommandData;
            this.TransferData = TransferData;
            this.NumberOfProjects = NumberOfProjects;
            this.PosData = PosData;
        }

        /// <summary>
        /// The memory image the app built for the clock.
        /// </summary>
        public byte[] Data { get; }
        public byte[] CommandData { get; }
        public NFCData.Transfer TransferData { get; }
        public int NumberOfProjects { get; }
        public NFCData.PosMethodFallback PosData { get; }
    }

    public struct NFCReadDataStruct
    {
        public NFCReadDataStruct(NFCData.Transfer TransferData, byte[] Data, byte[] CommandData)
        {
            this.TransferData = TransferData;
            this.Data = Data;
            this.CommandData = CommandData;
        }

        public NFCData.Transfer TransferData { get; }
        /// <summary>
        /// The tag's memory after a read.
        /// </summary>
        public byte[] Data { get; }
        public byte[] CommandData { get; }
    }
}
