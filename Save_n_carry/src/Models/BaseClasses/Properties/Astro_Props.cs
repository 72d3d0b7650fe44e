/*
 * Holds location settings: whole-number longitude, latitude and GMT offset, a chosen position
 * method with the list of methods offered, and a ZIP index and country text.
 */
using static Plugin.Clocks.ClockPosMethods;
using System.Collections.Generic;

namespace Save_n_carry.Models.BaseClasses.Properties
{
    public class Astro_Props
    {
        /// <summary>
        /// Defaults: longitude 8, latitude 48 and GMT offset 2, all whole numbers.
        /// </summary>
        public int iLongitude { get; set; } = 8;
        public int iLatitude { get; set; } = 48;
        public int iGMT { get; set; } = 2;
        /// <summary>
        /// Has no initialiser, so it starts at the enum's zero value whether or not that value is
        /// in AvailablePosMethods.
        /// </summary>
        public en_PosMethods iPosMethod { get; set; }
        public List<en_PosMethods> AvailablePosMethods { get; set; } = new List<en_PosMethods>()
        {
            en_PosMethods.Internetbased,
            en_PosMethods.SpecifiedPlace,
            en_PosMethods.CurrentPlace,
        };
        public int ZIPIndex { get; set; } = 1;
        public string Country { get; set; } = "DE - Deutschland";

    }
}
