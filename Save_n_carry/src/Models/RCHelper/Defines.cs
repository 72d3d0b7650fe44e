// Written for this repo (the class was missing): the enums of the shutter weekday list.
namespace Save_n_carry.Models.RCHelper
{
    public static class Defines
    {
        /// <summary>
        /// The function of a shutter switching time (off, fixed time, astro).
        /// </summary>
        public enum RCFunctionEnumList
        {
            DEACTIVATED,
            FIXED,
            ASTRO
        }

        /// <summary>
        /// Which of a weekday's two shutter switching times (up or down) is meant.
        /// </summary>
        public enum UpDown
        {
            Up,
            Down
        }
    }
}
