
/*
 * Holds debug-filter settings: an on/off flag, a category defaulting to en_BLE_And_Debug, and
 * empty filter text.
 */
namespace Save_n_carry.Models.BluetoothLE
{
    public class DebugFilter
    {
        public bool FilterActive { get; set; }
        public DebugHelper.DebugFilterEnum EnumFilter { get; set; } = DebugHelper.DebugFilterEnum.en_BLE_And_Debug;
        public string FilterText { get; set; } = string.Empty;
    }
}
