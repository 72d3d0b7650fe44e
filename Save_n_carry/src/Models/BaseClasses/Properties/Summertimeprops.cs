/*
 * Keeps the chosen summer-time rule and the rules offered to the user; that list starts as null.
 */
using static Plugin.Clocks.SummerTimes;
using System.Collections.Generic;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class SummertimeProps
    {
        public en_SummerTimes SummertimeRule { get; set; }

        public List<en_SummerTimes> AvailableSummertimeRules { get; set; }
    }
}
