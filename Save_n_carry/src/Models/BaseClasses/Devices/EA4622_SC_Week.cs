/*
 * Week model that reuses EA3622_SC_Week, with the name and clock ID overwritten after the base
 * constructor.
 */
namespace Save_n_carry.Models.BaseClasses.Devices
{
    public class EA4622_SC_Week : EA3622_SC_Week
    {
        public EA4622_SC_Week()
        {
            Clockname = $"EA 46.22 pro4 [SC Week]";
            TransferTechnology.OEM_ClockID = 1;
        }
    }
}
