// Written for this repo (the class was missing): the mode of a climate project (temperature or humidity
// program) and the texts of its four daily switching times.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Save_n_carry.Models.ClimateHelper
{
    public class ClimateModesClass : INotifyPropertyChanged
    {
        /// <summary>
        /// The value is the channel of the mode's switching times (temperature 0, humidity 1).
        /// </summary>
        public enum ClimateModes
        {
            en_Temperatur,
            en_Humidity,
            /// <summary>
            /// Alias with the same value 0 as en_Temperatur, so it reaches the en_Temperatur case;
            /// a separate case label for it would not compile.
            /// </summary>
            en_Temperature = en_Temperatur
        }

        /// <summary>
        /// The four texts are set before any handler can subscribe, so the notifications raised
        /// here reach no one.
        /// </summary>
        public ClimateModesClass(ClimateModes Mode)
        {
            SetClimateModeTexts(Mode);
        }

        /// <summary>
        /// Temperature: comfort from the on times, eco from the off times. Humidity: active and off.
        /// </summary>
        public void SetClimateModeTexts(ClimateModes Mode)
        {
            // A Mode cast from another number matches no case and leaves the texts as they were,
            // which right after construction means null.
            switch (Mode)
            {
                case ClimateModes.en_Temperatur:
                    // Morning and evening get the same text, and each setter raises its own
                    // notification, so a mode switch raises four PropertyChanged events.
                    ClimateModeOnMorningText = AppLanguages.AppResources.Localization.ClimateMode_Komfort;
                    ClimateModeOffMorningText = AppLanguages.AppResources.Localization.ClimateMode_ECO;
                    ClimateModeOnEveningText = AppLanguages.AppResources.Localization.ClimateMode_Komfort;
                    ClimateModeOffEveningText = AppLanguages.AppResources.Localization.ClimateMode_ECO;
                    break;
                case ClimateModes.en_Humidity:
                    ClimateModeOnMorningText = AppLanguages.AppResources.Localization.ClimateMode_Active;
                    ClimateModeOffMorningText = AppLanguages.AppResources.Localization.ClimateMode_OFF;
                    ClimateModeOnEveningText = AppLanguages.AppResources.Localization.ClimateMode_Active;
                    ClimateModeOffEveningText = AppLanguages.AppResources.Localization.ClimateMode_OFF;
                    break;
            }
        }

        string _ClimateModeOnMorningText;
        public string ClimateModeOnMorningText
        {
            get { return _ClimateModeOnMorningText; }
            // The setter raises PropertyChanged even when the new text equals the old one; the
            // other three text properties work the same way.
            set { _ClimateModeOnMorningText = value; OnPropertyChanged(); }
        }

        string _ClimateModeOffMorningText;
        public string ClimateModeOffMorningText
        {
            get { return _ClimateModeOffMorningText; }
            set { _ClimateModeOffMorningText = value; OnPropertyChanged(); }
        }

        string _ClimateModeOnEveningText;
        public string ClimateModeOnEveningText
        {
            get { return _ClimateModeOnEveningText; }
            set { _ClimateModeOnEveningText = value; OnPropertyChanged(); }
        }

        string _ClimateModeOffEveningText;
        public string ClimateModeOffEveningText
        {
            get { return _ClimateModeOffEveningText; }
            set { _ClimateModeOffEveningText = value; OnPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Called with no argument from a setter, CallerMemberName fills in that property's
            // name, so bindings refresh only that one text.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
