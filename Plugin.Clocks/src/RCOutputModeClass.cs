/*
 * Nests the two output modes, Rollladen and Jalousie, in one enum.
 */
namespace Plugin.Clocks
{
    public class RCOutputModeClass
    {
        public enum en_OutputModes
        {
            Rollladen,
            Jalousie
        }
}
}
