/*
 * Finds which occurrence of its weekday a date is within its month, for example the third Tuesday.
 * CalcWochentag walks the month day by day from the 1st and counts the days that share the date's
 * weekday. It packs the count, the weekday, the day of year and the last matching day into a
 * WochentagSuche value. New mode walks the month as it falls in the current year instead of in the
 * date's own year.
 */
using System;

namespace Save_n_carry.Models.Sonderfunktionen
{
    

    public class Wochentagsfunktionen
    {
        /// <summary>
        /// Datentyp um Wochentaginformationen per Funktion übergeben zu können.
        /// </summary>
        public struct WochentagSuche
        {
            public DayOfWeek Wochentag { get; set; }
            /// <summary>
            /// Counts the days with this weekday from the 1st up to and including the date, so 1
            /// means the first such weekday of the month.
            /// </summary>
            public int WochentagTreffer { get; set; }
            public int DaysInYear { get; set; }
            public int DayInMonth { get; set; }
        }
        /// <summary>
        /// Old counts in the date's own year; New counts in the current year.
        /// </summary>
        public enum eWochentagSuche : int
        {
            Old,New
        };

        /// <summary>
        /// Example for 21 May 2024, a Tuesday, in Old mode: the walk meets Tuesdays on the 7th,
        /// 14th and 21st, so WochentagTreffer is 3 and DayInMonth is 21.
        /// </summary>
        private WochentagSuche CalcWochentag (DateTime dateTime,eWochentagSuche OldOrNew)
        {
            WochentagSuche FSW = new WochentagSuche();

            int DaysInYear = dateTime.DayOfYear;
            
            DayOfWeek FixedWeekDay = dateTime.DayOfWeek;

            int DayInMonthReal = 0;

            int maxdaysInCurrentMonth;
                
            if((int)OldOrNew == (int)eWochentagSuche.Old)
            {
                maxdaysInCurrentMonth = DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
            }else
            {
                // New mode keeps the given date's weekday and day of year but counts within the
                // current year's month. The count can then miss the date's own day. If the day
                // exceeds that month's length, as 29 February can, the loop runs to the month's
                // end without breaking.
                maxdaysInCurrentMonth = DateTime.DaysInMonth(DateTime.Now.Year, dateTime.Month);
            }
            

            int Occurrence = 0;

            DateTime temp;
            if ((int)OldOrNew == (int)eWochentagSuche.Old)
            {
                temp = new DateTime(dateTime.Year, dateTime.Month, 01);
            }
            else
            {
                temp = new DateTime(DateTime.Now.Year, dateTime.Month, 01);
            }
            
            for (int i = 1; i <= maxdaysInCurrentMonth; i++)
            {
                int DayInMonth = temp.Day;
                if (temp.DayOfWeek == FixedWeekDay)
                {
                    Occurrence++;
                    // i equals temp.Day because the walk starts on the 1st. In Old mode the last
                    // match is always the date itself.
                    DayInMonthReal = i;
                }

                // The loop stops once it reaches the target day of the month, so only weekdays up to
                // and including the date are counted.
                if (DayInMonth == dateTime.Day)
                {
                    
                    break;
                }
                temp = temp.AddDays(1);
            }
            FSW.DaysInYear = DaysInYear;
            FSW.WochentagTreffer = Occurrence;
            FSW.Wochentag = FixedWeekDay;
            FSW.DayInMonth = DayInMonthReal;
            return FSW;
        }
    }
}
