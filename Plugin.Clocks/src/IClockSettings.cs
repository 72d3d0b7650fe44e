/*
 * Contract for one clock model's capabilities as read-write properties. ClockSettings implements
 * it, and the maker catalogues hold models through it, so a new member must be added to every
 * implementation.
 */
using static Plugin.Clocks.SchalttypClass;
using static Plugin.Clocks.ClockOptions;
using static Plugin.Clocks.SchaltfunktionClass;
using System.Xml.Serialization;
using static Plugin.Clocks.Clocks;


namespace Plugin.Clocks
{
    public interface IClockSettings
    {
        string ClockName { get; set;  }
        int Channels { get; set; }
        int MaxSWTs { get; set; }
        int MaxYearExtensionSWTs { get; set; }

        ClockFunctions clockFunctions { get; set; }


        TransferTechnology transferTechnology { get; set; }


        ClockOptions clockOptions { get; set; }

        bool is1813Easy { get; set; }



    }
}
