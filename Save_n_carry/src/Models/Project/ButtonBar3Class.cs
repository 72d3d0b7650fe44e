/*
 * Holds the bindable state of a bar with home, cancel and save buttons: captions, three commands,
 * a frame colour, a caption colour and two column sizes. Each setter stores its value and then
 * raises PropertyChanged with that property's name. Setting HeightRequest writes the height into a
 * static field shared by every instance, then rebuilds HomeGridSettingSize and GridSettingsSize as
 * absolute lengths of that height. Field initializers read the static field, so an instance
 * created later starts with the height last set on any earlier instance.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using AppLanguages;
using Plugin.OS_Version;

namespace Save_n_carry.Models.Project
{
    public class ButtonBar3Class : INotifyPropertyChanged
    {
        string _CancelButtonLabel = string.Empty;
        public string CancelButtonLabel
        {
            get { return _CancelButtonLabel; }
            set { _CancelButtonLabel = value; OnPropertyChanged("CancelButtonLabel"); }
        }

        string _SaveButtonLabel = string.Empty;
        public string SaveButtonLabel
        {
            get { return _SaveButtonLabel; }
            set { _SaveButtonLabel = value; OnPropertyChanged("SaveButtonLabel"); }
        }

        /// <summary>
        /// Starts at 33, and every HeightRequest set on any instance overwrites it.
        /// </summary>
        static double _StaticHeightRequest = 33;

        /// <summary>
        /// Stays zero until HeightRequest is first set, so the settings column starts collapsed.
        /// After that it takes the same height as the home column.
        /// </summary>
        Xamarin.Forms.GridLength _GridSettingsSize = new Xamarin.Forms.GridLength(0);

        public Xamarin.Forms.GridLength GridSettingsSize
        {
            get { return _GridSettingsSize; }
            set { _GridSettingsSize = value; OnPropertyChanged("GridSettingsSize"); }
        }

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
            set
            {
                _HeightRequest = value;
                // Instances built afterwards pick this up. For example, setting 40 here gives the
                // next new instance HeightRequest 40 and a 40-unit home column.
                _StaticHeightRequest = value;

                HomeGridSettingSize = new Xamarin.Forms.GridLength(_StaticHeightRequest, Xamarin.Forms.GridUnitType.Absolute);
                GridSettingsSize = new Xamarin.Forms.GridLength(_StaticHeightRequest, Xamarin.Forms.GridUnitType.Absolute);

                OnPropertyChanged("HeightRequest");
            }
        }

        public ICommand HomeTapped { get; set; }
        public ICommand CancelTapped { get; set; }
        public ICommand SaveTapped { get; set; }

        /// <summary>
        /// Evaluated once per instance at construction. After that only the FrameColor setter
        /// changes it.
        /// </summary>
        Xamarin.Forms.Color _FrameColor = OEMModel.GetColorFromString(OEMModel.BackgroundOEMColor);
        public Xamarin.Forms.Color FrameColor
        {
            get { return _FrameColor; }
            set { _FrameColor = value; OnPropertyChanged("FrameColor"); }
        }

        Xamarin.Forms.Color _ButtonLabelTextColor = Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color ButtonLabelTextColor
        {
            get { return _ButtonLabelTextColor; }
            set { _ButtonLabelTextColor = value; OnPropertyChanged("ButtonLabelTextColor"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscriber the method returns without raising anything.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
