// Written for this repo in place of the maker's NFC transfer library (not in the repo).
namespace Plugin.NFCDataTransfer.Shared.ChangeEventEnums
{
    public enum en_ErrorCode
    {
        No_Error,
        ERROR_WRITING_MULTIPLE_PAGES,
        ERROR_WRITING_SINGLE_PAGE,
        ERROR_READING_MULTIPLE_PAGES,
        ERROR_READING_SINGLE_PAGE,
        ERROR_READING_SWT,
        ERROR_READING_SUMMERTIME,
        ERROR_READING_TIMEDATE,
        ERROR_READING_POSITION,
        ERROR_READING_LANGUAGE,
        ERROR_READING_LANGUAGE_VERSION,
        ERROR_READING_POSITION_VERSION,
        ERROR_WRITING_SWT,
        ERROR_WRITING_SUMMERTIME,
        ERROR_WRITING_TIMEDATE,
        ERROR_WRITING_POSITION,
        ERROR_WRITING_LANGUAGUE,
        CONNECTION_ERROR,
        ERROR_READING_SETTINGS,
        ERROR_WRITING_SWT_CHECKSUM,
        ERROR_WRITING_SETTINGS,
        ERROR_INVALID_COMMAND
    }

    /// <summary>
    /// The user PIN lock of the time switch.
    /// </summary>
    public enum PinCodeEnum
    {
        NotWritten,
        WrongPassword,
        Written
    }

    public enum ConnectionEnum
    {
        Connected,
        Disconnected,
        NFC_TouchTag
    }

    public enum TransferResult
    {
        NotStarted,
        Err,
        Successful
    }
}
