/*
 * Shows a pop-up calendar that displays one month at a time, where the user picks either the start
 * or the end day of an SWT schedule and the span between the two dates is drawn in colour. The
 * constructor stores the schedule and the date kind, and builds the year picker entries when the
 * schedule carries real years. OnAppearing then runs StartUpdateTask on the main thread. It seeds
 * the shared start/stop month, zero-based day and year fields from SWT, builds cached day lists,
 * loads the visible month through FillMonths and colours it through CalcHighlightedDays. Day taps
 * re-run CalcHighlightedDays, while month steps and year changes reload the month first, and all
 * of them read and write list[0], the single month on screen. OK hands the chosen day, month, year
 * and date kind to OkClicked subscribers, and neither button closes the page, which is left to
 * ClosePage.
 */
using AppLanguages;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Save_n_carry.DevelopmentTexts;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.Calendar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarPopUpView : PopupPage, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Raised by the OK button with a CalenderHelperClass as the sender instead of this page;
        /// subscribers read the chosen date from that sender.
        /// </summary>
        public event EventHandler OkClicked;
        /// <summary>
        /// Raised by the Cancel button with a null sender.
        /// </summary>
        public event EventHandler CancelClicked;

        public string CancelLabel { get; set; } = AppResources.Localization.PopUp_Cancel;
        public string OKLabel { get; set; } = "Ok";

        private string _CurrentMonthString;
        public string CurrentMonthString
        {
            get { return _CurrentMonthString; }
            set
            {
                _CurrentMonthString = value;
                // Passing null raises PropertyChanged with no property name, which bindings take
                // as every property having changed, so any setter here refreshes all bindings on
                // the page.
                OnPropertyChanged(null);
            }
        }

        public Color ButtonTextColor { get; set; }

        /// <summary>
        /// Starts true so the loading indicator shows until FillMonths adds the first month and
        /// clears both flags.
        /// </summary>
        private bool _IsLoading = true;
        public bool IsLoading
        {
            get { return _IsLoading; }
            set
            {
                _IsLoading = value;
                OnPropertyChanged(null);
            }
        }

        private bool _IsLoadingRunning = true;
        public bool IsLoadingRunning
        {
            get { return _IsLoadingRunning; }
            set
            {
                _IsLoadingRunning = value;
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Day-cell lists cached by month length and built on demand by StartUpdateTask. Every
        /// month with the same number of days shares one list and its DaysInMonth objects, so
        /// colours left on a cell would show in the next month of that length unless
        /// CalcHighlightedDays resets them first.
        /// </summary>
        private ObservableCollection<DaysInMonth> List31Days { get; set; } = new ObservableCollection<DaysInMonth>();
        private ObservableCollection<DaysInMonth> List30Days { get; set; } = new ObservableCollection<DaysInMonth>();
        private ObservableCollection<DaysInMonth> List29Days { get; set; } = new ObservableCollection<DaysInMonth>();
        private ObservableCollection<DaysInMonth> List28Days { get; set; } = new ObservableCollection<DaysInMonth>();

        /// <summary>
        /// Holds the month on screen. FillMonths keeps it at one entry and all highlight code reads
        /// list[0], so it must contain a month before any highlight or tap handler runs, or the
        /// index throws.
        /// </summary>
        public ObservableCollection<Month> list { get; set; }
        public string StartStopDateLabel
        {
            get { return _StartStopDateLabel; }
            set
            {
                _StartStopDateLabel = value;
                OnPropertyChanged(null);
            }
        }

        private string _StartStopDateLabel;
        /// <summary>
        /// Year choices for the picker, each carrying its offset from 2000 as IntEnum; filled only
        /// in the constructor and only when SWT uses real years.
        /// </summary>
        private List<CustomListClass.CustomDisplayActionList> YearPickerChooseItems { get; set; } = new List<CustomListClass.CustomDisplayActionList>();
        private TapGestureRecognizer PrevMonthClicked = new TapGestureRecognizer();
        private TapGestureRecognizer NextMonthClicked = new TapGestureRecognizer();
        private TapGestureRecognizer TagClicked = new TapGestureRecognizer();
        /// <summary>
        /// Months run 1 to 12; tags are zero-based indexes into a month's day list, so day 15 is
        /// tag 14.
        /// </summary>
        private int StartMonat, StopMonat;
        private int StartTag, StopTag;
        private int VisibleMonat;
        /// <summary>
        /// 1996 stands in for a year whenever SWT has no year extension; as a leap year it gives
        /// February 29 days.
        /// </summary>
        private int StartJahr = 1996, StopJahr = 1996;
        /// <summary>
        /// Hex colour of the blue span cells; the tap handler also compares against it to find the
        /// cells to clear.
        /// </summary>
        private string ColorDefineBlueHighlight = "#ADD7FF";
        private SchaltzeitStructClass SWT;
        /// <summary>
        /// Selects which of the two SWT dates is edited; it drives the label, the first visible
        /// month, which fields a tap changes and the DateType sent on OK.
        /// </summary>
        public enum en_DateType
        {
            StartDate,
            EndDate
        }
        en_DateType dateTyp;
        /// <summary>
        /// Only has an effect when SWT.YearExtensionForSWT is set: it narrows the year picker and
        /// adds the limits on day taps and month steps below.
        /// </summary>
        private bool BlockStartDateAfterStopDate { get; set; }
        private int currentlyUsedCalenderYear = 1996;  //Default ist im Schaltzeitenpogramm ja 1996, hier kann über einen Picker eine andere Jahreszahl ausgewhålt werden
        /// <summary>
        /// One-based day and month delivered by the OK button; seeded from SWT in StartUpdateTask
        /// and replaced on each accepted day tap.
        /// </summary>
        private int UsedDay, UsedMonth;
        /// <summary>
        /// SWT is kept by reference and read again on every reload; its dates are not written here,
        /// so the chosen date only leaves through OkClicked.
        /// </summary>
        public CalendarPopUpView(SchaltzeitStructClass SWT, en_DateType dateTyp, bool BlockStartDateAfterStopDate = false)
        {
            InitializeComponent();
            this.BlockStartDateAfterStopDate = BlockStartDateAfterStopDate;

            Animation = Models.PopupAnimations.MyPopupAnimations.GetMyScaleAnimation();
            base.CloseWhenBackgroundIsClicked = false;
            this.dateTyp = dateTyp;
            this.SWT = SWT;
            if (this.SWT.YearExtensionForSWT)
            {
                // Sets StartJahr and StopJahr, falling back to the current year for any SWT year
                // outside 2000-2099.
                CheckValidYear(SWT);

                // Picker entries are offsets from 2000; for example a stop year of 2025 gives
                // index 25.
                int startIndex = SWT.StartDatum.Year - 2000;
                int stopIndex = SWT.StopDatum.Year - 2000;
                if (this.BlockStartDateAfterStopDate == true)
                {
                    // For a start date the years run from 2000 up to and including the stop year
                    // (2025 gives 26 entries); for an end date they run from the start year to
                    // 2099.
                    if (dateTyp == en_DateType.StartDate)
                    {
                        for (int i = 0; i <= stopIndex; i++)
                        {
                            CreateYearChooserItems(i);
                        }
                    }
                    else if (dateTyp == en_DateType.EndDate)
                    {
                        for (int i = startIndex; i < 100; i++)
                        {
                            CreateYearChooserItems(i);
                        }
                    }
                }
                else
                {
                    // Without blocking, every year from 2000 to 2099 is offered.
                    for (int i = 0; i < 100; i++)
                    {
                        CreateYearChooserItems(i);
                    }
                }
            }


            // Clears the list selection at once so a tapped row keeps no selection colour;
            // clearing raises ItemSelected again with null, which the guard ignores.
            MonthListView.ItemSelected += (sender, e) =>
            {
                //Remove Highlight Day Color
                var selectedItem1 = e.SelectedItem;
                if (selectedItem1 == null) { return; }
                ((ListView)sender).SelectedItem = null;
            };
            // The page is its own binding source, so its properties feed the XAML bindings.
            this.BindingContext = this;
        }
        /// <summary>
        /// Builds one picker entry: offset 5 is padded by "00" to "05" and shows as "2005" with
        /// IntEnum 5.
        /// </summary>
        private void CreateYearChooserItems(int i)
        {
            YearPickerChooseItems.Add(new CustomListClass.CustomDisplayActionList()
            {
                DisplayText = "20" + i.ToString("00"),
                IntEnum = i
            });
        }
        /// <summary>
        /// Keeps each year only when it lies within 2000-2099 and otherwise uses DateTime.Now.Year;
        /// for example a start year of 1996 becomes the current year.
        /// </summary>
        private void CheckValidYear(SchaltzeitStructClass SWT)
        {
            if (SWT.StartDatum.Year < 2000 || SWT.StartDatum.Year > 2099)
            {
                StartJahr = DateTime.Now.Year;
            }
            else
            {
                StartJahr = SWT.StartDatum.Year;
            }

            if (SWT.StopDatum.Year < 2000 || SWT.StopDatum.Year > 2099)
            {
                StopJahr = DateTime.Now.Year;
            }
            else
            {
                StopJahr = SWT.StopDatum.Year;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The setter sends no change notice of its own. The value reaches the bindings when
            // the next OnPropertyChanged(null) refreshes them, such as when StartUpdateTask sets
            // the label.
            ButtonTextColor = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

            // A fresh collection on each appearance, so the first FillMonths call adds to an empty
            // list.
            list = new ObservableCollection<Month>();

            // The work is queued back onto the main thread so the activity indicator can show
            // first. IsLoading is cleared once the first month has been added.
            Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    StartUpdateTask();
                });
            });
        }

        /// <summary>
        /// Reloads the calendar from SWT. The start/stop fields are reset to the stored dates, so a
        /// day tapped earlier is discarded. Year 0 means use the stored year, and any other value
        /// is the year picked by the user. All work runs synchronously and an already finished task
        /// is returned.
        /// </summary>
        private Task StartUpdateTask(int Year = 0)
        {
            StartMonat = SWT.StartDatum.Month;
            StopMonat = SWT.StopDatum.Month;
            // Day numbers become zero-based indexes: the 15th becomes 14.
            StartTag = SWT.StartDatum.Day - 1;
            StopTag = SWT.StopDatum.Day - 1;

            // The visible month and the values OK would return start at the date being edited.
            switch (dateTyp)
            {
                case en_DateType.StartDate:
                    VisibleMonat = StartMonat;
                    StartStopDateLabel = AppResources.Localization.StartDatum;
                    UsedDay = StartTag + 1;
                    UsedMonth = StartMonat;
                    break;
                case en_DateType.EndDate:
                    VisibleMonat = StopMonat;
                    StartStopDateLabel = AppResources.Localization.StopDatum;
                    UsedDay = StopTag + 1;
                    UsedMonth = StopMonat;
                    break;
            }

            // With year extension localYear takes Year, which is 0 on the first load; without it
            // the year is 1996.
            int localYear = 1996;
            if (SWT.YearExtensionForSWT)
            {
                localYear = Year;
            }
            else
            {
                localYear = 1996;
            }

            // Only the first load with year extension reaches the inner switch, because localYear
            // is then 0. For example, an end date of 2025-03-15 gives localYear 2025 and sets
            // StartJahr/StopJahr to SWT's raw years. A picked year (Year not 0) leaves StartJahr
            // and StopJahr as they are.
            if (Year == 0)
            {
                if (localYear != 1996)
                {
                    switch (dateTyp)
                    {
                        case en_DateType.StartDate:
                            localYear = SWT.StartDatum.Year;
                            StartJahr = SWT.StartDatum.Year;
                            StopJahr = SWT.StopDatum.Year;
                            break;
                        case en_DateType.EndDate:
                            localYear = SWT.StopDatum.Year;
                            StartJahr = SWT.StartDatum.Year;
                            StopJahr = SWT.StopDatum.Year;
                            break;
                    }
                }
            }
            // Must be set before FillMonths, which looks up month lengths and the year label with
            // it.
            currentlyUsedCalenderYear = localYear;

            // Makes sure a day list exists for every month length in this year. For example, 1996
            // needs the 31, 30 and 29 lists and 2025 needs the 31, 30 and 28 lists; lists already
            // built are reused.
            for (int MonthCounter = 1; MonthCounter < 13; MonthCounter++)
            {
                var days = DateTime.DaysInMonth(localYear, MonthCounter);
                if (days == 31)
                {
                    if (List31Days.Count == 0)
                    {
                        List31Days = CreateDaysLists(days);
                    }
                }

                if (days == 30)
                {
                    if (List30Days.Count == 0)
                    {
                        List30Days = CreateDaysLists(days);
                    }
                }

                if (days == 29)
                {
                    if (List29Days.Count == 0)
                    {
                        List29Days = CreateDaysLists(days);
                    }
                }

                if (days == 28)
                {
                    if (List28Days.Count == 0)
                    {
                        List28Days = CreateDaysLists(days);
                    }
                }
            }
            // The month has to be in list before CalcHighlightedDays indexes list[0].
            FillMonths(VisibleMonat);
            CalcHighlightedDays(StartMonat, StopMonat, StartTag, StopTag, VisibleMonat, StartJahr, StopJahr);
           
            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns cells numbered 1 to NumberOfDays; index i holds day i + 1, which the zero-based
        /// tags rely on.
        /// </summary>
        private ObservableCollection<DaysInMonth> CreateDaysLists(int NumberOfDays)
        {
            var HelperList = new ObservableCollection<DaysInMonth>();
            for (int i = 1; i <= NumberOfDays; i++)
            {
                HelperList.Add(new DaysInMonth(i, true));
            }

            return HelperList;
        }

        /// <summary>
        /// Puts the given month of currentlyUsedCalenderYear into list, choosing the cached day
        /// list by length; month ids outside 1-12 are ignored. With ListOneItem the previous month
        /// is removed after the new one is added, so list keeps one entry.
        /// </summary>
        private void FillMonths(int MonthID, bool ListOneItem = true)
        {
            
            var swFilling = new Stopwatch();
            swFilling.Start();
            if (MonthID >= 1 && MonthID <= 12)
            {
                var ifHelper = currentlyUsedCalenderYear == 1996 ? false : true;
                var UsedList = List31Days;
                // Defaults to the 31-day list and swaps in the shorter one when the month has 30,
                // 29 or 28 days.
                var days = DateTime.DaysInMonth(currentlyUsedCalenderYear, MonthID);
                if (days == 30)
                {
                    UsedList = List30Days;
                }
                else if (days == 29)
                {
                    UsedList = List29Days;
                }
                else if (days == 28)
                {
                    UsedList = List28Days;
                }

                try
                {
                    Month HelperMonth = null;
                    switch (MonthID)
                    {
                        // January gets no previous arrow text and December no next arrow text, so
                        // the arrows vanish at the ends of the year.
                        case 1:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Januar,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 2:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Feb,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 3:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Maerz,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 4:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_April,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 5:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Mai,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 6:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Juni,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 7:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_July,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 8:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Aug,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 9:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Sep,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 10:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Okt,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 11:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = ">",
                                MonthLabel = AppResources.Localization.Month_Nov,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                        case 12:
                            HelperMonth = new Month()
                            {
                                Year = string.Format("{0}", currentlyUsedCalenderYear),
                                IsYearVisible = ifHelper,
                                PreView = "<",
                                NextView = "",
                                MonthLabel = AppResources.Localization.Month_Dez,
                                MyDaysInMonth = UsedList,
                            };
                            break;
                    }

                    // Cleared once a month is built; each setter refreshes all bindings.
                    IsLoading = false;
                    IsLoadingRunning = false;
                    if (HelperMonth != null)
                    {
                        list.Add(HelperMonth);
                        // Adding before removing keeps list from being empty in between. For
                        // example, going from March to April adds April as entry 1, then removes
                        // March from entry 0.
                        if (ListOneItem && list.Count() >= 2)
                        {
                            list.RemoveAt(0);
                        }
                    }
                }
                catch (Exception)
                {
                }
                swFilling.Stop();
            }
        }

        /// <summary>
        /// Recolours the visible month (list[0]) from the start/stop day, month and year values.
        /// All coloured cells are cleared first because cells are shared between months of equal
        /// length. Holiday schedules mark only the start day, the listed range types mark the whole
        /// span, and any other Schalttyp only gets the reset.
        /// </summary>
        private void CalcHighlightedDays(int StartMonat, int StopMonat, int StartTag, int StopTag, int VisibleMonat, int StartJahr = 1996, int StopJahr = 1996)
        {
            bool Blocker = false;

            var swFilling = new Stopwatch();
            swFilling.Start();

            ResetAllHighlights();
            if (SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Feiertag)
            {
                // Only the start day is marked, and only while its month and year are on screen.
                if (StartMonat == VisibleMonat && currentlyUsedCalenderYear == StartJahr)
                {
                    list[0].MyDaysInMonth.ElementAt(StartTag).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
                }
            }
            else if (SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.BlindStriefen ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Tag_Nacht ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Temperatur_Tag ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Temperatur_Sommer ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Temperatur_Winter ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Schaltuhr ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Jalousie ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Befeuchter_RLTAnlage ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Lastabwurf ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.Stiegenhausbeleuchtung ||
            SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.ÖffentlicheBeleuchtung)
            {
                // Within one year the three checks are tried in turn and the first that applies
                // returns true, so the later ones are skipped. When start and stop share a year
                // but another year is on screen, no branch applies and the month stays blank.
                if (StartJahr == StopJahr && currentlyUsedCalenderYear == StartJahr)
                {
                    Blocker = CheckIfMonthsAreEqual(StartMonat, StopMonat, StartTag, StopTag);
                    if (!Blocker)
                    {
                        Blocker = CheckIfStartMonthAfterStopMonth(StartMonat, StopMonat, StartTag, StopTag);
                    }
                    if (!Blocker)
                    {
                        Blocker = CheckIfStopMonthAfterStartMonth(StartMonat, StopMonat, StartTag, StopTag);
                    }
                }
                else if (StartJahr < StopJahr)
                {
                    // For a span running forward across years, the callback fills every year
                    // strictly between them; for example 2024 to 2027 fills all months of 2025 and
                    // 2026.
                    OverYearHighlight(StartMonat, StopMonat, StartTag, StopTag, VisibleMonat, StartJahr, StopJahr,
                        () => {
                            if (currentlyUsedCalenderYear <= StartJahr ||
                                currentlyUsedCalenderYear >= StopJahr)
                            {
                                return false;
                            }
                            return true;
                        });
                }
                else if (StartJahr > StopJahr)
                {
                    // When the start year is after the stop year the span wraps. The callback is
                    // true for years after StartJahr or before StopJahr and false from StopJahr to
                    // StartJahr; for example start 2030 and stop 2025 fills 2031 but leaves 2027
                    // blank.
                    OverYearHighlight(StartMonat, StopMonat, StartTag, StopTag, VisibleMonat, StartJahr, StopJahr,
                        () =>
                        {
                            if (currentlyUsedCalenderYear <= StartJahr && 
                                currentlyUsedCalenderYear >= StopJahr)
                            {
                                return false;
                            }
                            return true;
                        });
                }
            }

            swFilling.Stop();
        }

        /// <summary>
        /// Colours list[0] when start and stop lie in different years. In the start year, the start
        /// month is marked from the green start day on and later months are filled. In the stop
        /// year, earlier months are filled and the stop month runs up to the pink stop day. Any
        /// other year is filled only when Expression returns true.
        /// </summary>
        private void OverYearHighlight(int StartMonat, int StopMonat, int StartTag, int StopTag, int VisibleMonat, int StartJahr, int StopJahr, Func<bool> Expression)
        {
            if (currentlyUsedCalenderYear == StartJahr)
            {
                if (VisibleMonat == StartMonat)
                {
                    HighlightDaysInMonth(StartTag, -1);
                    list[0].MyDaysInMonth.ElementAt(StartTag).ItemBackgroundColor = Color.LightGreen;
                }
                else if (VisibleMonat >= StartMonat)
                {
                    HighlightDaysInMonth(0, -1);
                }
            }
            else if (currentlyUsedCalenderYear == StopJahr)
            {
                if (VisibleMonat == StopMonat)
                {
                    HighlightDaysInMonth(0, StopTag);
                    list[0].MyDaysInMonth.ElementAt(StopTag).ItemBackgroundColor = Color.LightPink;
                }
                else if (VisibleMonat < StopMonat)
                {
                    HighlightDaysInMonth(0, -1);
                }
            }
            else if (Expression.Invoke())
            {
                HighlightDaysInMonth(0, -1);
            }
        }

        /// <summary>
        /// Marks indexes from StartDayToHighlight up to but not including EndDayToHighlight, where
        /// -1 means through the last day. For example, (14, -1) in a 31-day month marks indexes 14
        /// to 30, which are days 15 to 31.
        /// </summary>
        private void HighlightDaysInMonth(int StartDayToHighlight = 0, int EndDayToHighlight = -1)
        {
            if (EndDayToHighlight == -1)
            {
                EndDayToHighlight = list[0].MyDaysInMonth.Count();
            }
            for (int i = StartDayToHighlight; i < EndDayToHighlight; i++)
            {
                list[0].MyDaysInMonth.ElementAt(i).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
            }
        }

        private void ResetAllHighlights()
        {
            // A deferred query over every month in list. Each non-transparent cell is reset, and
            // because the day lists are shared this also clears any month of the same length.
            var HelperCollection = list.Select(Month => Month.MyDaysInMonth.Where(HighlightedDays => HighlightedDays.ItemBackgroundColor != Color.Transparent));
            foreach (var Marks in HelperCollection)
            {
                foreach (var Mark in Marks)
                {
                    Mark.ItemBackgroundColor = Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Handles a same-month span whose stop day comes before its start day: the whole month is
        /// marked and only the gap between is cleared. For example, start tag 20 and stop tag 5
        /// leave indexes 6-19 clear, 5 pink and 20 green. When the stop is exactly one day before
        /// the start, there is no gap and the month stays fully blue with no pink or green marks.
        /// </summary>
        private void CheckIfStartAfterStop(int StartTag, int StopTag)
        {
            int tempDay = StopTag - StartTag;
            if (tempDay < 0)
            {
                HighlightDaysInMonth();

                if (tempDay != -1)
                {
                    //DeHighlight days between
                    for (int i = StopTag + 1; i < StartTag; i++)
                    {
                        list[0].MyDaysInMonth.ElementAt(i).ItemBackgroundColor = Color.Transparent;
                    }

                    list[0].MyDaysInMonth.ElementAt(StopTag).ItemBackgroundColor = Color.LightPink;
                    list[0].MyDaysInMonth.ElementAt(StartTag).ItemBackgroundColor = Color.LightGreen;
                }
            }
        }

        /// <summary>
        /// Handles a same-month span in day order: indexes from the start up to the stop turn blue,
        /// then the stop is set pink and the start green. For example, tags 4 and 9 leave 5-8 blue.
        /// </summary>
        private void CheckIfStopAfterStart(int StartTag, int StopTag)
        {
            int slidingTag = StopTag - StartTag;
            if (slidingTag >= 0)
            {
                for (int i = StartTag; i < StopTag; i++)
                {
                    list[0].MyDaysInMonth.ElementAt(i).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
                }

                list[0].MyDaysInMonth.ElementAt(StopTag).ItemBackgroundColor = Color.LightPink;
                list[0].MyDaysInMonth.ElementAt(StartTag).ItemBackgroundColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// Returns true whenever start and stop months match, even while another month is on
        /// screen, so the other month checks are skipped and only that shared month gets marks.
        /// </summary>
        private bool CheckIfMonthsAreEqual(int StartMonat, int StopMonat, int StartTag, int StopTag)
        {
            if (StartMonat == StopMonat)
            {   //Same Month
                if (VisibleMonat == StartMonat)
                {
                    if (StartTag == StopTag)
                    {
                        //Same Day
                        list[0].MyDaysInMonth.ElementAt(StartTag).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
                    }
                    else
                    {
                        // Only one of these two calls changes anything for a given pair, since one
                        // needs a negative and the other a non-negative day difference.
                        CheckIfStartAfterStop(StartTag, StopTag);
                        CheckIfStopAfterStart(StartTag, StopTag);
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles a span that runs over the year end, for example start 20 Nov (tag 19) and stop
        /// 10 Feb (tag 9). December and January are filled, November is marked from index 19 with
        /// 19 green, February up to index 8 with 9 pink, and March to October stay blank. Returns
        /// true whenever StartMonat is after StopMonat.
        /// </summary>
        private bool CheckIfStartMonthAfterStopMonth(int StartMonat, int StopMonat, int StartTag, int StopTag)
        {
            bool Blocker = false;
            if (StartMonat > StopMonat)
            {
                // Months after the start or before the stop lie inside the wrapped span.
                if (VisibleMonat > StartMonat || VisibleMonat < StopMonat)
                {
                    HighlightDaysInMonth();
                    Blocker = true;
                }
                else if (VisibleMonat == StartMonat)
                {
                    for (int i = StartTag; i < list[0].MyDaysInMonth.Count(); i++)
                    {
                        list[0].MyDaysInMonth.ElementAt(i).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
                    }
                    list[0].MyDaysInMonth.ElementAt(StartTag).ItemBackgroundColor = Color.LightGreen;
                    Blocker = true;
                }
                else if (VisibleMonat == StopMonat)
                {
                    for (int i = 0; i < StopTag; i++)
                    {
                        list[0].MyDaysInMonth.ElementAt(i).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
                    }
                    list[0].MyDaysInMonth.ElementAt(StopTag).ItemBackgroundColor = Color.LightPink;
                    Blocker = true;
                }
                else if (VisibleMonat < StartMonat || VisibleMonat > StopMonat)
                {
                    Blocker = true;
                }
            }

            return Blocker;
        }

        /// <summary>
        /// Handles a span in month order, for example start 5 Mar (tag 4) and stop 20 Jun (tag 19).
        /// April and May are filled, March from index 4 with 4 green, June up to index 18 with 19
        /// pink, and all other months stay blank. Returns true whenever StopMonat is after
        /// StartMonat.
        /// </summary>
        private bool CheckIfStopMonthAfterStartMonth(int StartMonat, int StopMonat, int StartTag, int StopTag)
        {
            bool Blocker = false;
            if (StopMonat > StartMonat)
            {
                if (VisibleMonat > StartMonat && VisibleMonat < StopMonat)
                {
                    HighlightDaysInMonth();
                    Blocker = true;
                }
                else if (VisibleMonat == StartMonat)
                {
                    for (int i = StartTag; i < list[0].MyDaysInMonth.Count(); i++)
                    {
                        list[0].MyDaysInMonth.ElementAt(i).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
                    }
                    list[0].MyDaysInMonth.ElementAt(StartTag).ItemBackgroundColor = Color.LightGreen;
                    Blocker = true;
                }
                else if (VisibleMonat == StopMonat)
                {
                    for (int i = 0; i < StopTag; i++)
                    {
                        list[0].MyDaysInMonth.ElementAt(i).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);
                    }
                    list[0].MyDaysInMonth.ElementAt(StopTag).ItemBackgroundColor = Color.LightPink;
                    Blocker = true;
                }
                else if (VisibleMonat < StartMonat || VisibleMonat > StopMonat)
                {
                    Blocker = true;
                }
            }

            return Blocker;
        }

        /// <summary>
        /// Handles a tap on a day cell. The day number is read from the text of the first child
        /// Label of the tapped StackLayout, so the cell layout must keep that label first and
        /// numeric, or the cast or conversion throws.
        /// </summary>
        private void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            int usedDay = Convert.ToInt16(((Label)((StackLayout)sender).Children.ElementAt(0)).Text);

            // With blocking and real years, some taps are refused with an alert and nothing
            // changes: an end date before the start day in the start month, or a start date after
            // the stop day in the stop month. The check compares against SWT's stored days.
            if (BlockStartDateAfterStopDate)
            {
                if (SWT.YearExtensionForSWT)
                {
                    if (dateTyp == en_DateType.EndDate)
                    {
                        if(StartJahr == currentlyUsedCalenderYear)
                        {
                            if (StartMonat == VisibleMonat)
                            {
                                if (usedDay < SWT.StartDatum.Day)
                                {
                                    // The alert is queued on the main thread and not awaited, so
                                    // the handler returns at once.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await DisplayActionModel.CreateAlertPopUpPageAsync("", DevLocatization.dev_Error_StopDateBeforeStartDate, false, default, true);
                                    });
                                    return;
                                }
                            }
                        }
                    }
                    else if (dateTyp == en_DateType.StartDate)
                    {
                        if (StopJahr == currentlyUsedCalenderYear)
                        {
                            if (StopMonat == VisibleMonat)
                            {
                                if (usedDay > SWT.StopDatum.Day)
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await DisplayActionModel.CreateAlertPopUpPageAsync("", DevLocatization.dev_Error_StartDateAfterStopDate, false, default, true);
                                    });
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // Clears the blue cells of the visible month and marks the tapped day;
            // CalcHighlightedDays below then redraws the span.
            foreach (var DayElement in list[0].MyDaysInMonth.Where(x => x.ItemBackgroundColor == Color.FromHex(ColorDefineBlueHighlight)))
            {
                DayElement.ItemBackgroundColor = Color.Transparent;
            }

            // The cell index is the day minus one.
            list[0].MyDaysInMonth.ElementAt(usedDay - 1).ItemBackgroundColor = Color.FromHex(ColorDefineBlueHighlight);

            // Only the side being edited moves to the tapped day. For example, editing the end
            // date and tapping day 8 while April 2026 is shown sets StopMonat 4, StopTag 7,
            // UsedDay 8, UsedMonth 4 and StopJahr 2026, and StartJahr goes back to SWT's start
            // year.
            switch (dateTyp)
            {
                case en_DateType.StartDate:
                    StartMonat = VisibleMonat;
                    StartTag = usedDay - 1;
                    UsedDay = StartTag + 1;
                    UsedMonth = StartMonat;
                    if (currentlyUsedCalenderYear!= 1996)
                    {
                        StartJahr = currentlyUsedCalenderYear;
                        StopJahr = SWT.StopDatum.Year;
                    }
                    break;
                case en_DateType.EndDate:
                    StopMonat = VisibleMonat;
                    StopTag = usedDay - 1;
                    UsedDay = StopTag + 1;
                    UsedMonth = StopMonat;
                    if (currentlyUsedCalenderYear != 1996)
                    {
                        StopJahr = currentlyUsedCalenderYear;
                        StartJahr = SWT.StartDatum.Year;
                    }
                    break;
            }

            CalcHighlightedDays(StartMonat, StopMonat, StartTag, StopTag, VisibleMonat, StartJahr, StopJahr);
        }

        /// <summary>
        /// Steps one month back. The visible month is recovered by matching the label of list[0]
        /// against Defines().DaysPerMonthList; an unmatched label gives 0, and then nothing moves.
        /// </summary>
        private void OnPreTapped(object sender, EventArgs args)
        {
            var CurrentMonth = list.ElementAt(0).MonthLabel;
            var DaysInMonth = new Defines();
            VisibleMonat = DaysInMonth.DaysPerMonthList.FindIndex(x => x.Month.Equals(CurrentMonth)) + 1;

            // With blocking and real years, an end date cannot go back past the start month while
            // StartJahr equals SWT's stop year.
            if (BlockStartDateAfterStopDate && SWT.YearExtensionForSWT)
            {
                if (dateTyp == en_DateType.EndDate)
                {
                    if (StartJahr == SWT.StopDatum.Year)
                    {
                        if (StartMonat >= VisibleMonat)
                        {
                            return;
                        }
                    }
                }
            }

            // January cannot go back; the year only changes through the year picker.
            if (VisibleMonat > 1 && VisibleMonat <= 12)
            {
                VisibleMonat--;
                FillMonths(VisibleMonat);
                CalcHighlightedDays(StartMonat, StopMonat, StartTag, StopTag, VisibleMonat, StartJahr, StopJahr);
            }
        }

        /// <summary>
        /// Steps one month forward, recovering the visible month from the label as OnPreTapped
        /// does; an unmatched label gives 0, and this then shows January.
        /// </summary>
        private void OnNextTapped(object sender, EventArgs args)
        {
            var CurrentMonth = list.ElementAt(0).MonthLabel;
            var DaysInMonth = new Defines();
            VisibleMonat = DaysInMonth.DaysPerMonthList.FindIndex(x => x.Month.Equals(CurrentMonth)) + 1;

            // With blocking and real years, a start date cannot move past the stop month while
            // StopJahr equals SWT's start year.
            if (BlockStartDateAfterStopDate && SWT.YearExtensionForSWT)
            {
                if (dateTyp == en_DateType.StartDate)
                {
                    if (SWT.StartDatum.Year == StopJahr)
                    {
                        if (StopMonat <= VisibleMonat)
                        {
                            return;
                        }
                    }
                }
            }

            // December cannot go forward.
            if (VisibleMonat < 12)
            {
                VisibleMonat++;
                FillMonths(VisibleMonat);
                CalcHighlightedDays(StartMonat, StopMonat, StartTag, StopTag, VisibleMonat, StartJahr, StopJahr);
            }
        }

        /// <summary>
        /// Shows the year picker preselected on the displayed year as an offset from 2000, so 2025
        /// becomes 25. On save, the chosen offset plus 2000 becomes the displayed year and the
        /// calendar reloads with it.
        /// </summary>
        private async void OnYearTapped(object sender, EventArgs e)
        {
            var HelperItem = new CustomListClass.CustomDisplayActionList();
            HelperItem.IntEnum = currentlyUsedCalenderYear - 2000;
            HelperItem.DisplayText = string.Format("{0}", currentlyUsedCalenderYear);

            string PopupTitle = string.Empty;
            switch (dateTyp)
            {
                case en_DateType.StartDate:
                    PopupTitle = AppResources.Localization.StartDatum;
                    break;
                case en_DateType.EndDate:
                    PopupTitle = AppResources.Localization.StopDatum;
                    break;
            }

            Item Result = await DisplayActionModel.CreateCustomDisplayActionAsync(PopupTitle, YearPickerChooseItems, HelperItem);

            if (Result.en_PopUpResult == DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED)
            {
                // ObjectOfItem must unbox to an int; the cast throws for any other content.
                currentlyUsedCalenderYear = (int)Result.ObjectOfItem + 2000;

                // As in OnAppearing, the reload is queued on the main thread. StartUpdateTask
                // resets the day and month fields to SWT's stored dates and keeps StartJahr and
                // StopJahr.
                Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        StartUpdateTask(currentlyUsedCalenderYear);
                    });
                });
            }
        }

        /// <summary>
        /// Pushes this page onto the popup stack of the current main page; being async void, a
        /// failure cannot be awaited or caught by the caller.
        /// </summary>
        public async void OpenPage()
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }
        /// <summary>
        /// Pops the top popup from the main page's popup stack and ignores any error; the buttons
        /// here don't call it, so the owner has to.
        /// </summary>
        public async void ClosePage()
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            }
            catch
            {
                //Seite wurde wärend des Ladevorgangs geschlossen, muss aber geschlossen werden.
            }
        }

        /// <summary>
        /// Only raises CancelClicked; the page stays open until ClosePage is called.
        /// </summary>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            CancelClicked?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Passes the chosen date as the event sender, with Year 1996 when SWT has no year
        /// extension; the page stays open.
        /// </summary>
        private void OKButton_Clicked(object sender, EventArgs e)
        {
            CalenderHelperClass cal = new CalenderHelperClass();

            cal.Day = UsedDay;
            cal.DateType = dateTyp;
            cal.Month = UsedMonth;
            cal.Year = currentlyUsedCalenderYear;

            OkClicked?.Invoke(cal, EventArgs.Empty);
        }

        #region Dispose
        private bool disposedValue = false;

        /// <summary>
        /// Only records that disposal happened, so repeat calls do nothing further.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        #endregion

        private void MonthListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

        }
    }
}
