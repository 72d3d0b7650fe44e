/*
 * Supplies a fixed table of the twelve months in calendar order, pairing each month name with its
 * day count. The names come from the Localization resources, so their text follows the current
 * resource culture. Each Defines instance builds its own list.
 */
using System.Collections.Generic;
using AppLanguages.AppResources;

namespace Save_n_carry.Views.Calendar
{
    public class Defines
    {
        /// <summary>
        /// Index 0 is January and index 11 is December. February is stored with 29 days whatever
        /// the year.
        /// </summary>
        public List<DaysPerMonthObject> DaysPerMonthList = new List<DaysPerMonthObject>()
        {
            new DaysPerMonthObject(Localization.Month_Januar, 31),
            new DaysPerMonthObject(Localization.Month_Feb, 29),
            new DaysPerMonthObject(Localization.Month_Maerz, 31),
            new DaysPerMonthObject(Localization.Month_April, 30),
            new DaysPerMonthObject(Localization.Month_Mai, 31),
            new DaysPerMonthObject(Localization.Month_Juni, 30),
            new DaysPerMonthObject(Localization.Month_July, 31),
            new DaysPerMonthObject(Localization.Month_Aug, 31),
            new DaysPerMonthObject(Localization.Month_Sep, 30),
            new DaysPerMonthObject(Localization.Month_Okt, 31),
            new DaysPerMonthObject(Localization.Month_Nov, 30),
            new DaysPerMonthObject(Localization.Month_Dez, 31)

        };

        /// <summary>
        /// This is a plain pair of name and day count. The constructor copies both values without
        /// checking them.
        /// </summary>
        public class DaysPerMonthObject
        {
            public string Month { get; set; }
            public int Days { get; set; }

            public DaysPerMonthObject(string Month, int Days)
            {
                this.Month = Month;
                this.Days = Days;
            }
        }
    }
}
