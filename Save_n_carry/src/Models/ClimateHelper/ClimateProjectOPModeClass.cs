// Written for this repo (the class was missing): the operating mode row of a project page
// (ProjectOPModeView): switching times in use, and the random function on top of them.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Save_n_carry.Models.ClimateHelper
{
    public class ClimateProjectOPModeClass : INotifyPropertyChanged
    {
        bool _IsOPModeAvailable;
        public bool IsOPModeAvailable
        {
            get { return _IsOPModeAvailable; }
            set { _IsOPModeAvailable = value; OnPropertyChanged(); }
        }

        public string SWTActiveLabel { get; } = AppLanguages.AppResources.Localization.SWTUsage;

        bool _IsSWTActiveVisible;
        public bool IsSWTActiveVisible
        {
            get { return _IsSWTActiveVisible; }
            set { _IsSWTActiveVisible = value; OnPropertyChanged(); }
        }

        bool _IsSWTActive = true;
        /// <summary>
        /// The device switches by its switching times. Random only works on top of them, so it is enabled
        /// only while they are in use.
        /// </summary>
        public bool IsSWTActive
        {
            get { return _IsSWTActive; }
            set
            {
                _IsSWTActive = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsRandomEnabled));
                OnPropertyChanged(nameof(RandomLabelTextColor));
            }
        }

        public string RandomFunction { get; } = AppLanguages.AppResources.Localization.Label_Zufallsfunktion;

        bool _IsRandomAvailable;
        public bool IsRandomAvailable
        {
            get { return _IsRandomAvailable; }
            set { _IsRandomAvailable = value; OnPropertyChanged(); }
        }

        bool _IsRandomActive;
        public bool IsRandomActive
        {
            get { return _IsRandomActive; }
            set { _IsRandomActive = value; OnPropertyChanged(); }
        }

        public bool IsRandomEnabled
        {
            get { return IsSWTActive; }
        }

        public Color RandomLabelTextColor
        {
            get { return IsRandomEnabled ? Color.Black : Color.Gray; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
