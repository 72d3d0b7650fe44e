/*
 * A bindable view model for a remote-control view with two action buttons, two shortcut buttons, a
 * headline, a slider and a central value display. The commands created in the constructor send
 * every gesture to OnActionPressed with an Actions value, except the headline, which raises
 * HeadlinePressedEvent, so one listener can handle all controls. Setting dActionValue rounds it to
 * ActionValuePrecision and formats ActionValue; NaN shows a localized text and clears
 * sActionPrefix, which collapses ActionPrefixWidth. Min/max labels are built from sActionPrefix
 * when the slider limits are set, so the prefix must be set first. The two action frame colors
 * fall back to _DefaultUnpressedColor when their CancelableTimer fires.
 */
#region using Statements

using System;
using System.Linq;

using Xamarin.Forms;
using System.ComponentModel;
using System.Windows.Input;
using Save_n_carry.Models.Helper;

#endregion

namespace Save_n_carry.Views.ContentViews.Remote
{
    public class Remote2ActionsClass : INotifyPropertyChanged
    {
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
         
        // Das invoke macht BINDINGS möglich
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // With no subscriber, such as when no view is bound yet, property changes are dropped
            // silently.
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Event's
         
        public delegate void ActionEvent(Actions ClickedAction);

        /// <summary>
        /// A single event for all button, shortcut and slider gestures; the Actions argument tells
        /// the handler which control fired.
        /// </summary>
        public event ActionEvent OnActionPressed;

        /// <summary>
        /// Explicit values run from 0 for en_FirstAction up to 4 for en_SliderDragComplete, in
        /// declaration order.
        /// </summary>
        public enum Actions
        {
            en_FirstAction = 0,
            en_SecondAction,
            en_FirstShortcutAction,
            en_SecondShortcutAction,
            en_SliderDragComplete,
        }


        public delegate void ThrottledValueChangedDelegate(double value);
        /// <summary>
        /// Raised by the ThrottleddActionValue setter on every assignment; this class forwards the
        /// assigned value and does not time or drop calls itself.
        /// </summary>
        public event ThrottledValueChangedDelegate ThrottledValueChanged;

        /// <summary>
        /// Raised by HeadlinePressed with a null sender, so handlers cannot use the sender to find
        /// this instance.
        /// </summary>
        public event EventHandler HeadlinePressedEvent;

        #endregion

        #region Properties

		private string firstActionLabel;
		public string FirstActionLabel
		{
			get => firstActionLabel;
			set
			{
				firstActionLabel = value;
				OnPropertyChanged(nameof(FirstActionLabel));
			}
		}

        private string secondActionLabel;
		public string SecondActionLabel
		{
			get => secondActionLabel;
			set
			{
				secondActionLabel = value;
                OnPropertyChanged(nameof(SecondActionLabel));
			}
		}

		private string _ActionHeadline;
		public string ActionHeadline
		{
			get => _ActionHeadline;
			set
			{
				_ActionHeadline = value;
				OnPropertyChanged(nameof(ActionHeadline));
			}
		}

		private string _ActionValue;
		/// <summary>
		/// The value which is shown in the middle of the Controll
		/// </summary>
		public string ActionValue
		{
			get => _ActionValue;
			set
			{
				_ActionValue = value;
				OnPropertyChanged(nameof(ActionValue));
			}
		}

		private double _SliderMinValue;
		public double SliderMinValue
		{
			get => _SliderMinValue;
			set
			{
				_SliderMinValue = value;
				OnPropertyChanged(nameof(SliderMinValue));
                // The label is rebuilt only here, so a later change to sActionPrefix leaves it
                // stale. Math.Round uses banker's rounding: 15.6 with prefix "x" gives "16x", and
                // 2.5 gives "2x".
                LabelSliderMinValue = $"{Math.Round(_SliderMinValue, 0)}{sActionPrefix}";
			}
		}

		private string _LabelSliderMinValue;
		/// <summary>
		/// Lables which show the min value above the left end of slider
		/// </summary>
		public string LabelSliderMinValue
		{
			get => _LabelSliderMinValue;
			set
			{
				_LabelSliderMinValue = value;
				OnPropertyChanged(nameof(LabelSliderMinValue));
			}
		}

		private double _SliderMaxValue;
		public double SliderMaxValue
		{
			get => _SliderMaxValue;
			set
			{
				_SliderMaxValue = value;
				OnPropertyChanged(nameof(SliderMaxValue));
                // Same rule as the min label: the current prefix is captured now, and 14.5 rounds
                // to "14".
                LabelSliderMaxValue = $"{Math.Round(_SliderMaxValue, 0)}{sActionPrefix}";
			}
		}

		private string _LabelSliderMaxValue;
		/// <summary>
		/// Lables which show the max value above the right end of slider
		/// </summary>
		public string LabelSliderMaxValue
		{
			get => _LabelSliderMaxValue;
			set
			{
				_LabelSliderMaxValue = value;
				OnPropertyChanged(nameof(LabelSliderMaxValue));
			}
		}

        private string _sActionPrefix = string.Empty;
        public string sActionPrefix
        {
            get => _sActionPrefix;
            set {
                _sActionPrefix = value;
                OnPropertyChanged(nameof(sActionPrefix));
                // A null or empty prefix gives the prefix column an absolute width of 0; any other
                // text gives it 2 star units.
                ActionPrefixWidth = string.IsNullOrEmpty(value) ? Remote2ActionsClass.Invisible : Remote2ActionsClass.Visible;
            }
        }

        /// <summary>
        /// Shortcuts are the Buttons on the bottom which could do the same as the SliderMax or SliderMinValue
        /// </summary>
        private string _FirstActionShortcutLabel;
        public string FirstActionShortcutLabel
        {
            get => _FirstActionShortcutLabel;
            set
            {
                _FirstActionShortcutLabel = value;
                OnPropertyChanged(nameof(FirstActionShortcutLabel));
            }
        }

        private string _SecondActionShortcutLabel;
        public string SecondActionShortcutLabel
        {
            get => _SecondActionShortcutLabel;
            set
            {
                _SecondActionShortcutLabel = value;
                OnPropertyChanged(nameof(SecondActionShortcutLabel));
            }
        }

        private TimeSpan _TimerValue;
        public TimeSpan TimerValue
        {
            get => _TimerValue;
            set
            {
                _TimerValue = value;
                // The timer text replaces the shown value only while ClimateState is 4 or 6. In
                // every other state, only the field is stored.
                if (ClimateState == 6 || ClimateState == 4)
                {
                    // A zero span returns early, so ActionValue keeps its previous text, although
                    // _TimerValue already holds zero.
                    if (TimeSpan.Compare(value, new TimeSpan(0,0,0)) == 0) return;
                    ActionValue = ConvertTimerToString(value);
                    ActionValueTextAlignment = CenteredTextAlignment;
                    // The backing field is written directly, bypassing the dActionValue setter, so
                    // the timer text is not overwritten with the NaN text and no dActionValue
                    // change is raised.
                    _dActionValue = double.NaN;
                }
            }
        }

        private string ConvertTimerToString(TimeSpan value)
        {
            // Shows only the hours component of the span, so days are dropped: 1 h 5 min 3 s gives
            // "01:05:03", and 1 day 2 h gives "02:00:00".
            return value.ToString(@"hh\:mm\:ss");
        }
       

        private double throttleddActionValue;
        public double ThrottleddActionValue
        {
            get => throttleddActionValue;
            set
            {
                throttleddActionValue = value;
                // Listeners run before IsActionValueVisible is set, so they still see the old
                // visibility.
                ThrottledValueChanged?.Invoke(value);
                IsActionValueVisible = true;
            }
        }
          

        byte _Climatestate;
        /// <summary>
        /// Needed to diferentiate
        /// 4 = Standheizung
        /// 6 = ZSH nur im ZWE modus
        /// </summary>
        public byte ClimateState
        {
            // Plain storage with no change notification; it must be set before TimerValue for the
            // timer branch to apply.
            get => _Climatestate;
            set { _Climatestate = value; }
        }


        /// <summary>
        /// The currently Selected value as double
        /// </summary>
        double _dActionValue;
        public double dActionValue
        {
            get => _dActionValue;
            set {
                // The value is rounded before formatting. With precision 1, 21.46 becomes 21.5 and
                // shows "21.5"; NaN stays NaN and shows the localized text.
                _dActionValue = Math.Round(value, ActionValuePrecision);
                ActionValue = ConvertDoubleToString(_dActionValue)??"";
                // End alignment marks a numeric value, in contrast to the centered timer text that
                // TimerValue sets.
                ActionValueTextAlignment = EndTextAlignment;
                OnPropertyChanged("dActionValue");
            }
        }

        /// <summary>
        /// Need to send new State only if value different from podrawfunction
        /// </summary>
        public bool NeedToSendNewState { get; set; }

        public bool ChangedFromTimerToUserMode { get; set; }

        bool _IsActionValueVisible = false;
        public bool IsActionValueVisible
		{
			get => _IsActionValueVisible;
			set
			{
				_IsActionValueVisible = value;
				OnPropertyChanged(nameof(IsActionValueVisible));
			}
		}

    /// <summary>
    /// A precision of 0 formats whole numbers; any other precision displays one decimal place.
    /// </summary>
    private int _ActionValuePrecision = 1;

        public int ActionValuePrecision
		{
			get => _ActionValuePrecision;
			set
			{
				_ActionValuePrecision = value;
				OnPropertyChanged(nameof(ActionValuePrecision));
			}
		}

		private TextAlignment _ActionValueTextAlignment;
		public TextAlignment ActionValueTextAlignment
		{
			get => _ActionValueTextAlignment;
			set
			{
				_ActionValueTextAlignment = value;
				OnPropertyChanged(nameof(ActionValueTextAlignment));
			}
		}

        /// <summary>
        /// Center is used for timer text, End for numbers.
        /// </summary>
        const TextAlignment CenteredTextAlignment = TextAlignment.Center;
        const TextAlignment EndTextAlignment = TextAlignment.End;



        private GridLength _ActionPrefixWidth;
        public GridLength ActionPrefixWidth
        {
            get => _ActionPrefixWidth;
            set
            {
                _ActionPrefixWidth = value;
                OnPropertyChanged(nameof(ActionPrefixWidth));
            }
        }
        

        private Color _FirstActionFrameColor;
        private CancelableTimer _FirstActionColorTimer { get; set; }= new CancelableTimer();
        /// <summary>
        /// Transparent by default; the reset handlers assign this color, and the frame-color
        /// setters compare against it.
        /// </summary>
        public Color _DefaultUnpressedColor { get; set; } = Color.Transparent;
        public Color FirstActionFrameColor
        {
            get => _FirstActionFrameColor; 
            set
            {
                // Any non-default color counts as a press highlight. Assigning the same color
                // again calls Restart on the timer and returns without notifying; a new color
                // calls Start, then stores and notifies. The default color skips the timer
                // entirely.
                if (value != _DefaultUnpressedColor)
                {
                    if (_FirstActionFrameColor == value) {
                        _FirstActionColorTimer.Restart(false);
                        return;
                    }
                    _FirstActionColorTimer.Start(false);
                }
                _FirstActionFrameColor = value;
                 OnPropertyChanged(nameof(FirstActionFrameColor));
            }
        }       

        Color _SecondActionFrameColor;
        CancelableTimer _SecondActionColorTimer { get; set; } = new CancelableTimer();
        /// <summary>
        /// 500 ms. TimeSpan is a value type, so the constructor copies it into both timers, and
        /// later changes here do not reach them.
        /// </summary>
        private TimeSpan ResetTimeSpan { get; set; } = new TimeSpan(0, 0, 0, 0, 500);
        public Color SecondActionFrameColor
        {
            get => _SecondActionFrameColor;
            set
            {
                // Same rules as FirstActionFrameColor, using the second timer.
                if (value != _DefaultUnpressedColor)
                {
                    if (_SecondActionFrameColor == value) {
                        _SecondActionColorTimer.Restart(false);
                        return;
                    }
                    _SecondActionColorTimer.Start(false);
                }
                
                _SecondActionFrameColor = value;
                OnPropertyChanged(nameof(SecondActionFrameColor));
            }
        }

        /// <summary>
        /// Actionvalue can have Color
        /// </summary>
        Color _ActionValueColor = Color.Black;
        public Color ActionValueColor
        {
            get => _ActionValueColor;
            set
            {
                _ActionValueColor = value;
                OnPropertyChanged(nameof(ActionValueColor));
            }
        }




        Color _FirstActionShortcutFrameColor;
        public Color FirstActionShortcutFrameColor
        {
            get => _FirstActionShortcutFrameColor;
            set
            {
                _FirstActionShortcutFrameColor = value;
                OnPropertyChanged(nameof(FirstActionShortcutFrameColor));
            }
        }

        /// <summary>
        /// Starts black, while the first shortcut frame color starts at the struct default.
        /// </summary>
        Color _SecondActionShortcutFrameColor = Color.Black;
        public Color SecondActionShortcutFrameColor
        {
            get => _SecondActionShortcutFrameColor;
            set
            {
                _SecondActionShortcutFrameColor = value;
                OnPropertyChanged(nameof(SecondActionShortcutFrameColor));
            }
        }

        ICommand _ActionHeadlineCommand;
        public ICommand ActionHeadlineCommand
        {
            get => _ActionHeadlineCommand;
            set
            {
                _ActionHeadlineCommand = value;
                OnPropertyChanged(nameof(ActionHeadlineCommand));
            }
        }

        ICommand _FirstActionButtonPressed;
        public ICommand FirstActionButtonPressed
        {
            get => _FirstActionButtonPressed;
            set
            {
                _FirstActionButtonPressed = value;
                OnPropertyChanged(nameof(FirstActionButtonPressed));
            }
        }

        ICommand _SecondActionButtonPressed;
        public ICommand SecondActionButtonPressed
        {
            get => _SecondActionButtonPressed;
            set
            {
                _SecondActionButtonPressed = value;
                OnPropertyChanged(nameof(SecondActionButtonPressed));
            }
        }

        ICommand _FirstActionShortcutCommand;
        public ICommand FirstActionShortcutCommand
        {
            get => _FirstActionShortcutCommand;
            set
            {
                _FirstActionShortcutCommand = value;
                OnPropertyChanged(nameof(FirstActionShortcutCommand));
            }
        }

        ICommand _SecondActionShortcutCommand;
        public ICommand SecondActionShortcutCommand
        {
            get => _SecondActionShortcutCommand;
            set
            {
                _SecondActionShortcutCommand = value;
                OnPropertyChanged(nameof(SecondActionShortcutCommand));
            }
        }

        ICommand _SliderDragCompletedCMD;
        public ICommand SliderDragCompletedCMD
        {
            get => _SliderDragCompletedCMD;
            set
            {
                _SliderDragCompletedCMD = value;
                OnPropertyChanged(nameof(SliderDragCompletedCMD));
            }
        }

        bool _AreShortcutButtonsVisible = true;
        /// <summary>
        /// Shortcut buttons are shown unless a caller hides them.
        /// </summary>
        public bool AreShortcutButtonsVisible {
            get => _AreShortcutButtonsVisible;
            set{
                _AreShortcutButtonsVisible = value;
                OnPropertyChanged(nameof(AreShortcutButtonsVisible));
            }
        }

        private string _ImageSource;
        public string ImageSource
        {
            get => _ImageSource;
            set{
                _ImageSource = value;
                OnPropertyChanged(nameof(ImageSource));
            }
        }

        #endregion Properties

        #region ctor

        /// <summary>
        /// Commands are created here so bindings resolve immediately. The timers receive their span
        /// and elapsed handlers before any frame color can be set, because the color setters start
        /// or restart them.
        /// </summary>
        public Remote2ActionsClass()
        {
            FirstActionButtonPressed    = new Command(FirstButtonPressed);
            SecondActionButtonPressed   = new Command(SecondButtonPressed);

            FirstActionShortcutCommand  = new Command(FirstActionShortCutPressed);
            SecondActionShortcutCommand = new Command(SecondActionShortCutPressed);

            ActionHeadlineCommand       = new Command(HeadlinePressed);

            SliderDragCompletedCMD      = new Command(SliderDraged);




            _FirstActionColorTimer.timespan = ResetTimeSpan;
            _FirstActionColorTimer.TimerElapsedEvent += ResetFirstActionColorElapsed;
            _SecondActionColorTimer.timespan = ResetTimeSpan;
            _SecondActionColorTimer.TimerElapsedEvent += ResetSecondActionColorElapsed;

        }

        /// <summary>
        /// The command parameter is ignored; only the Actions value reaches listeners.
        /// </summary>
        void SliderDraged(object obj)
        {
            OnActionPressed?.Invoke(Actions.en_SliderDragComplete);
        }

        void HeadlinePressed(object obj)
        {
            HeadlinePressedEvent?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Assigning the default color skips the timer branch in the setter, so this only stores
        /// the color and notifies the view.
        /// </summary>
        void ResetFirstActionColorElapsed(object sender, EventArgs e) {
            FirstActionFrameColor = _DefaultUnpressedColor;
        }
        void ResetSecondActionColorElapsed(object sender, EventArgs e)
        {
            SecondActionFrameColor = _DefaultUnpressedColor;
        }

        

        /// <summary>
        /// Public so it can also be called from code; the parameter is ignored.
        /// </summary>
        public void SecondButtonPressed(object obj)
        {
            OnActionPressed?.Invoke(Actions.en_SecondAction);
            
        }

        public void FirstButtonPressed(object obj) 
        {
            OnActionPressed?.Invoke(Actions.en_FirstAction);
        }

        void SecondActionShortCutPressed(object obj) 
        {
            OnActionPressed?.Invoke(Actions.en_SecondShortcutAction);
        }

        void FirstActionShortCutPressed(object obj)
        {
            OnActionPressed?.Invoke(Actions.en_FirstShortcutAction);
        }
        
        #endregion

        #region Converter

        /// <summary>
        /// Converts the incomming Value which could be NAN or != NAN
        /// </summary>
        /// <param name="value"></param>
        /// <returns>string which Represents the value for humans</returns>
        string ConvertDoubleToString(double value)
        {
            // Returns the display text for dActionValue; on NaN it also clears sActionPrefix as a
            // side effect, which collapses the prefix column.
            string s = string.Empty;

            if (double.IsNaN(value)) {
                // Falls back to an empty string if the localized resource is null.
                s = AppLanguages.AppResources.Localization.SchaltzeitFunktion_Aus??"";
                sActionPrefix = string.Empty;
            }
            else
            {
                // "{0:0}" rounds to a whole number; "{0:0.0}" keeps one decimal. The decimal
                // separator follows the current thread's culture.
                s = ActionValuePrecision == 0 ? string.Format("{0:0}", value) : string.Format("{0:0.0}", value);
            }

            return s;
        }

        #endregion

        /// <summary>
        /// Shared widths for the prefix column, chosen by the sActionPrefix setter: zero width
        /// hides it, two star units share the remaining space.
        /// </summary>
        static GridLength Invisible = new GridLength(0,GridUnitType.Absolute);
        static GridLength Visible = new GridLength(2,GridUnitType.Star);
         

    }
}
