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

    // Command bytes per target (the app names none of them; BLEDevice and the simulated time switch use these). A
    // request is [Target, Command, Length (2 bytes, low first), Payload]; see BLEDevice.cs for the payloads.
    public static class System_Commands
    {
        public const byte DateTime_Write = 0x01;
        public const byte DateTime_Read = 0x02;
        public const byte DeviceType_Write = 0x03;
        public const byte OperationMode_Write = 0x04;
        public const byte OperationMode_Read = 0x05;
        public const byte Random_Write = 0x06;
        public const byte Random_Read = 0x07;
        public const byte Cycle_Write = 0x08;
        public const byte Cycle_Read = 0x09;
        public const byte SummerWinter_Write = 0x0A;
        public const byte SummerWinter_Read = 0x0B;
        public const byte ReturnImpulse_Write = 0x0C;
        public const byte ReturnImpulse_Read = 0x0D;
        public const byte ShutterImpulse_Write = 0x0E;
        public const byte ShutterImpulse_Read = 0x0F;
        public const byte Jalousie_Write = 0x10;
        public const byte Jalousie_Read = 0x11;
        public const byte TransferCancel = 0x12;
        public const byte TransferComplete = 0x13;
    }

    public static class SWT_Commands
    {
        public const byte Delete = 0x01;
        public const byte SetIndex = 0x02;
        public const byte UsedCount_Read = 0x03;
        public const byte Write = 0x04;
        public const byte Read = 0x05;
        public const byte Crc_Write = 0x06;
        public const byte Climate_Write = 0x07;
        public const byte Climate_Read = 0x08;
        public const byte ClimateEnable_Write = 0x09;
        public const byte ClimateEnable_Read = 0x0A;
    }

    public static class Bluetooth_Commands
    {
        public const byte Name_Write = 0x01;
        public const byte Name_Read = 0x02;
        public const byte Unlock_Write = 0x03;
        public const byte Unlock_Read = 0x04;
        public const byte PinCode_Write = 0x05;
        public const byte PinCode_Read = 0x06;
    }

    /// <summary>
    /// The equipment (sensors) a time switch is connected to as central.
    /// </summary>
    public static class Bluetooh_Central_Commands
    {
        public const byte Connection_Write = 0x01;
        public const byte Data_Write = 0x02;
        public const byte Data_Read = 0x03;
        public const byte FirmwareUpdate_Write = 0x04;
        public const byte Erase_Write = 0x05;
    }

    public static class Display_Commands
    {
        public const byte LightTime_Write = 0x01;
        public const byte LightTime_Read = 0x02;
    }

    public static class Input_Commands
    {
        public const byte Configuration_Write = 0x01;
        public const byte Configuration_Read = 0x02;
        public const byte Active_Write = 0x03;
        public const byte Active_Read = 0x04;
    }

    public static class Language_Commands
    {
        public const byte Language_Write = 0x01;
    }

    public static class Position_Commands
    {
        public const byte Coordinates_Write = 0x01;
        public const byte Coordinates_Read = 0x02;
        public const byte PLZVersion_Read = 0x03;
        public const byte PLZAndCountry_Write = 0x04;
        public const byte PLZAndCountry_Read = 0x05;
        public const byte SystemAstro_Write = 0x06;
        public const byte SystemAstro_Read = 0x07;
        public const byte BlockingTime_Write = 0x08;
        public const byte BlockingTime_Read = 0x09;
    }

    /// <summary>
    /// Remote control: set points, offsets and sensor values, each named by two ASCII letters (e.g. 'T','C' comfort
    /// temperature), and the state of the output channels.
    /// </summary>
    public static class Remote_Commands
    {
        public const byte SetPoint_Write = 0x01;
        public const byte Offset_Write = 0x02;
        public const byte Value_Read = 0x03;
        public const byte ChannelState_Write = 0x04;
        public const byte ChannelState_Read = 0x05;
    }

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
        ERROR_UNKNOWN_POST = 0x503,
        ERROR_NO_PERMISSION = 0x504
    }
}
