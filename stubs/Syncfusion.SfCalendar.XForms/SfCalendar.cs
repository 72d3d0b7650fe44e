// Stand-in for Syncfusion.SfCalendar.XForms in this build: the calendar keeps its mode, view and
// selection as bindable properties, so bindings read and write them; nothing is drawn.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    /// <summary>
    /// Raises no events, while Syncfusion's SfCalendar raises SelectionChanged when the user picks
    /// dates; so only bindings and direct reads see a selection.
    /// </summary>
    public class SfCalendar : View
    {
        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfCalendar), SelectionMode.SingleSelection);

        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(nameof(SelectedDate), typeof(DateTime), typeof(SfCalendar), default(DateTime));

        public static readonly BindableProperty SelectedRangeProperty =
            BindableProperty.Create(nameof(SelectedRange), typeof(SelectionRange), typeof(SfCalendar), null);

        public static readonly BindableProperty ViewModeProperty =
            BindableProperty.Create(nameof(ViewMode), typeof(ViewMode), typeof(SfCalendar), ViewMode.MonthView);

        public static readonly BindableProperty YearViewModeProperty =
            BindableProperty.Create(nameof(YearViewMode), typeof(YearViewMode), typeof(SfCalendar), YearViewMode.Date);

        public static readonly BindableProperty MoveToDateProperty =
            BindableProperty.Create(nameof(MoveToDate), typeof(DateTime), typeof(SfCalendar), default(DateTime));

        public static readonly BindableProperty ShowYearViewProperty =
            BindableProperty.Create(nameof(ShowYearView), typeof(bool), typeof(SfCalendar), true);

        public static readonly BindableProperty MinDateProperty =
            BindableProperty.Create(nameof(MinDate), typeof(DateTime), typeof(SfCalendar), DateTime.MinValue);

        public static readonly BindableProperty MaxDateProperty =
            BindableProperty.Create(nameof(MaxDate), typeof(DateTime), typeof(SfCalendar), DateTime.MaxValue);

        /// <summary>
        /// Single selection keeps the picked day in SelectedDate, range selection keeps the picked
        /// days in SelectedRange.
        /// </summary>
        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public DateTime SelectedDate
        {
            get => (DateTime)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public SelectionRange SelectedRange
        {
            get => (SelectionRange)GetValue(SelectedRangeProperty);
            set => SetValue(SelectedRangeProperty, value);
        }

        public ViewMode ViewMode
        {
            get => (ViewMode)GetValue(ViewModeProperty);
            set => SetValue(ViewModeProperty, value);
        }

        public YearViewMode YearViewMode
        {
            get => (YearViewMode)GetValue(YearViewModeProperty);
            set => SetValue(YearViewModeProperty, value);
        }

        /// <summary>
        /// The day whose month is shown.
        /// </summary>
        public DateTime MoveToDate
        {
            get => (DateTime)GetValue(MoveToDateProperty);
            set => SetValue(MoveToDateProperty, value);
        }

        public bool ShowYearView
        {
            get => (bool)GetValue(ShowYearViewProperty);
            set => SetValue(ShowYearViewProperty, value);
        }

        public DateTime MinDate
        {
            get => (DateTime)GetValue(MinDateProperty);
            set => SetValue(MinDateProperty, value);
        }

        public DateTime MaxDate
        {
            get => (DateTime)GetValue(MaxDateProperty);
            set => SetValue(MaxDateProperty, value);
        }

        public MonthViewSettings MonthViewSettings { get; set; } = new MonthViewSettings();
    }
}
