// Written for this repo in place of the maker's BLE_Commands library (not in the repo).
// The numeric values are not known from the app; they are plain sequential numbers.
namespace BLE_Commands
{
    /// <summary>
    /// Scan filter; the value is sent as the first filter byte.
    /// </summary>
    public enum Filter
    {
        en_FilterNone,
        en_FilterName,
        en_FilterMacAdress,
        en_FilterManufacturerData,
        en_FilterDeviceFunctionType
    }

    /// <summary>
    /// Only passed through; the app names no member.
    /// </summary>
    public enum ManufacturerDataFilter_Enum
    {
    }
}
