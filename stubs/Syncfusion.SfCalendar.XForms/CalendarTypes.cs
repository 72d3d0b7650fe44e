// Stand-in for Syncfusion.SfCalendar.XForms in this build: the settings, range and mode types the
// calendar's callers name.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    public enum SelectionMode
    {
        SingleSelection,
        RangeSelection
    }

    public enum ViewMode
    {
        MonthView,
        YearView
    }

    /// <summary>
    /// Date: a tap in the year view picks a day.
    /// </summary>
    public enum YearViewMode
    {
        Date
    }

    public class SelectionRange
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class MonthViewSettings
    {
        public Color TodayBorderColor { get; set; }
    }
}
