/*
 * Lists the kinds of device data; en_None is 0, the enum's default value.
 */
namespace Save_n_carry.Models.BluetoothLE
{
    public enum DeviceDataType
    {
        en_None,
        en_Name,
        en_Mac,
        en_ManufacturerData,
        en_DeviceFunctionType,
        en_PinCode,
        en_DuskFunction,
        en_SunProtection,
        en_SoftwareRevision,
        en_BatteryState,
    }
}
