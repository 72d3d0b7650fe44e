// Written for this repo: the shared part of CrossNFC, missing from the repo. The host sets Current at start (the
// Android head in its CrossNFC.Init, with NFCImplementation; elsewhere the host's own INFC).
namespace Plugin.NFC
{
    /// <summary>
    /// Access to the phone's NFC reader. Partial, so the Android head can add Init, OnNewIntent, AppContext and
    /// GetCurrentActivity.
    /// </summary>
    public static partial class CrossNFC
    {
        /// <summary>
        /// The reader the app talks to; null until the host has set it.
        /// </summary>
        public static INFC Current { get; set; }
    }
}
