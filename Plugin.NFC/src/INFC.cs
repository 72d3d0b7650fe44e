using System.Collections.Generic;

namespace Plugin.NFC
{
    /// <summary>
    /// Shared contract for each platform; IsAvailable is set globally, while IsEnabled only
    /// reflects state after initialisation.
    /// </summary>
    public interface INFC
    {
        /// <summary>
        /// Specifies if the device has a NFC antenna.
        /// Will be calculated globally, NOT by plugin initialisation
        /// </summary>
        bool IsAvailable { get; set; }

        /// <summary>
        /// Stores the loaded password list
        /// </summary>
        List<byte[]> PasswordList { get; set; }

        /// <summary>
        /// Provides access to the global native android adapter object
        /// </summary>
        /// <value>
        /// Android native android.nfc.NfcAdapter class
        /// </value>
        object AndroidNFCAdapter { get; set; }

        /// <summary>
        /// Specifies if the device NFC antenna is enabled.
        /// Will be calculated by plugin initialisation
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Returns if a read requirement was set
        /// Will be used to provide an overlay
        /// </summary>
        bool IsReading { get; set; }

        /// <summary>
        /// Specifies if the device supports writing to a tag
        /// </summary>
        bool IsWritingTagSupported { get; }

        /// <summary>
        /// Initialize the reader. Needed for all platforms
        /// For an usage overlay on ios, set description
        /// And closeSession to false/ true
        /// if you should read twice or more for testing
        /// </summary>
        void StartReading(bool CloseSession = true, string Description = null);

        /// <summary>
        /// Initialize the passive listener (NFCReaderSession or a foreground dispatch depending on the platform).
        /// </summary>
        void StartListening(string Description = null);

        /// <summary>
        /// Set inactive the passive listener started by 'StartListening'
        /// either with an error message or without
        /// </summary>
        void StopListening(string ErrorMessage = null);

        /// <summary>
        /// Initialize the writer only for ios (NFC Tag 4). Call this method two times
        /// for requesting a tag and then for writing your data.
        /// Basic Command: New NTAG Tag 4 command format
        /// Be carefull if you use this under the foreground dispatch mode (android):
        /// You must call this method twice for requesting attributes or something
        /// Check the tag type
        /// </summary>
        void StartWriting(byte[] payload, string Description = null);

        /// <param name="payloadWithCMD"> For requesting you need to send the specific command from the tag reference manual</param>
        void StartWriting(byte[] payload, byte[] payloadWithCMD, byte[] ReadPayload, string Description = null);

        /// <summary>
        /// Subscribe an event with CustomEventHandler Syntax
        /// </summary>
        event CustomEventHandler OnEventAppeared;
    }
}
