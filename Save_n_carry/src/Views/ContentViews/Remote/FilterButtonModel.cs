/*
 * Drives a row of five filter buttons and builds the device predicate for a chosen filter. A tap
 * runs FilterTapped, whose parameter is turned into a DeviceFilters value; tapping the filter that
 * is already active switches back to NoFilter. A ReactiveUI subscription on ActiveFilter repaints
 * the buttons by resetting all five backgrounds to DefaultColor and then highlighting the matching
 * one, and it records LastActiveFilter. CreateDeviceFilter maps a filter value to a predicate over
 * BTRemoteDeviceClass that compares bytes of BLEDeviceStruct: the device type, the hybrid type ID
 * and, for clocks, the clock type. The constructor reads the "SecondaryAccentColor" resource, so
 * it needs a running Application whose resources hold that key as a Color.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using System.Reactive.Linq;
using ReactiveUI;
using System.Windows.Input;
using System.Reactive.Disposables;
//custom classes
using Save_n_carry.Models.BluetoothLE.RemoteGroup;

namespace Save_n_carry.Views.ContentViews.Remote
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand instead of deriving from ReactiveObject;
    /// WhenAnyValue in the constructor still works because it listens to this event.
    /// </summary>
    public class FilterButtonModel : INotifyPropertyChanged
    {
        #region PropertyChangedEvent
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name of the property whose setter called this, so setters
        /// pass nothing; with no subscribers the event is skipped, and every setter raises it even
        /// when the new value equals the old one.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged == null)
            {
                return;
            }

            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        //PropertyChanged
        private Color fifthFilterBackgroundColor, fourthFilterBackgroundColor, thirdFilterBackgroundColor, secondFilterBackgroundColor, firstFilterBackgroundColor;
        /// <summary>
        /// The icon strings are only stored and announced here; nothing in this class assigns them,
        /// so they stay null until a binding or caller sets them.
        /// </summary>
        private string fifthFilterIcon, fourthFilterIcon, thirdFilterIcon, secondFilterIcon, firstFilterIcon;
        /// <summary>
        /// Starting height of the buttons in layout units, announced through HeightRequest when
        /// changed.
        /// </summary>
        private double heightRequest = 33;

        /// <summary>
        /// Holds the enum's default value until the first tap or outside assignment.
        /// </summary>
        private DeviceFilters _ActiveFilter;
        public string FirstFilterIcon
        {
            get { return firstFilterIcon; }
            set
            {
                firstFilterIcon = value;
                OnPropertyChanged();
            }
        }
        public string SecondFilterIcon
        {
            get { return secondFilterIcon; }
            set
            {
                secondFilterIcon = value;
                OnPropertyChanged();
            }
        }
        public string ThirdFilterIcon
        {
            get { return thirdFilterIcon; }
            set
            {
                thirdFilterIcon = value;
                OnPropertyChanged();
            }
        }
        public string FourthFilterIcon
        {
            get { return fourthFilterIcon; }
            set
            {
                fourthFilterIcon = value;
                OnPropertyChanged();
            }
        }
        public string FifthFilterIcon
        {
            get { return fifthFilterIcon; }
            set
            {
                fifthFilterIcon = value;
                OnPropertyChanged();
            }
        }
        public Color FirstFilterBackgroundColor
        {
            get { return firstFilterBackgroundColor; }
            set
            {
                firstFilterBackgroundColor = value;
                OnPropertyChanged();
            }
        }
        public Color SecondFilterBackgroundColor
        {
            get { return secondFilterBackgroundColor; }
            set
            {
                secondFilterBackgroundColor = value;
                OnPropertyChanged();
            }
        }
        public Color ThirdFilterBackgroundColor
        {
            get { return thirdFilterBackgroundColor; }
            set
            {
                thirdFilterBackgroundColor = value;
                OnPropertyChanged();
            }
        }
        public Color FourthFilterBackgroundColor
        {
            get { return fourthFilterBackgroundColor; }
            set
            {
                fourthFilterBackgroundColor = value;
                OnPropertyChanged();
            }
        }
        public Color FifthFilterBackgroundColor
        {
            get { return fifthFilterBackgroundColor; }
            set
            {
                fifthFilterBackgroundColor = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Plain auto-properties that raise no change event, so a new DefaultColor or
        /// HighlightColor appears on the buttons only at the next ActiveFilter change.
        /// </summary>
        public Color DefaultColor { get; set; }
        public Color HighlightColor { get; set; }
        public double HeightRequest
        {
            get { return heightRequest; }
            set
            {
                heightRequest = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Assigning here raises PropertyChanged, which the constructor's WhenAnyValue subscription
        /// turns into a repaint and an update of LastActiveFilter.
        /// </summary>
        public DeviceFilters ActiveFilter
        {
            get { return _ActiveFilter; }
            set
            {
                _ActiveFilter = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set only inside the ActiveFilter subscription, after the highlight is applied; its
        /// private setter raises no notification.
        /// </summary>
        public DeviceFilters LastActiveFilter { get; private set; }
        public ICommand FilterTapped { get; set; }




        public FilterButtonModel()
        {
            DefaultColor = Color.Transparent;
            HighlightColor = (Color)Xamarin.Forms.Application.Current.Resources["SecondaryAccentColor"];
            // WhenAnyValue also emits the current value as soon as it is subscribed, so the
            // backgrounds get their first colors while the constructor runs, not only after a tap.
            this.WhenAnyValue(x => x.ActiveFilter)
                .Subscribe(ActiveFilterchanged => 
                {
                    SetHighlightColor(ActiveFilterchanged);
                    LastActiveFilter = ActiveFilterchanged;
                });
            // Xamarin.Forms Command hands its CommandParameter to FilterButtonTapped, so each
            // button's parameter picks the filter it stands for.
            FilterTapped = new Command(FilterButtonTapped);
        }
        private void FilterButtonTapped(object obj)
        {
            // A button with no CommandParameter does nothing.
            if (obj == null) { return; }
            // Convert.ToInt32 accepts an int or a numeric string such as "3"; the cast does not
            // check the range, so an undefined number becomes the active filter and
            // SetHighlightColor leaves all buttons at DefaultColor, while a non-numeric string
            // makes Convert throw.
            DeviceFilters newActiveFilter = (DeviceFilters)Convert.ToInt32(obj);
            ActiveFilterHasChanged(newActiveFilter);
        }
        private void ActiveFilterHasChanged(DeviceFilters newFilter)
        {
            // Toggle rule: with FilterForHybrid_HR active, tapping HR again gives NoFilter, while
            // tapping TS replaces HR with TS.
            if (ActiveFilter == newFilter)
            {
                ActiveFilter = DeviceFilters.NoFilter;
                return;
            }

            ActiveFilter = newFilter;
        }
        private void SetHighlightColor(DeviceFilters newFilter)
        {
            // Resetting first keeps at most one button highlighted whatever was active before.
            ResetHighlightColor();

            // Only the five hybrid values have buttons; NoFilter and every other value match no
            // case and leave all five at DefaultColor.
            switch (newFilter)
            {
                case DeviceFilters.FilterForHybrid_TS:
                    FirstFilterBackgroundColor = HighlightColor;
                    break;
                case DeviceFilters.FilterForHybrid_HR:
                    SecondFilterBackgroundColor = HighlightColor;
                    break;
                case DeviceFilters.FilterForHybrid_RC:
                    ThirdFilterBackgroundColor = HighlightColor;
                    break;
                case DeviceFilters.FilterForHybrid_SC_Astro:
                    FourthFilterBackgroundColor = HighlightColor;
                    break;
                case DeviceFilters.FilterForHybrid_SC_Week:
                    FifthFilterBackgroundColor = HighlightColor;
                    break;
            }
        }
        private void ResetHighlightColor()
        {
            // The chained assignment runs each of the five setters, so a repaint raises five
            // PropertyChanged events before the one for the highlighted button.
            FirstFilterBackgroundColor = SecondFilterBackgroundColor = ThirdFilterBackgroundColor = FourthFilterBackgroundColor = FifthFilterBackgroundColor = DefaultColor;
        }
        /// <summary>
        /// Does not read ActiveFilter; the caller passes the value, usually ActiveFilter or
        /// LastActiveFilter. The five hybrid values get a specific check, and all other listed
        /// values fall through to default, whose predicate accepts every device.
        /// </summary>
        public Func<BTRemoteDeviceClass, bool> CreateDeviceFilter(DeviceFilters filterFor)
        {
            switch (filterFor)
            {
                case DeviceFilters.FilterForHybrid_SC_Week:
                    return new Func<BTRemoteDeviceClass, bool>((filter) => { return FilterForHybridSCWeek(filter); });
                case DeviceFilters.FilterForHybrid_SC_Astro:
                    return new Func<BTRemoteDeviceClass, bool>((filter) => { return FilterForHybridSCAstro(filter); });
                case DeviceFilters.FilterForHybrid_RC:
                    return new Func<BTRemoteDeviceClass, bool>((filter) => { return FilterForHybridRC(filter); });
                case DeviceFilters.FilterForHybrid_TS:
                    return new Func<BTRemoteDeviceClass, bool>((filter) => { return FilterForHybridTS(filter); });
                case DeviceFilters.FilterForHybrid_HR:
                    return new Func<BTRemoteDeviceClass, bool>((filter) => { return FilterForHybridHR(filter); });
                case DeviceFilters.NoFilter:
                case DeviceFilters.FilterForSC:
                case DeviceFilters.FilterForSC_Week:
                case DeviceFilters.FilterForSC_Astro:
                case DeviceFilters.FilterForSC_Year:
                case DeviceFilters.FilterForRC:
                case DeviceFilters.FilterForHybrid:
                case DeviceFilters.FilterForHybrid_SC:
                default: return new Func<BTRemoteDeviceClass, bool>((filter) => { return true; }); //no filter
            }
        }

        #region filter by BLEManufacturerData
        /// <summary>
        /// BLEDeviceStruct?. yields null when the struct is missing, and a null compared with a
        /// byte is false, so a device without parsed manufacturer data never passes; a passing
        /// device needs the hybrid device type and the heart-rate hybrid type ID.
        /// </summary>
        private bool FilterForHybridHR(BTRemoteDeviceClass filter)
        {
            bool isHybridHR = false;

            if(filter.BLEDeviceStruct?.DeviceType == (byte)SC_DeviceType.DEVICE_TYPE_HYBRID)
            {
                if (filter.BLEDeviceStruct?.Hybrid_DeviceType_ID == (byte)SC_Hybrid_TypeID.DEVICE_TYPE_ID_HYBRID_HEARTRATE)
                {
                    isHybridHR = true;
                }
            }
            return isHybridHR;
        }
        /// <summary>
        /// Same two-step check as the heart-rate filter, with the timestamp hybrid type ID as the
        /// second condition.
        /// </summary>
        private bool FilterForHybridTS(BTRemoteDeviceClass filter)
        {
            bool isHybridTS = false;

            if (filter.BLEDeviceStruct?.DeviceType == (byte)SC_DeviceType.DEVICE_TYPE_HYBRID)
            {
                if (filter.BLEDeviceStruct?.Hybrid_DeviceType_ID == (byte)SC_Hybrid_TypeID.DEVICE_TYPE_ID_HYBRID_TIMESTAMP)
                {
                    isHybridTS = true;
                }
            }
            return isHybridTS;
        }
        /// <summary>
        /// Same two-step check, with the remote-control hybrid type ID as the second condition.
        /// </summary>
        private bool FilterForHybridRC(BTRemoteDeviceClass filter)
        {
            bool isHybridRC = false;

            if (filter.BLEDeviceStruct?.DeviceType == (byte)SC_DeviceType.DEVICE_TYPE_HYBRID)
            {
                if (filter.BLEDeviceStruct?.Hybrid_DeviceType_ID == (byte)SC_Hybrid_TypeID.DEVICE_TYPE_ID_HYBRID_REMOTECONTROL)
                {
                    isHybridRC = true;
                }
            }
            return isHybridRC;
        }
        /// <summary>
        /// Clock filters add a third byte: hybrid device type, then clock type ID, then
        /// Hybrid_ClockType equal to ASTRO_CLOCK; a hybrid clock with any other clock type is
        /// rejected.
        /// </summary>
        private bool FilterForHybridSCAstro(BTRemoteDeviceClass filter)
        {
            bool isHybridClockType = false;

            if (filter.BLEDeviceStruct?.DeviceType == (byte)SC_DeviceType.DEVICE_TYPE_HYBRID)
            {
                if (filter.BLEDeviceStruct?.Hybrid_DeviceType_ID == (byte)SC_Hybrid_TypeID.DEVICE_TYPE_ID_HYBRID_CLOCK)
                {
                    if (filter.BLEDeviceStruct?.Hybrid_ClockType == (byte)Hybrid_SCClockType.ASTRO_CLOCK)
                        isHybridClockType = true;
                }
            }
            return isHybridClockType;
        }
        /// <summary>
        /// Same three-level check as the astro filter, except the clock type must be DAYS_OF_WEEK.
        /// </summary>
        private bool FilterForHybridSCWeek(BTRemoteDeviceClass filter)
        {
            bool isHybridClockType = false;

            if (filter.BLEDeviceStruct?.DeviceType == (byte)SC_DeviceType.DEVICE_TYPE_HYBRID)
            {
                if (filter.BLEDeviceStruct?.Hybrid_DeviceType_ID == (byte)SC_Hybrid_TypeID.DEVICE_TYPE_ID_HYBRID_CLOCK)
                {
                    if (filter.BLEDeviceStruct?.Hybrid_ClockType == (byte)Hybrid_SCClockType.DAYS_OF_WEEK)
                        isHybridClockType = true;
                }
            }
            return isHybridClockType;
        }

        #endregion filter by BLEManufacturerData
    }
}
