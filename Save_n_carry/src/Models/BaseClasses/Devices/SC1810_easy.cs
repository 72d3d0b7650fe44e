/*
 * Configures a one-channel NFC week clock with room for 56 switching times and a fresh empty list
 * for them. It offers four summer-time rules with Mitteleuropa preselected. It inherits the Week
 * function type from CoreNFCWeekDevice, whose constructor runs first.
 */
using Save_n_carry.Models.BaseClasses.CoreDevices.CoreNFCDevices;
using Save_n_carry.Models.Project;
using System.Collections.Generic;

namespace Save_n_carry.Models.BaseClasses.Devices
{
    public class SC1810_easy : CoreNFCWeekDevice
    {
        public SC1810_easy()
        {
            ChannelCount = 1;
            Clockname = $"SC 18.10 easy";
            SummertimeProps.SummertimeRule = Plugin.Clocks.SummerTimes.en_SummerTimes.Mitteleuropa;
            SummertimeProps.AvailableSummertimeRules = new List<Plugin.Clocks.SummerTimes.en_SummerTimes>()
            {
                    Plugin.Clocks.SummerTimes.en_SummerTimes.ohne,
                    Plugin.Clocks.SummerTimes.en_SummerTimes.Mitteleuropa,
                    Plugin.Clocks.SummerTimes.en_SummerTimes.England,
                    Plugin.Clocks.SummerTimes.en_SummerTimes.USA,
            };
            MaxSWTs = 56;
            SWTList = new SWTListClass();
        }

    }
}
