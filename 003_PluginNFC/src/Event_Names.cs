namespace Plugin.NFC
{
    /// <summary>
    /// Names carried by every OnEventAppeared notification; only the name distinguishes read,
    /// write, connection and credential events.
    /// </summary>
    public enum Event_Names
    {
        READ_FAILED,
        WRITE_FAILED,
        TAG_CONNECTED,
        TAG_DISCONNECTED,
        READ_SUCCESS,
        WRITE_SUCCESS,
        PINCODE,
        PASSWORD
    }
}
