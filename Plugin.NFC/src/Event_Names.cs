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
        PASSWORD,
        // Other names the app uses for the events above (NFCService, then NFCPopUpViewModel).
        ReadingError = READ_FAILED, NoiOSDevice = READ_FAILED,
        WritingError = WRITE_FAILED, UnfixableProblem = WRITE_FAILED,
        FoundNFC = TAG_CONNECTED, RW_ongoing = TAG_CONNECTED,
        ReadFinished = TAG_DISCONNECTED, RW_finished = TAG_DISCONNECTED,
        ReadSuccessfull = READ_SUCCESS, ClockFound = READ_SUCCESS,
        WriteFinished = WRITE_SUCCESS, SUCCESS = WRITE_SUCCESS,
        PinCodeIsActive = PINCODE, PinCode_NotInPassList = PINCODE,
        UsedPasswort = PASSWORD, DetectedClockUsedPassword = PASSWORD
    }
}
