/*
 * Holds the configuration of one external input channel: the function and mode it runs, its timer
 * time (default 1), its retrigger behaviour and whether the input is active.
 */
namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class ExternalInputChannel
    {
        public int ChannelNumber { get; set; } = 0;

        public int TimerTime { get; set; } = 1;

        public bool StairwayOffWarning { get; set; } = false;

        public ExternalInputFunctions ExternalInputFunction { get; set; }

        public ExternalInputModes ExternalInputMode { get; set; }

        public int SpecialProgramm_ActivationNumber { get; set; } = -1;

        public bool IsRetriggerable { get; set; }

        public ExternalInputRetrigger Retrigger { get; set; }

        public bool IsExternalInputActive { get; set; }
    }
}
