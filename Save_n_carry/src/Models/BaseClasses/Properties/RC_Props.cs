/*
 * Holds the output mode plus four adjustable values. Each value has a settable current value with
 * a default and get-only Max and Min companions.
 */
using static Plugin.Clocks.ClockPosMethods;
using static Plugin.Clocks.RCOutputModeClass;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class RC_Props
    {
        public en_OutputModes OutputMode { get; set; }

        public int CurrentAstroBlockingMorning { get; set; } = 240;
        public int MaxAstroBlockingMorning { get; }
        public int MinAstroBlockingMorning { get; }

        /// <summary>
        /// 22 * 60 + 0 is 1320, which is 22:00 written as minutes after midnight; read the same
        /// way, the morning default of 240 is 04:00.
        /// </summary>
        public int CurrentAstroBlockingEvening { get; set; } = (22 * 60 + 0);
        public int MaxAstroBlockingEvening { get; }
        public int MinAstroBlockingEvening { get; }

        public int CurrentRuntime { get; set; } = 240;
        public int MaxRuntime { get; }
        public int MinRuntime { get; }

        public int CurrentReturnImpuls { get; set; } = 0;
        public int MaxReturnImpuls { get; }
        public int MinReturnImpuls { get; }
    }
}
