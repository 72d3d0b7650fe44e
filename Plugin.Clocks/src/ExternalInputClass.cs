/*
 * Describes a clock's external input: enums for the input mode, the function the input triggers
 * and its retrigger behaviour. It also holds a definition that pairs one mode with the functions
 * allowed for it, and a per-channel settings record holding the chosen values.
 */
using System.Collections.Generic;

namespace Plugin.Clocks
{
    public class ExternalInputClass
    {
        public ExternalInputClass() { }
        public enum en_InputMode
        {
            Button,
            Switch
        }

        /// <summary>
        /// Many names share one value, such as OnTimer, en_Timed and Timer, so comparisons treat
        /// them alike. ToString on such a value may return any of its names, though.
        /// </summary>
        public enum en_InputFunction
        {
            Toggle,
            Timer,
            StairwayTimer,
            Perm_Off,
            Perm_On,
            SP_Activation,
            // Further functions the app names; their values follow on from SP_Activation.
            SWT_Off,
            // Other names the app uses for the functions above.
            OnTimer = Timer,
            en_Timed = Timer,
            Staircaselighting = StairwayTimer,
            en_StairwayLightning = StairwayTimer,
            OnTrepHaus = StairwayTimer,
            Sperren_Aus = Perm_Off,
            Sperren_An = Perm_On,
            ActivateSP = SP_Activation,
            ThermostatActivation = SP_Activation,
            en_Replication = SP_Activation
        }

        public enum en_Retrigger
        {
            Toggle,
            Do_Retrigger,
            // Other names the app uses for the modes above.
            Off = Toggle,
            IGNORE_TRIGGER = Toggle,
            On = Do_Retrigger,
            NEW_TRIGGER = Do_Retrigger
        }

    }

    public class ExternalInputDefinition
    {
        public ExternalInputDefinition() {}
        public ExternalInputClass.en_InputMode InputMode { get; set; }
        public List<ExternalInputClass.en_InputFunction> AvailableInputfunctionsForMode { get; set; } = new List<ExternalInputClass.en_InputFunction>();
    }



    public class ExtInputChannel 
    {
       public bool StairwayOffWarning { get; set; }
       /// <summary>
       /// TimerTime starts at 1 and SP_Activation_Number at -1. The other members take their type
       /// defaults, so a new channel is inactive, with mode Button, function Toggle and ReTrigger
       /// Toggle, which is also Off.
       /// </summary>
       public int TimerTime { get; set; } = 1;
       public int SP_Activation_Number { get; set; } = -1;
       public ExternalInputClass.en_InputFunction ExternalInputFunction { get; set; }
       public ExternalInputClass.en_InputMode ExternalInputMode { get; set; }
       public bool ReTriggerable { get; set; }
       public ExternalInputClass.en_Retrigger ReTrigger { get; set; }
       public bool IsExtInputActive { get; set; }
    }
}
