/*
 * RC model that reuses EA3622_RC, with the name and clock ID 1 set after the base constructor.
 */
using Plugin.BLE_ProductDefines;

namespace Save_n_carry.Models.BaseClasses.Devices
{
    public class EA46_RC : EA3622_RC
    {
        public EA46_RC()
        {
            Clockname = $"EA 46.22 pro4 [RC]";
            TransferTechnology.OEM_ClockID = 1;
        }
    }
}
