/*
 * Each definition pairs an input mode with the functions allowed for it, and each channel holds
 * one input's settings. Both lists start as null.
 */
using System.Collections.Generic;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class ExternalInputDefinition
    {
        public ExternalInputModes InputMode { get; set; }
        public List<ExternalInputFunctions> AvailableInputFunctions { get; set; }
    }

    public class ExternalInput_Props
    {
        public List<ExternalInputDefinition> InputDefinitions { get; set; }

        public List<ExternalInputChannel> InputChannels { get; set; }
    }
}
