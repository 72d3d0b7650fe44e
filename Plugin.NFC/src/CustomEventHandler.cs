namespace Plugin.NFC
{
    /// <summary>
    /// Indicator and data are optional, so handlers must accept false and a null array when the
    /// raiser omits them.
    /// </summary>
    public delegate void CustomEventHandler(Event_Names Name, bool indicator = false, byte[] data = null);
}
