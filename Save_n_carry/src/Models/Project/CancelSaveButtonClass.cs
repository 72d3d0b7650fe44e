/*
 * Holds the bindable state of a cancel and save button pair: one command, two captions that
 * default to localized text, and two visibility flags, with each setter raising PropertyChanged.
 */
using AppLanguages;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Save_n_carry.Models.Project
{
    public class CancelSaveButtonClass : INotifyPropertyChanged
    {
        /// <summary>
        /// One command is exposed for both buttons.
        /// </summary>
        public ICommand ButtonPressed { get; set; }

        /// <summary>
        /// The localized text is copied when the instance is built. If the language changes later,
        /// this caption stays as it was unless it is set again.
        /// </summary>
        string _CancelButtonText = AppResources.Localization.PopUp_Cancel;
        public string CancelButtonText
        {
            get { return _CancelButtonText; }
            set { _CancelButtonText = value; OnPropertyChanged("CancelButtonText"); }
        }

        string _SaveButtonText = AppResources.Localization.Save;
        public string SaveButtonText
        {
            get { return _SaveButtonText; }
            set { _SaveButtonText = value; OnPropertyChanged("SaveButtonText"); }
        }

        /// <summary>
        /// Cancel and save start hidden together, while the save flag alone starts visible. The two
        /// flags are independent, and nothing here ties them together.
        /// </summary>
        bool _IsCancelAndSaveVisible = false;
        public bool IsCancelAndSaveVisible
        {
            get { return _IsCancelAndSaveVisible; }
            set { _IsCancelAndSaveVisible = value; OnPropertyChanged("IsCancelAndSaveVisible"); }
        }

        bool _IsSaveVisible = true;
        public bool IsSaveVisible
        {
            get { return _IsSaveVisible; }
            set { _IsSaveVisible = value; OnPropertyChanged("IsSaveVisible"); }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
