// Written for this repo in place of the maker's BLE_Commands library (not in the repo).
// BLE_UART_Checker reads every public static field of Target and of the *_Commands classes by
// reflection and unboxes it to byte, so each field there must be a byte.
namespace BLE_Commands.BLE_UART_Commands
{
    /// <summary>
    /// UART target bytes. The real values are not known from the app; these are sequential.
    /// </summary>
    public static class Target
    {
        public const byte System = 0x01;
        public const byte SWT = 0x02;
        public const byte Bluetooth = 0x03;
        public const byte Bluetooh_Central = 0x04;
        public const byte Display = 0x05;
        public const byte Input = 0x06;
        public const byte Language = 0x07;
        public const byte Position = 0x08;
        public const byte Remote = 0x09;
    }

    // Command bytes per target. The app names none of them, so these hold none.
    public static class System_Commands { }
    public static class SWT_Commands { }
    public static class Bluetooth_Commands { }
    public static class Bluetooh_Central_Commands { }
    public static class Display_Commands { }
    public static class Input_Commands { }
    public static class Language_Commands { }
    public static class Position_Commands { }
    public static class Remote_Commands { }

    /// <summary>
    /// UART error codes (the 16-bit code after the 0x45 prefix). The values follow the app's
    /// Extensions.UARTErrorCodes table; InvalidDateTime is not in it and takes the next free
    /// general code.
    /// </summary>
    public enum en_ErrorCodes
    {
        ERROR_BUSY = 0x01,
        ERROR_INVALID_PARAM = 0x02,
        ERROR_INVALID_STATE = 0x03,
        ERROR_INVALID_LENGTH = 0x04,
        ERROR_INVALID_DATA = 0x05,
        ERROR_TIMEOUT = 0x06,
        ERROR_NOT_FOUND = 0x07,
        ERROR_NO_MEM = 0x08,
        ERROR_FAILED = 0x09,
        InvalidDateTime = 0x0B,
        ERROR_CRC = 0x201,
        ERROR_UNKNOWN_TARGET = 0x501,
        ERROR_UNKNOWN_CMD = 0x502,
        ERROR_UNKNOWN_POST = 0x503
    }
}
