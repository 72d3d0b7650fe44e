/*
 * Computes holiday dates that move with Easter. GetOsterSonntag derives Easter Sunday
 * arithmetically for a Gregorian year, and every method in BeweglicheFeiertage adds a fixed day
 * offset to that result. The other helpers relate dates to Easter or to day-of-year numbers: one
 * gives a date's distance from this year's Easter, one drops the leap day from leap-year
 * numbering, and one reads Easter's day of year from a precomputed offset table.
 */
using System;

namespace Save_n_carry.Models.Sonderfunktionen
{
    public static class Feiertagsfunktionen
    {
        /// <value>
        /// Day-of-year serial of Easter 2000.
        /// tab_years_easter_offsets holds the offsets which represent the change in Easter since 2000.
        /// </value> 
        private const int VAL_EASTER_2000_DATE_SER = 113;

        private static int[] tab_years_easter_offsets = new int[] { 32, 24, 9, 29, 20,  5, 25, 17, 1, 21, 
                                                            13, 33, 17,  9, 29, 14,  5, 25, 10, 30, 
                                                            21, 13, 26, 18,  9, 29, 14,  6, 25, 10, 
                                                            30, 22,  6, 26, 18,  3, 22, 14, 34, 19, 
                                                            10, 30, 15,  7, 26, 18,  3, 23, 14, 27, 
                                                            19, 11, 30, 15,  7, 27, 11, 31, 23,  8, 
                                                            27, 19,  4, 24, 15,  7, 20, 12, 31, 23, 
                                                             8, 28, 19,  4, 24, 16,  28, 20,  12, 32,
                                                             16,  8, 28, 13,  4, 24,  9,  29, 20, 12,
                                                            25, 17,  8, 21, 13,  33, 24,  9, 29, 21};

        /// <summary>
        /// Uses integer division only. Example for 2024: a = 10, b = 20, d = 5, g = 6, h = 4, and
        /// day stays 4. The weekday term is 2521 % 7 = 1, so day = 4 - 1 + 28 = 31, which gives 31
        /// March.
        /// </summary>
        public static DateTime GetOsterSonntag(int year)
        {
            int day = 0;
            int month = 0;

            int a = year % 19;
            int b = year / 100;
            int d = b / 4;
            int g = (8 * b + 13) / 25;
            int h = (19 * a + b - d - g + 15) % 30;

            // h / 28 is 0 unless h is 28 or 29, so day normally equals h. An h of 29 becomes 28,
            // and an h of 28 becomes 27 when a is 11 or more.
            day = h - (h / 28) * (1 - (h / 28) * (29 / (h + 1)) * ((21 - a) / 11));
            // Steps back to a Sunday and adds 28 so that day counts from the start of March. For
            // example, 2025 yields 51, which the block below turns into 20 April.
            day = day - ((year + year / 4 + day + 2 - b + d) % 7) + 28;

            month = 3;
            if (day > 31)
            {
                month += 1;
                day = day - 31;
            }

            DateTime EasterSunday = new DateTime(year, month, day);

            return EasterSunday;
        }

        /// <summary>
        /// Uses the current year, not UserDate's year, so the result is the signed distance in days
        /// from this year's Easter and is negative before it. With 31 March as Easter, 1 May gives
        /// 31. If UserDate is 29 February and the current year is not a leap year, the DateTime
        /// constructor throws.
        /// </summary>
        public static int GetDaysBetweenUserDateAndEasterSunday(DateTime UserDate)
        {
            DateTime SpecialDayInSelectedYear = new DateTime(DateTime.Now.Year, UserDate.Month, UserDate.Day);


            return SpecialDayInSelectedYear.Subtract(GetOsterSonntag(DateTime.Now.Year)).Days;
        }

        /// <summary>
        /// In leap years every day number drops by one, January and February included. So 1 March
        /// gives 60 in any year, but 1 January in a leap year gives 0.
        /// </summary>
        public static int GetDoyofYearFromSpecialfunction(DateTime specialDay)
        {
            if (DateTime.IsLeapYear(specialDay.Year))
            {
                return specialDay.DayOfYear - 1;
            }
            return specialDay.DayOfYear;
        }

        /// <summary>
        /// year is used directly as the table index. Values 0 to 99 give 113 plus that entry minus
        /// entry 0, so year 0 gives 113. A year of 100 or more returns -1, and a negative year
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static int GetEasterDoyAtYear(int year)
        {
            int DoY = -1;

            if (year < 100)
            {
                DoY = VAL_EASTER_2000_DATE_SER + tab_years_easter_offsets[year] - tab_years_easter_offsets[0];
            }

            return DoY;
        }

        /// <summary>
        /// Every method recomputes Easter Sunday for the given year and adds a fixed number of
        /// days, negative for days before Easter.
        /// </summary>
        public static class BeweglicheFeiertage
        {
            public static DateTime GetWeiberfasnacht(int year)
            {
                return GetOsterSonntag(year).AddDays(-52);
            }

            public static DateTime GetRosenMontag(int year)
            {
                return GetOsterSonntag(year).AddDays(-48);
            }

            public static DateTime FasnachtsDienstag(int year)
            {
                return GetOsterSonntag(year).AddDays(-47);
            }

            public static DateTime GetAscherMittwoch(int year)
            {
                return GetOsterSonntag(year).AddDays(-46);
            }

            public static DateTime GetGruenDonnerstag(int year)
            {
                return GetOsterSonntag(year).AddDays(-3);
            }

            public static DateTime GetKarFreitag(int year)
            {
                return GetOsterSonntag(year).AddDays(-2);
            }

            public static DateTime OsterMontag(int year)
            {
                return GetOsterSonntag(year).AddDays(1);
            }

            public static DateTime ChristiHimmelfahrt(int year)
            {
                return GetOsterSonntag(year).AddDays(39);
            }

            public static DateTime Pfingstsonntag(int year)
            {
                return GetOsterSonntag(year).AddDays(49);
            }

            public static DateTime Pfingstmontag(int year)
            {
                return GetOsterSonntag(year).AddDays(50);
            }

            public static DateTime Fronleichnam(int year)
            {
                return GetOsterSonntag(year).AddDays(60);
            }
        }
    }
}
