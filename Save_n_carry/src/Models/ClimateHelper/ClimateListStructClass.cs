/*
 * Holds one bindable weekday row of a climate schedule: a weekday and four switch times (on and
 * off for morning and evening), each kept both as minutes since midnight and as display text.
 * Setting an int time or the weekday enum also sets the matching string property, and both raise
 * PropertyChanged. The string properties can also be set on their own. A Xamarin.Forms command
 * relays its parameter, cast to ClimateCommands, to OnItemClicked subscribers. Read-only defaults
 * give the preset times per schedule kind, with int.MaxValue meaning no time, which shows as
 * "--:--".
 */
using Save_n_carry.Models.CommandParameter;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Save_n_carry.Models.ClimateHelper
{
    public class ClimateListStructClass : INotifyPropertyChanged
    {
        /// <summary>
        /// Order runs Monday to Sunday; WeekdayEnumToStringConverter maps each member to its
        /// two-letter label.
        /// </summary>
        public enum ClimateWeekdays { en_Mo, en_Di, en_Mi, en_Do, en_Fr, en_Sa, en_So };

        /// <summary>
        /// Bound command; its parameter must be a ClimateCommands value (see ItemWasClickd).
        /// </summary>
        public ICommand ItemClickCMD { get; set; }

        public delegate void ItemClickedEvent(object sender, ClimateCommands selectedItem);
        public event ItemClickedEvent OnItemClicked;

        /// <summary>
        /// Default times in minutes since midnight; through IntTimeToStringConverter 360 shows as
        /// 06:00, 540 as 09:00, 960 as 16:00 and 1320 as 22:00.
        /// </summary>
        public int TemperaturWeekdayDefault_OnMorning { get; private set; } = 360;
        public int TemperaturWeekdayDefault_OFFMorning { get; private set; } = 540;
        public int TemperaturWeekdayDefault_OnEvening { get; private set; } = 960;
        public int TemperaturWeekdayDefault_OffEvening { get; private set; } = 1320;

        /// <summary>
        /// Weekend temperature starts at 480 (08:00); the two middle times are int.MaxValue,
        /// meaning no break between morning and evening.
        /// </summary>
        public int TemperaturWeekendDefault_OnMorning { get; private set; } = 480;
        /// <summary>
        /// int.MaxValue marks an unused slot and is shown as "--:--".
        /// </summary>
        public int TemperaturWeekendDefault_OffMorning { get; private set; } = int.MaxValue;
        public int TemperaturWeekendDefault_OnEvening { get; private set; } = int.MaxValue;
        public int TemperaturWeekendDefault_OffEvening { get; private set; } = 1320;

        /// <summary>
        /// Both humidity schedules use 420 (07:00) to 1320 (22:00) with no middle times.
        /// </summary>
        public int HumidityWeekdayDefault_OnMorning { get; private set; } = 420;
        public int HumidityWeekdayDefault_OffMorning { get; private set; } = int.MaxValue;
        public int HumidityWeekdayDefault_OnEvening { get; private set; } = int.MaxValue;
        public int HumidityWeekdayDefault_OffEvening { get; private set; } = 1320;

        public int HumidityWeekendDefault_OnMorning { get; private set; } = 420;
        public int HumidityWeekendDefault_OffMorning { get; private set; } = int.MaxValue;
        public int HumidityWeekendDefault_OnEvening { get; private set; } = int.MaxValue;
        public int HumidityWeekendDefault_OffEvening { get; private set; } = 1320;


        /// <summary>
        /// Display texts start as "Mo" and "--:--" while the int fields start at 0, so the two
        /// agree only after a setter runs.
        /// </summary>
        private string _sWeekday = "Mo";
        private string _sOnTimeMorning = "--:--";
        private string _sOffTimeMorning = "--:--";
        private string _sOnTimeEvening = "--:--";
        private string _sOffTimeEvening = "--:--";


        private int _iOnTimeMorning;
        private int _iOffTimeMorning;
        private int _iOnTimeEvening;
        private int _iOffTimeEvening;
        private ClimateWeekdays _enWeekday;

        public ClimateListStructClass()
        {
            // The command is created once per instance and calls ItemWasClickd with the command
            // parameter.
            ItemClickCMD = new Xamarin.Forms.Command(ItemWasClickd);
        }

        private void ItemWasClickd(object obj)
        {
            // A null parameter is ignored and no event is raised.
            if (obj == null)
            {
                return;
            }

            // A direct cast, so a parameter of another type throws InvalidCastException instead of
            // being skipped.
            ClimateCommands Command = (ClimateCommands)obj;
            OnItemClicked?.Invoke(this, Command);
        }

        /// <summary>
        /// Setting this property also sets sOnTimeMorning, so PropertyChanged fires twice: first
        /// for the string, then for this int. The other three times work the same way.
        /// </summary>
        public int iOnTimeMorning
        {
            get
            {
                return _iOnTimeMorning;
            }
            set
            {
                _iOnTimeMorning = value;
                sOnTimeMorning = IntTimeToStringConverter(value);
                OnPropertyChanged();
            }
        }

        public int iOffTimeMorning
        {
            get
            {
                return _iOffTimeMorning;
            }
            set
            {
                _iOffTimeMorning = value;
                sOffTimeMorning = IntTimeToStringConverter(value);
                OnPropertyChanged();
            }
        }

        public int iOnTimeEvening
        {
            get
            {
                return _iOnTimeEvening;
            }
            set
            {
                _iOnTimeEvening = value;
                sOnTimeEvening = IntTimeToStringConverter(value);
                OnPropertyChanged();
            }
        }

        public int iOffTimeEvening
        {
            get
            {
                return _iOffTimeEvening;
            }
            set
            {
                _iOffTimeEvening = value;
                sOffTimeEvening = IntTimeToStringConverter(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Setting the enum also updates sWeekday, for example en_Fr gives "Fr".
        /// </summary>
        public ClimateWeekdays enWeekday
        {
            get
            {
                return _enWeekday;
            }
            set
            {
                _enWeekday = value;
                sWeekday = WeekdayEnumToStringConverter(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Writing a string property directly does not update the int or enum value behind it.
        /// </summary>
        public string sWeekday
        {
            get
            {
                return _sWeekday;
            }
            set
            {
                _sWeekday = value;
                OnPropertyChanged();
            }
        }

        public string sOnTimeMorning
        {
            get
            {
                return _sOnTimeMorning;
            }
            set
            {
                _sOnTimeMorning = value;
                OnPropertyChanged();
            }
        }

        public string sOffTimeMorning
        {
            get
            {
                return _sOffTimeMorning;
            }
            set
            {
                _sOffTimeMorning = value;
                OnPropertyChanged();
            }
        }

        public string sOnTimeEvening
        {
            get
            {
                return _sOnTimeEvening;
            }
            set
            {
                _sOnTimeEvening = value;
                OnPropertyChanged();
            }
        }

        public string sOffTimeEvening
        {
            get
            {
                return _sOffTimeEvening;
            }
            set
            {
                _sOffTimeEvening = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turns minutes into "HH:mm" by adding them to DateTime's zero value: 540 gives "09:00".
        /// int.MaxValue gives "--:--". Values above 1440 lose one day, so 1500 gives "01:00".
        /// Exactly 1440 becomes the next day at midnight, "00:00". A negative value makes
        /// AddMinutes throw, and the catch returns "--:--".
        /// </summary>
        private string IntTimeToStringConverter(int iTime)
        {
            string sReturnValue = "--:--";

            if (iTime == int.MaxValue) return sReturnValue;

            if (iTime > 1440)
            {
                iTime = iTime - 1440;
            }

            try
            {
                DateTime tempTime;
                tempTime = new DateTime();
                tempTime = tempTime.AddMinutes(iTime);
                sReturnValue = tempTime.ToString("HH:mm");
            }
            catch (Exception)
            {
                return sReturnValue;
            }

            return sReturnValue;
        }

        private string WeekdayEnumToStringConverter(ClimateWeekdays en_Weekday)
        {
            // "Mo" is also the result for any value outside the seven defined members.
            string sReturnValue = "Mo";

            switch (en_Weekday)
            {
                case ClimateWeekdays.en_Mo:
                    sReturnValue = "Mo";
                    break;
                case ClimateWeekdays.en_Di:
                    sReturnValue = "Di";
                    break;
                case ClimateWeekdays.en_Mi:
                    sReturnValue = "Mi";
                    break;
                case ClimateWeekdays.en_Do:
                    sReturnValue = "Do";
                    break;
                case ClimateWeekdays.en_Fr:
                    sReturnValue = "Fr";
                    break;
                case ClimateWeekdays.en_Sa:
                    sReturnValue = "Sa";
                    break;
                case ClimateWeekdays.en_So:
                    sReturnValue = "So";
                    break;
            }

            return sReturnValue;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter reports itself
        /// without passing a string.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null) return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
