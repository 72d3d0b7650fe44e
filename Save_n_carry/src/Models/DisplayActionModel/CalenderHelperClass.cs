/*
 * Carries a calendar page's chosen day, month, year and date type; day and month default to -1,
 * year to 1996.
 */
using Save_n_carry.Views.Calendar;

namespace Save_n_carry.Models.DisplayActionModel
{
    public class CalenderHelperClass
    {
        public int Day { get; set; } = -1;
        public int Month { get; set; } = -1;
        public int Year { get; set; } = 1996;
        public CalendarPopUpView.en_DateType DateType { get; set; }
    }
}
