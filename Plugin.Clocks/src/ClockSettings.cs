/*
 * Stores one clock model's capabilities behind IClockSettings as plain read-write properties. The
 * three nested option objects start as new instances, so they are non-null until a caller assigns
 * null.
 */
using static Plugin.Clocks.SchalttypClass;
using static Plugin.Clocks.SchaltfunktionClass;

namespace Plugin.Clocks
{
    internal class ClockSettings : IClockSettings
    {

        #region IClockSettings Members

        public string ClockName { get; set; }
        public int Channels { get; set; }
        public int MaxSWTs { get; set; }
        /// <summary>
        /// Not set by the Renneren entries, so it stays at 0 for them.
        /// </summary>
        public int MaxYearExtensionSWTs { get; set; }
        public bool is1813Easy { get; set; }


        public ClockFunctions clockFunctions { get; set; } = new ClockFunctions();

        public TransferTechnology transferTechnology { get; set; } = new TransferTechnology();



        public ClockOptions clockOptions { get; set; } = new ClockOptions();
        #endregion

    }
}
