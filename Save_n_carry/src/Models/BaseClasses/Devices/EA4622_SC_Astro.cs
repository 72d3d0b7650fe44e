/*
 * Astro model EA 46.22, whose constructor runs after the base one and replaces the name and clock
 * ID.
 */
namespace Save_n_carry.Models.BaseClasses.Devices
{
    public class EA4622_SC_Astro : EA3622_SC_Astro
    {
        public EA4622_SC_Astro()
        {
            Clockname = $"EA 46.22 pro4 [SC Astro]";
            TransferTechnology.OEM_ClockID = 1;
        }
    }
}
