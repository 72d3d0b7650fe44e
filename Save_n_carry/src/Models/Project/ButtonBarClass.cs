/*
 * Holds the bindable state of a bottom button bar with home, settings, middle, sensor and
 * switching-times actions. Each visibility flag becomes a GridLength for its grid row or column:
 * settings gets the static height or zero, while send and sensor get one star or zero.
 * AreButtonsEnabled fans out to three per-button enabled flags, and each of those picks its frame
 * colour from the shared active or inactive colour. HeightRequest rebuilds the home and settings
 * sizes from the new value. Each setter updates its dependent properties before raising its own
 * PropertyChanged, so those notifications arrive first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Save_n_carry.Models.Project
{
    public class ButtonBarClass : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts false, which matches the zero-width GridSettingsSize default.
        /// </summary>
        bool _IsSettingsButtonVisible;
        public bool IsSettingsButtonVisible
        {
            get { return _IsSettingsButtonVisible; }
            set { 
                _IsSettingsButtonVisible = value;

                if(value)
                {
                    // Uses the static height, which this class never changes from 33, instead of
                    // the instance HeightRequest. After HeightRequest = 40 the column is 40, but
                    // hiding and showing the button again leaves it at 33.
                    GridSettingsSize = new Xamarin.Forms.GridLength((double)_StaticHeightRequest, Xamarin.Forms.GridUnitType.Absolute);
                }
                else
                {
                    GridSettingsSize = new Xamarin.Forms.GridLength(0);
                }

                OnPropertyChanged("IsSettingsButtonVisible");
            }
        }

        bool _IsSendButtonVisible;
        public bool IsSendButtonVisible
        {
            get { return _IsSendButtonVisible; }
            set { _IsSendButtonVisible = value;
                // Keeps SendGridHeight in step with the flag: one star while visible, zero when
                // hidden.
                SetSendGridHeightTo(value);
                OnPropertyChanged("IsSendButtonVisible");
            }
        }

        bool _IsMiddleButtonLabelVisible;
        public bool IsMiddleButtonLabelVisible
        {
            get { return _IsMiddleButtonLabelVisible; }
            set { _IsMiddleButtonLabelVisible = value;
                // This flag decides the height of the sensor row.
                SetSensorGridHeightTo(value);
                OnPropertyChanged("IsMiddleButtonLabelVisible");
            }
        }

        string _MiddleButtonLabel = string.Empty;
        public string MiddleButtonLabel
        {
            get { return _MiddleButtonLabel; }
            set { _MiddleButtonLabel = value; OnPropertyChanged("MiddleButtonLabel"); }
        }

        /// <summary>
        /// Default icon file name for the middle button until MiddleBarIcon is set.
        /// </summary>
        string _MiddelBarIcon = "ic_phonelink_ring.png";
        public string MiddleBarIcon
        {
            get { return _MiddelBarIcon; }
            set { _MiddelBarIcon = value; OnPropertyChanged("MiddleBarIcon"); }
        }



        Xamarin.Forms.GridLength _GridSettingsSize = new Xamarin.Forms.GridLength(0);

        /// <summary>
        /// Static, with a private setter that nothing in this class calls. So every instance reads
        /// 33 here for its initial home column and HeightRequest.
        /// </summary>
        public static double _StaticHeightRequest { get; private set; } = 33;
        public Xamarin.Forms.GridLength GridSettingsSize
        {
            get { return _GridSettingsSize; }
            set { _GridSettingsSize = value; OnPropertyChanged("GridSettingsSize"); }
        }

        /// <summary>
        /// One star by default, and nothing in this class changes it.
        /// </summary>
        Xamarin.Forms.GridLength _CenterButtonSize = new Xamarin.Forms.GridLength(1, Xamarin.Forms.GridUnitType.Star);
        public Xamarin.Forms.GridLength CenterButtonSize
        {
            get { return _CenterButtonSize; }
            set { _CenterButtonSize = value; OnPropertyChanged("CenterButtonSize"); }
        }

        /// <summary>
        /// Starts at one star even though IsSendButtonVisible starts false, so the send row takes
        /// space until the flag is set.
        /// </summary>
        Xamarin.Forms.GridLength _SendGridHeight = new Xamarin.Forms.GridLength(1, Xamarin.Forms.GridUnitType.Star);
        public Xamarin.Forms.GridLength SendGridHeight
        {
            get { return _SendGridHeight; }
            set { _SendGridHeight = value; OnPropertyChanged("SendGridHeight"); }
        }

        /// <summary>
        /// Starts at zero, which matches the false default of IsMiddleButtonLabelVisible.
        /// </summary>
        Xamarin.Forms.GridLength _SensorGridHeight = new Xamarin.Forms.GridLength(0, Xamarin.Forms.GridUnitType.Absolute);
        public Xamarin.Forms.GridLength SensorGridHeight
        {
            get { return _SensorGridHeight; }
            set { _SensorGridHeight = value; OnPropertyChanged("SensorGridHeight"); }
        }

        /// <summary>
        /// The static property is initialised before any instance exists, so this reads 33.
        /// </summary>
        Xamarin.Forms.GridLength _HomeGridSettingSize = new Xamarin.Forms.GridLength(_StaticHeightRequest, Xamarin.Forms.GridUnitType.Absolute);
        public Xamarin.Forms.GridLength HomeGridSettingSize
        {
            get { return _HomeGridSettingSize; }
            set { _HomeGridSettingSize = value; OnPropertyChanged("HomeGridSettingSize"); }
        }

        double _HeightRequest = _StaticHeightRequest;
        public double HeightRequest
        {
            get { return _HeightRequest; }
            set { _HeightRequest = value;

                // The home column follows the instance value directly, e.g. HeightRequest = 40
                // gives a 40-unit absolute column. The static height is not updated here.
                HomeGridSettingSize = new Xamarin.Forms.GridLength(_HeightRequest, Xamarin.Forms.GridUnitType.Absolute);
                // Resizes the settings column only while IsSettingsButtonVisible is set.
                GridSettingsSize = _IsSettingsButtonVisible ? new Xamarin.Forms.GridLength(_HeightRequest, Xamarin.Forms.GridUnitType.Absolute) : new Xamarin.Forms.GridLength(0);

                OnPropertyChanged("HeightRequest");
            }
        }

        public ICommand HomeTapped { get; set; }
        public ICommand SettingsTapped { get; set; }
        public ICommand MiddleBarTapped { get; set; }
        public ICommand SensorTapped { get; set; }
        public ICommand SwitchingTimesTapped { get; set; }


        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged, and nothing in this class
        /// reads it.
        /// </summary>
        public bool AreButtonsClickable { get; set; } = true;

        /// <summary>
        /// Evaluated once at type initialisation and shared by every instance. Nothing here
        /// reassigns it, so it keeps the colour read at that moment.
        /// </summary>
        static Xamarin.Forms.Color _ActiveColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
        static Xamarin.Forms.Color _InActiveColor = OEMModel.DisableColor;

        bool _AreButtonsEnabled = true;
        public bool AreButtonsEnabled
        {
            get { return _AreButtonsEnabled; }
            set
            {
                _AreButtonsEnabled = value;

                if (value)
                {
                    // The chained assignment runs right to left: IsSettingsButtonEnabled, then
                    // IsTimeProgrammButtonEnabled, then IsSensorButtonEnabled, each through its
                    // setter. So all three frame colours update and notify before
                    // AreButtonsEnabled does.
                    IsSensorButtonEnabled = IsTimeProgrammButtonEnabled = IsSettingsButtonEnabled = true;
                }
                else
                {
                    IsSensorButtonEnabled = IsTimeProgrammButtonEnabled = IsSettingsButtonEnabled = false;
                }

                OnPropertyChanged("AreButtonsEnabled");
            }
        }


        /// <summary>
        /// Starts true, with SensorFrameColor already at the active colour, so the two agree before
        /// any set.
        /// </summary>
        bool _IsSensorButtonEnabled = true;
        public bool IsSensorButtonEnabled
        {
            get { return _IsSensorButtonEnabled; }
            set
            {
                _IsSensorButtonEnabled = value;
                // The disabled colour comes from the per-instance SensorInactiveColor. Changing
                // that property later doesn't recolour an already disabled frame until this flag
                // is set again.
                SensorFrameColor = (value) ? _ActiveColor : SensorInactiveColor;
                OnPropertyChanged("IsSensorButtonEnabled");
            }
        }

        bool _IsTimeProgrammButtonEnabled = true;
        public bool IsTimeProgrammButtonEnabled
        {
            get { return _IsTimeProgrammButtonEnabled; }
            set { _IsTimeProgrammButtonEnabled = value;
                TimeProgrammFrameColor = (value) ? _ActiveColor : _InActiveColor;
                OnPropertyChanged("IsTimeProgrammButtonEnabled");
            }
        }

        /// <summary>
        /// Starts false while SettingsButtonFrameColor starts at the active colour. The frame
        /// follows the flag only once this setter or AreButtonsEnabled runs.
        /// </summary>
        bool _IsSettingsButtonEnabled;
        public bool IsSettingsButtonEnabled
        {
            get { return _IsSettingsButtonEnabled; }
            set { _IsSettingsButtonEnabled = value;
                SettingsButtonFrameColor = (value) ? _ActiveColor : _InActiveColor;
                OnPropertyChanged("IsSettingsButtonEnabled");
            }
        }

        /// <summary>
        /// Each instance gets its own copy of the shared inactive colour, so one bar can change its
        /// sensor's disabled colour without affecting other bars.
        /// </summary>
        Xamarin.Forms.Color _SensorInActiveColor = _InActiveColor;
        public Xamarin.Forms.Color SensorInactiveColor
        {
            get { return _SensorInActiveColor; }
            set { _SensorInActiveColor = value; OnPropertyChanged("SensorInactiveColor"); }
        }

        Xamarin.Forms.Color _FrameColor = _ActiveColor;
        public Xamarin.Forms.Color FrameColor
        {
            get { return _FrameColor; }
            set { _FrameColor = value; OnPropertyChanged("FrameColor"); }
        }

        Xamarin.Forms.Color _SensorFrameColor = _ActiveColor;
        public Xamarin.Forms.Color SensorFrameColor
        {
            get { return _SensorFrameColor; }
            set { _SensorFrameColor = value; OnPropertyChanged("SensorFrameColor"); }
        }

        Xamarin.Forms.Color _TimeProgrammFrameColor = _ActiveColor;
        public Xamarin.Forms.Color TimeProgrammFrameColor
        {
            get { return _TimeProgrammFrameColor; }
            set { _TimeProgrammFrameColor = value; OnPropertyChanged("TimeProgrammFrameColor"); }
        }

        Xamarin.Forms.Color _SettingsButtonFrameColor = _ActiveColor;
        public Xamarin.Forms.Color SettingsButtonFrameColor
        {
            get { return _SettingsButtonFrameColor; }
            set { _SettingsButtonFrameColor = value; OnPropertyChanged("SettingsButtonFrameColor"); }
        }

        Xamarin.Forms.Color _MiddleButtonLabelTextColor = Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color MiddleButtonLabelTextColor
        {
            get { return _MiddleButtonLabelTextColor; }
            set { _MiddleButtonLabelTextColor = value; OnPropertyChanged("MiddleButtonLabelTextColor"); }
        }

        Xamarin.Forms.Color _TimeProgrammImageTintColor = Xamarin.Forms.Color.Transparent;
        public Xamarin.Forms.Color TimeProgrammImageTintColor
        {
            get { return _TimeProgrammImageTintColor; }
            set { _TimeProgrammImageTintColor = value; OnPropertyChanged("TimeProgrammImageTintColor"); }
        }

        /// <summary>
        /// One star lets the row share the leftover space with other star rows, while zero absolute
        /// collapses it.
        /// </summary>
        void SetSendGridHeightTo(bool OnOff)
        {
            if (OnOff)
            {
                SendGridHeight = new Xamarin.Forms.GridLength(1, Xamarin.Forms.GridUnitType.Star);
            }
            else
            {
                SendGridHeight = new Xamarin.Forms.GridLength(0, Xamarin.Forms.GridUnitType.Absolute);
            }
        }

        void SetSensorGridHeightTo(bool OnOff)
        {
            if (OnOff)
            {
                SensorGridHeight = new Xamarin.Forms.GridLength(1, Xamarin.Forms.GridUnitType.Star);
            }
            else
            {
                SensorGridHeight = new Xamarin.Forms.GridLength(0, Xamarin.Forms.GridUnitType.Absolute);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscriber nothing is raised. Each setter passes its name explicitly, so the
        /// CallerMemberName default is not used there.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
