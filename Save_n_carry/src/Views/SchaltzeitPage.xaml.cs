/*
 * Backs a Xamarin.Forms page that edits one SchaltzeitStructClass entry of a UserProject and
 * serves as its own binding context: every value, label, visibility flag, calendar setting and
 * button command it shows is a property of the page. The constructor stores the blocking flag,
 * channel count and originalSWT, creates the commands, then binds. Init stores the working SWT,
 * sets the date-picker bounds, and calls SetLabels and InitUpdate. Time-picker events write
 * minutes into the working SWT. ReactiveUI WhenAnyValue subscriptions link visibility, year-view
 * permission and view mode, and turn a valid impulse entry into seconds.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using Save_n_carry.Models.Project;
using Rg.Plugins.Popup.Extensions;
using System.Diagnostics;
using Plugin.Clocks;
using Save_n_carry.Models;
using System.Reactive;
using Syncfusion.SfCalendar.XForms;
using AppLanguages;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Reactive.Disposables;
using System.Threading;
using static Plugin.Clocks.ClockFunctions;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchaltzeitPage : ContentPage, IDisposable
    {
        private string _kanal;
        private string _Schaltzeit;
        private string _Schaltfunktion;
        private string _Schalttyp;
        private string _SchalttypOld;
        private string _Wochentage;
        private string _Sonderfunktion;
        private string _WeekdayRepeatValue;
        private string _BackButtonText;
        private string _SaveButtonText;
        private TimeSpan _TimePickerTime;
        private DateTime _DatePicker_StartDate;
        private string _StartDate;
        private DateTime _DatePicker_MinStartDate;
        private DateTime _DatePicker_MaxEndDate;
        private DateTime _DatePicker_StopDate;
        private string _StopDate;
        private TimeSpan _TimePicker_StartTime;
        private TimeSpan _TimePicker_StopTime;
        /// <summary>
        /// Backs SliderValue, not AstroOffset, which has its own string field further down.
        /// </summary>
        private int _AstroOffsetValue;
        private string _ImpulsValue;
        private string _SliderValueForLabel;
        private bool _Impuls_Valid;
        private string _KanalLabel;
        private string _SchalttypLabel;
        private string _SchaltfunktionLabel;
        private string _SchaltzeitLabel;
        private string _WochentageLabel;
        private string _StartDatumLabel;
        private string _StartTimeLabel;
        private string _StopDatumLabel;
        private string _StopTimeLabel;
        private string _LabelEditSWT;
        private string _ImpulsLabel;
        private string _SonderfunktionLabel;
        private string _WeekdayRepeatLabel;
        private string _WeekdayRepeatPreFixValue;
        private string _WeekdayRepeatSuFixValue;
        private ViewMode _SfCalendarViewMode;
        private YearViewMode _SfCalendarYearViewMode;
        private DateTime _SfCalendarMoveToDate;
        private bool _SfCalendarAllowYearView;
        private DateTime _SfCalendarMinDate;
        private DateTime _SfCalendarMaxDate;
        private bool _editItem;
        private bool _KanalVisible;
        private bool _SchalttypVisible;
        private bool _SchaltfunktionVisible;
        private bool _WochentageVisible;
        private bool _SchaltzeitVisible;
        private bool _AstroVisible;
        private bool _ImpulsVisible;
        private bool _StartDatumVisible;
        private bool _StartTimeVisible;
        private bool _StopDatumVisible;
        private bool _StopTimeVisible;
        private bool _SonderfunktionVisible;
        private bool _IsWeekdayRepeatVisible;
        private bool disposedValue;

        CancellationTokenSource ClosePopUpPageToken = new CancellationTokenSource();
        /// <summary>
        /// Working entry that the time-picker handlers and the impulse subscription write into. It
        /// keeps this default instance until Init assigns the result of SWTModel.CopySWT, so picker
        /// events before Init act on the default object.
        /// </summary>
        private SchaltzeitStructClass SWT { get; set; } = new SchaltzeitStructClass();
        /// <summary>
        /// Set from SWT.Copy() in the constructor. None of the picker or impulse handlers write to
        /// it; they all go through SWT.
        /// </summary>
        private SchaltzeitStructClass originalSWT { get; set; } = new SchaltzeitStructClass();
        /// <summary>
        /// The default of 1 is overwritten in the constructor with
        /// userProject.ClockSettings.Channels.
        /// </summary>
        private int MaxChannelCount { get; set; } = 1;
        /// <summary>
        /// Plain auto-property: read once from OEMModel when the page is created, and it raises no
        /// change notification afterwards.
        /// </summary>
        public Color ButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);
        public event EventHandler PageClosedEvent;
        public bool IsUserChoicePopAlreadyOpen { get; private set; }

        private CancelSaveButtonClass _CancelSaveButtons = new CancelSaveButtonClass();
        /// <summary>
        /// Its ButtonPressed command is assigned in CreateOnClickCommands. The setter raises no
        /// change notification, unlike ButtonBar and SfButtons.
        /// </summary>
        public CancelSaveButtonClass CancelSaveButtons { get => _CancelSaveButtons; set => _CancelSaveButtons = value; }

        /// <summary>
        /// Both settings-grid sizes start as GridLength(0), an absolute size of zero.
        /// </summary>
        private ButtonBarClass _ButtonBar = new ButtonBarClass() { GridSettingsSize = new GridLength(0), HomeGridSettingSize = new GridLength(0) };
        public ButtonBarClass ButtonBar { get => _ButtonBar; set { _ButtonBar = value; OnPropertyChanged(nameof(ButtonBar)); } }


        private UserProject userProject { get; set; }
        /// <summary>
        /// -1 is both this default and the constructor's default argument; the constructor stores
        /// whatever value it receives.
        /// </summary>
        private int clickedPosition { get; set; } = -1;

        public Color OEMBackgroundColor { get; set; } = OEMModel.GetColorFromString(OEMModel.OEMBarBackgroundColor);

        public RelayCommand Command_KanalClicked { get; set; }
        public RelayCommand Command_SchaltfunktionClicked { get; set; }
        public RelayCommand Command_SchalttypClicked { get; set; }
        public RelayCommand Command_WochentageClicked { get; set; }
        public RelayCommand Command_NegativeOffset { get; set; }
        public RelayCommand Command_PositivOffset { get; set; }
        public RelayCommand Command_ImpulsNegative { get; set; }
        public RelayCommand Command_ImpulsPositiv { get; set; }
        public RelayCommand Command_SonderfunktionClicked { get; set; }
        public RelayCommand Command_WeekdayRepeatClicked { get; set; }
        public RelayCommand BackButtonClicked { get; set; }
        public RelayCommand SaveButtonClicked { get; set; }
        public RelayCommand Command_KalenderStartDateClicked { get; set; }
        public RelayCommand Command_KalenderStopDateClicked { get; set; }
        public RelayCommand SchaltzeitClicked { get; set; }
        public RelayCommand StartTimeClicked { get; set; }
        public RelayCommand StopTimeClicked { get; set; }
        public RelayCommand Command_AstroLayoutClicked { get; set; }


        /// <summary>
        /// Like the other bindable properties here, the setter stores the value and always raises
        /// OnPropertyChanged, even when the value is unchanged. Both XAML bindings and the
        /// WhenAnyValue subscriptions in the constructor react to that notification.
        /// </summary>
        public string Kanal
        {
            get => _kanal;
            set
            {
                _kanal = value;
                OnPropertyChanged(nameof(Kanal));
            }
        }

        public string Schaltzeit
        {
            get => _Schaltzeit;
            set
            {
                _Schaltzeit = value;
                OnPropertyChanged(nameof(Schaltzeit));
            }
        }

        public string Schaltfunktion
        {
            get => _Schaltfunktion;
            set
            {
                _Schaltfunktion = value;
                OnPropertyChanged(nameof(Schaltfunktion));
            }
        }

        public string Schalttyp
        {
            get => _Schalttyp;
            set
            {
                _Schalttyp = value;
                OnPropertyChanged(nameof(Schalttyp));
            }
        }

        public string Wochentage
        {
            get => _Wochentage;
            set
            {
                _Wochentage = value;
                OnPropertyChanged(nameof(Wochentage));
            }
        }

        public string Sonderfunktion
        {
            get => _Sonderfunktion;
            set
            {
                _Sonderfunktion = value;
                OnPropertyChanged(nameof(Sonderfunktion));
            }
        }

        public string WeekdayRepeatValue
        {
            get => _WeekdayRepeatValue;
            set
            {
                _WeekdayRepeatValue = value;
                OnPropertyChanged(nameof(WeekdayRepeatValue));
            }
        }

        public string BackButtonText
        {
            get => _BackButtonText;
            set
            {
                _BackButtonText = value;
                OnPropertyChanged(nameof(BackButtonText));
            }
        }

        /// <summary>
        /// Starts as the localized Save text and backs the Save property below, not SaveButtonText.
        /// </summary>
        private string _Save = AppLanguages.AppResources.Localization.Save;
        /// <summary>
        /// Unlike the other text properties, this setter does not call OnPropertyChanged, so
        /// bindings keep whatever value they read when the context was applied.
        /// </summary>
        public string SaveButtonText
        {
            get => _SaveButtonText;
            set => _SaveButtonText = value;
        }

        public TimeSpan TimePickerTime
        {
            get => _TimePickerTime;
            set
            {
                _TimePickerTime = value;
                OnPropertyChanged(nameof(TimePickerTime));
            }
        }

        public DateTime DatePicker_StartDate
        {
            get => _DatePicker_StartDate;
            set
            {
                _DatePicker_StartDate = value;
                OnPropertyChanged(nameof(DatePicker_StartDate));
            }
        }

        /// <summary>
        /// Text form kept separately from DatePicker_StartDate; neither setter updates the other.
        /// </summary>
        public string StartDate
        {
            get => _StartDate;
            set
            {
                _StartDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }

        public DateTime DatePicker_MinStartDate
        {
            get => _DatePicker_MinStartDate;
            set
            {
                _DatePicker_MinStartDate = value;
                OnPropertyChanged(nameof(DatePicker_MinStartDate));
            }
        }

        public DateTime DatePicker_MaxEndDate
        {
            get => _DatePicker_MaxEndDate;
            set
            {
                _DatePicker_MaxEndDate = value;
                OnPropertyChanged(nameof(DatePicker_MaxEndDate));
            }
        }

        public DateTime DatePicker_StopDate
        {
            get => _DatePicker_StopDate;
            set
            {
                _DatePicker_StopDate = value;
                OnPropertyChanged(nameof(DatePicker_StopDate));
            }
        }

        public string StopDate
        {
            get => _StopDate;
            set
            {
                _StopDate = value;
                OnPropertyChanged(nameof(StopDate));
            }
        }

        public TimeSpan TimePicker_StartTime
        {
            get => _TimePicker_StartTime;
            set
            {
                _TimePicker_StartTime = value;
                OnPropertyChanged(nameof(TimePicker_StartTime));
            }
        }

        public TimeSpan TimePicker_StopTime
        {
            get => _TimePicker_StopTime;
            set
            {
                _TimePicker_StopTime = value;
                OnPropertyChanged(nameof(TimePicker_StopTime));
            }
        }

        /// <summary>
        /// Reads and writes _AstroOffsetValue. The displayed text comes from SliderValueForLabel,
        /// which this setter does not update.
        /// </summary>
        public int SliderValue
        {
            get => _AstroOffsetValue;
            set
            {
                _AstroOffsetValue = value;
                OnPropertyChanged(nameof(SliderValue));
            }
        }

        /// <summary>
        /// Changing this text alone does not touch SWT.Impuls. The Impuls_Valid subscription in the
        /// constructor parses it when that flag reports true.
        /// </summary>
        public string ImpulsValue
        {
            get => _ImpulsValue;
            set
            {
                _ImpulsValue = value;
                OnPropertyChanged(nameof(ImpulsValue));
            }
        }
        public string Save
        {
            get => _Save;
            set
            {
                _Save = value;
                OnPropertyChanged(nameof(Save));
            }
        }


        public string SliderValueForLabel
        {
            get => _SliderValueForLabel;
            set
            {
                _SliderValueForLabel = value;
                OnPropertyChanged(nameof(SliderValueForLabel));
            }
        }

        public string KanalLabel
        {
            get => _KanalLabel;
            set
            {
                _KanalLabel = value;
                OnPropertyChanged(nameof(KanalLabel));
            }
        }

        public string SchalttypLabel
        {
            get => _SchalttypLabel;
            set
            {
                _SchalttypLabel = value;
                OnPropertyChanged(nameof(SchalttypLabel));
            }
        }

        public string SchaltfunktionLabel
        {
            get => _SchaltfunktionLabel;
            set
            {
                _SchaltfunktionLabel = value;
                OnPropertyChanged(nameof(SchaltfunktionLabel));
            }
        }


        public string SchaltzeitLabel
        {
            get => _SchaltzeitLabel;
            set
            {
                _SchaltzeitLabel = value;
                OnPropertyChanged(nameof(SchaltzeitLabel));
            }
        }

        public string WochentageLabel
        {
            get => _WochentageLabel;
            set
            {
                _WochentageLabel = value;
                OnPropertyChanged(nameof(WochentageLabel));
            }
        }

        public string StartDatumLabel
        {
            get => _StartDatumLabel;
            set
            {
                _StartDatumLabel = value;
                OnPropertyChanged(nameof(StartDatumLabel));
            }
        }

        public string StartTimeLabel
        {
            get => _StartTimeLabel;
            set
            {
                _StartTimeLabel = value;
                OnPropertyChanged(nameof(StartTimeLabel));
            }
        }
        public string StopDatumLabel
        {
            get => _StopDatumLabel;
            set
            {
                _StopDatumLabel = value;
                OnPropertyChanged(nameof(StopDatumLabel));
            }
        }

        public string StopTimeLabel
        {
            get => _StopTimeLabel;
            set
            {
                _StopTimeLabel = value;
                OnPropertyChanged(nameof(StopTimeLabel));
            }
        }

        public string LabelEditSWT
        {
            get => _LabelEditSWT;
            set
            {
                _LabelEditSWT = value;
                OnPropertyChanged(nameof(LabelEditSWT));
            }
        }

        public string ImpulsLabel
        {
            get => _ImpulsLabel;
            set
            {
                _ImpulsLabel = value;
                OnPropertyChanged(nameof(ImpulsLabel));
            }
        }

        public string SonderfunktionLabel
        {
            get => _SonderfunktionLabel;
            set
            {
                _SonderfunktionLabel = value;
                OnPropertyChanged(nameof(SonderfunktionLabel));
            }
        }

        public string WeekdayRepeatLabel
        {
            get => _WeekdayRepeatLabel;
            set
            {
                _WeekdayRepeatLabel = value;
                OnPropertyChanged(nameof(WeekdayRepeatLabel));
            }
        }

        public string WeekdayRepeatPreFixValue
        {
            get => _WeekdayRepeatPreFixValue;
            set
            {
                _WeekdayRepeatPreFixValue = value;
                OnPropertyChanged(nameof(WeekdayRepeatPreFixValue));
            }
        }

        public string WeekdayRepeatSuFixValue
        {
            get => _WeekdayRepeatSuFixValue;
            set
            {
                _WeekdayRepeatSuFixValue = value;
                OnPropertyChanged(nameof(WeekdayRepeatSuFixValue));
            }
        }


        /// <summary>
        /// Localized slider caption; the ?? turns a missing resource into an empty string.
        /// </summary>
        private string _AstroOffset = AppLanguages.AppResources.Localization.PopUpPage_SliderText ?? "";
        public string AstroOffset
        {
            get => _AstroOffset;
            set
            {
                _AstroOffset = value;
                OnPropertyChanged(nameof(AstroOffset));
            }
        }


        /// <summary>
        /// Set once from the constructor argument. When it is true and the working SWT has
        /// YearExtensionForSWT set, the picker handlers reject a start time after the stop time by
        /// resetting the picker that was just changed.
        /// </summary>
        private bool IsStartTimeAfterStopTimeBlocked
        { get; set; }

        /// <summary>
        /// Range selection by default, so the calendar starts out selecting a span of dates rather
        /// than a single day.
        /// </summary>
        private Syncfusion.SfCalendar.XForms.SelectionMode _SfCalendarSelectionMode = Syncfusion.SfCalendar.XForms.SelectionMode.RangeSelection;
        public Syncfusion.SfCalendar.XForms.SelectionMode SfCalendarSelectionMode
        {
            get => _SfCalendarSelectionMode;
            set
            {
                _SfCalendarSelectionMode = value;
                OnPropertyChanged(nameof(SfCalendarSelectionMode));
            }
        }

        /// <summary>
        /// Setting YearView makes the constructor subscription switch SfCalendarYearViewMode to
        /// Date.
        /// </summary>
        public ViewMode SfCalendarViewMode
        {
            get => _SfCalendarViewMode;
            set
            {
                _SfCalendarViewMode = value;
                OnPropertyChanged(nameof(SfCalendarViewMode));
            }
        }

        /// <summary>
        /// Initialized to the moment the page object is constructed.
        /// </summary>
        private DateTime _SfCalendarSelectedDate = DateTime.Now;
        public DateTime SfCalendarSelectedDate
        {
            get => _SfCalendarSelectedDate;
            set
            {
                _SfCalendarSelectedDate = value;
                OnPropertyChanged(nameof(SfCalendarSelectedDate));
            }
        }

        /// <summary>
        /// Starts as an empty SelectionRange instance rather than null.
        /// </summary>
        private SelectionRange _SfCalendarSelectedRange = new SelectionRange();
        public SelectionRange SfCalendarSelectedRange
        {
            get => _SfCalendarSelectedRange;
            set
            {
                _SfCalendarSelectedRange = value;
                OnPropertyChanged(nameof(SfCalendarSelectedRange));
            }
        }

        public YearViewMode SfCalendarYearViewMode
        {
            get => _SfCalendarYearViewMode;
            set
            {
                _SfCalendarYearViewMode = value;
                OnPropertyChanged(nameof(SfCalendarYearViewMode));
            }
        }


        private CancelSaveButtonClass _SfButtons = new CancelSaveButtonClass();
        public CancelSaveButtonClass SfButtons { get => _SfButtons; set { _SfButtons = value; OnPropertyChanged(nameof(SfButtons)); } }

        public DateTime SfCalendarMoveToDate
        {
            get => _SfCalendarMoveToDate;
            set
            {
                _SfCalendarMoveToDate = value;
                OnPropertyChanged(nameof(SfCalendarMoveToDate));
            }
        }

        /// <summary>
        /// Every notification from this setter, true or false, makes the constructor subscription
        /// reset SfCalendarViewMode to MonthView.
        /// </summary>
        public bool SfCalendarAllowYearView
        {
            get => _SfCalendarAllowYearView;
            set
            {
                _SfCalendarAllowYearView = value;
                OnPropertyChanged(nameof(SfCalendarAllowYearView));
            }
        }

        public DateTime SfCalendarMinDate
        {
            get => _SfCalendarMinDate;
            set
            {
                _SfCalendarMinDate = value;
                OnPropertyChanged(nameof(SfCalendarMinDate));
            }
        }

        public DateTime SfCalendarMaxDate
        {
            get => _SfCalendarMaxDate;
            set
            {
                _SfCalendarMaxDate = value;
                OnPropertyChanged(nameof(SfCalendarMaxDate));
            }
        }

        /// <summary>
        /// Setting this to true makes the constructor subscription convert ImpulsValue into seconds
        /// in SWT.Impuls; false leaves SWT unchanged.
        /// </summary>
        public bool Impuls_Valid
        {
            get => _Impuls_Valid;
            set
            {
                _Impuls_Valid = value;
                OnPropertyChanged(nameof(Impuls_Valid));
            }
        }

        #region // Views Visible
        public bool KanalVisible
        {
            get => _KanalVisible;
            set
            {
                _KanalVisible = value;
                OnPropertyChanged(nameof(KanalVisible));
            }
        }

        public bool SchalttypVisible
        {
            get => _SchalttypVisible;
            set
            {
                _SchalttypVisible = value;
                OnPropertyChanged(nameof(SchalttypVisible));
            }
        }

        public bool SchaltfunktionVisible
        {
            get => _SchaltfunktionVisible;
            set
            {
                _SchaltfunktionVisible = value;
                OnPropertyChanged(nameof(SchaltfunktionVisible));
            }
        }

        public bool WochentageVisible
        {
            get => _WochentageVisible;
            set
            {
                _WochentageVisible = value;
                OnPropertyChanged(nameof(WochentageVisible));
            }
        }

        public bool SchaltzeitVisible
        {
            get => _SchaltzeitVisible;
            set
            {
                _SchaltzeitVisible = value;
                OnPropertyChanged(nameof(SchaltzeitVisible));
            }
        }

        public bool AstroVisible
        {
            get => _AstroVisible;
            set
            {
                _AstroVisible = value;
                OnPropertyChanged(nameof(AstroVisible));
            }
        }

        public bool ImpulsVisible
        {
            get => _ImpulsVisible;
            set
            {
                _ImpulsVisible = value;
                OnPropertyChanged(nameof(ImpulsVisible));
            }
        }

        public bool StartDatumVisible
        {
            get => _StartDatumVisible;
            set
            {
                _StartDatumVisible = value;
                OnPropertyChanged(nameof(StartDatumVisible));
            }
        }

        public bool StartTimeVisible
        {
            get => _StartTimeVisible;
            set
            {
                _StartTimeVisible = value;
                OnPropertyChanged(nameof(StartTimeVisible));
            }
        }

        public bool StopDatumVisible
        {
            get => _StopDatumVisible;
            set
            {
                _StopDatumVisible = value;
                OnPropertyChanged(nameof(StopDatumVisible));
            }
        }

        public bool StopTimeVisible
        {
            get => _StopTimeVisible;
            set
            {
                _StopTimeVisible = value;
                OnPropertyChanged(nameof(StopTimeVisible));
            }
        }

        /// <summary>
        /// Drives SfCalendarAllowYearView through a constructor subscription: year view is allowed
        /// only while this is true and the working SWT's Sonderfunktion is IntraDay.
        /// </summary>
        public bool SonderfunktionVisible
        {
            get => _SonderfunktionVisible;
            set
            {
                _SonderfunktionVisible = value;
                OnPropertyChanged(nameof(SonderfunktionVisible));
            }
        }

        public bool IsWeekdayRepeatVisible
        {
            get => _IsWeekdayRepeatVisible;
            set
            {
                _IsWeekdayRepeatVisible = value;
                OnPropertyChanged(nameof(IsWeekdayRepeatVisible));
            }
        }
        #endregion

        /// <summary>
        /// The SWT argument is not kept itself; only its Copy() result goes to originalSWT. The
        /// working SWT stays at its default here. userProject supplies the channel count, and
        /// clickedPosition and the blocking flag are stored as given.
        /// </summary>
        public SchaltzeitPage(SchaltzeitStructClass SWT, UserProject userProject, int clickedPosition = -1, bool IsStartTimeAfterStopTimeBlocked = false)
        {
            this.IsStartTimeAfterStopTimeBlocked = IsStartTimeAfterStopTimeBlocked;
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            InitializeComponent();
            // A null userProject throws NullReferenceException here, before any commands or
            // subscriptions exist.
            MaxChannelCount = userProject.ClockSettings.Channels;
            this.userProject = userProject;
            this.clickedPosition = clickedPosition;

            // A null SWT argument throws NullReferenceException here.
            originalSWT = SWT.Copy();
            // Commands are created before BindingContext is set because their properties raise no
            // change notification. If the order were reversed, the bindings would read null
            // commands and never be told of the new ones.
            CreateOnClickCommands();
            BindingContext = this;
            stopWatch.Stop();

            // WhenAnyValue emits the current value when subscribed, then again on each change
            // notification. Only YearView changes the year-view mode; the other view modes leave
            // it as it is.
            this.WhenAnyValue(x => x.SfCalendarViewMode).Subscribe(ViewModeChanged =>
            {
                if (ViewModeChanged == ViewMode.YearView)
                {
                    SfCalendarYearViewMode = YearViewMode.Date;
                }
            });

            // Runs on every property change the picker reports, not only Time. It converts Time to
            // minutes with Convert.ToInt32, which rounds to the nearest whole number.
            StopTimePicker.PropertyChanged += delegate (object s, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (s == null)
                {
                    return;
                }

                int StopTime = Convert.ToInt32(StopTimePicker.Time.TotalMinutes);

                // Blocking applies only when this flag and the working SWT's YearExtensionForSWT
                // are both set. In every other case, the picked value is stored directly as
                // StopZeit.
                if (this.IsStartTimeAfterStopTimeBlocked)
                {
                    if (this.SWT.YearExtensionForSWT)
                    {
                        // Example: Schaltzeit 480 (08:00) and a chosen stop of 07:30 (450). The
                        // picker is set back to 08:00, which raises PropertyChanged again. That
                        // second run sees 480, which is not greater than 480, so it stores
                        // StopZeit 480.
                        if (this.SWT.Schaltzeit > StopTime)
                        {
                            StopTimePicker.Time = TimeSpan.FromMinutes(this.SWT.Schaltzeit);
                        }
                        else
                        {
                            this.SWT.StopZeit = StopTime;
                        }
                    }
                    else
                    {
                        this.SWT.StopZeit = StopTime;
                    }
                }
                else
                {
                    this.SWT.StopZeit = StopTime;
                }



            };

            // Acts only when the working SWT's Schalttyp is ts; otherwise start-time changes are
            // not written here. The local named StopTime actually holds the start time in minutes.
            StartTimePicker.PropertyChanged += delegate (object s, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (s == null)
                {
                    return;
                }

                if (this.SWT.Schalttyp == Plugin.Clocks.SchalttypClass.en_UsedSchalttyp.ts)
                {
                    int StopTime = Convert.ToInt32(StartTimePicker.Time.TotalMinutes);

                    if (this.IsStartTimeAfterStopTimeBlocked)
                    {
                        if (this.SWT.YearExtensionForSWT)
                        {
                            // Example: StopZeit 1020 (17:00) and a chosen start of 18:00 (1080).
                            // The picker snaps back to 17:00, and the re-raised event sees 1020
                            // and stores Schaltzeit 1020.
                            if (this.SWT.StopZeit < StopTime)
                            {
                                StartTimePicker.Time = TimeSpan.FromMinutes(this.SWT.StopZeit);
                            }
                            else
                            {
                                this.SWT.Schaltzeit = StopTime;
                            }
                        }
                        else
                        {
                            this.SWT.Schaltzeit = StopTime;
                        }
                    }
                    else
                    {
                        this.SWT.Schaltzeit = StopTime;
                    }



                }
            };

            // Reads the working SWT's Sonderfunktion only when SonderfunktionVisible emits;
            // changing Sonderfunktion alone does not re-run this.
            this.WhenAnyValue(x => x.SonderfunktionVisible).Subscribe(Changed =>
            {
                if (Changed == true)
                {
                    if (this.SWT.Sonderfunktion == en_Available_Sonderfunktionen.IntraDay)
                    {
                        SfCalendarAllowYearView = true;
                    }
                    else
                    {
                        SfCalendarAllowYearView = false;
                    }

                }
                else
                {
                    SfCalendarAllowYearView = false;
                }
            });

            // Resets to month view on any emitted value, true or false, so the calendar leaves
            // year view whenever the permission is re-evaluated.
            this.WhenAnyValue(x => x.SfCalendarAllowYearView).Subscribe(Changed =>
            {
                SfCalendarViewMode = ViewMode.MonthView;
            });


            // The text is prefixed with "0:" before TimeSpan.Parse. For example, "1:30" becomes
            // 0:1:30 (hours:minutes:seconds), giving Impuls 1*60+30 = 90. "45" becomes 0:45
            // (hours:minutes), giving Impuls 45*60 = 2700. Parse throws on text it cannot read as
            // a time.
            this.WhenAnyValue(x => x.Impuls_Valid).Subscribe(IsVialid =>
            {
                if (IsVialid == true)
                {
                    TimeSpan ImpTime = TimeSpan.Parse(string.Format("{0}:{1}", 0, ImpulsValue));
                    this.SWT.Impuls = (ImpTime.Minutes * 60) + (ImpTime.Seconds);
                }
            });
        }

        /// <summary>
        /// Fills the page for a given entry in a fixed order: date bounds, then the working SWT,
        /// then SetLabels and InitUpdate. This order lets the last two run against the new working
        /// SWT.
        /// </summary>
        private void Init(SchaltzeitStructClass SWT, UserProject userProject, int clickedPosition)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            DateTime currentDate = DateTime.Now;
            // Relies on both fields still holding default(DateTime), which is January 1 of year 1.
            // Adding currentYear - 1 years lands on January 1 of the current year. A second call
            // would add those years again.
            DatePicker_MinStartDate = DatePicker_MinStartDate.AddYears(currentDate.Year - 1);
            DatePicker_MaxEndDate = DatePicker_MaxEndDate.AddYears(currentDate.Year - 1);

            // Starting from January 1, adding 30 days gives January 31, and adding 11 months then
            // gives December 31, so the picker range covers the current calendar year.
            DatePicker_MaxEndDate = DatePicker_MaxEndDate.AddDays(30);
            DatePicker_MaxEndDate = DatePicker_MaxEndDate.AddMonths(11);


            // This is the only place where the working SWT takes on the passed entry; until then
            // it is the default instance.
            this.SWT = SWTModel.CopySWT(SWT);
            SetLabels();
            InitUpdate();

            stopWatch.Stop();
            EntryImpuls.Unfocus();
        }

        /// <summary>
        /// Each RelayCommand wraps a handler method of this page. CancelSaveButtons and SfButtons
        /// instead get Xamarin.Forms Command objects on their ButtonPressed property.
        /// </summary>
        void CreateOnClickCommands()
        {
            Command_KanalClicked = new RelayCommand(KanalClicked);
            Command_SchaltfunktionClicked = new RelayCommand(SchaltfunktionClicked);
            Command_SchalttypClicked = new RelayCommand(SchalttypClicked);
            Command_WochentageClicked = new RelayCommand(WochentageClicked);
            Command_NegativeOffset = new RelayCommand(AstroNegativeClicked);
            Command_PositivOffset = new RelayCommand(AstroPositivClicked);
            Command_SonderfunktionClicked = new RelayCommand(SonderfunktionClicked);
            Command_KalenderStartDateClicked = new RelayCommand(StartKalenderClickHandler);
            Command_KalenderStopDateClicked = new RelayCommand(StopKalenderClickHandler);
            SchaltzeitClicked = new RelayCommand(Schaltzeit_Clicked);
            StartTimeClicked = new RelayCommand(StartTime_Clicked);
            StopTimeClicked = new RelayCommand(StopTime_Clicked);
            Command_AstroLayoutClicked = new RelayCommand(AstroLayoutClicked);

            CancelSaveButtons.ButtonPressed = new Command(CancelSavePressed);
            SfButtons.ButtonPressed = new Command(SfCalendarButtonCommand);

        }
    }
}
