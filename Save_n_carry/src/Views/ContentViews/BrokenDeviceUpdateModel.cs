/*
 * Holds the bindable state of an update notice: label text, button text and visibility, with each
 * setter raising PropertyChanged so bound views refresh. The button's bound command forwards
 * presses to a parameterless event that an owner subscribes to.
 */
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    public class BrokenDeviceUpdateModel : INotifyPropertyChanged
    {
        public string BrokenLabelText { get {return _BrokenLabelText;} 
                                        set {_BrokenLabelText = value; OnPropertyChanged(nameof(BrokenLabelText));} 
        }
        public string BrokenButtonText { get {return _BrokenButtonText;} 
                                        set {_BrokenButtonText = value; OnPropertyChanged(nameof(BrokenButtonText));} 
        }
        /// <summary>
        /// Defaults used until a caller assigns new text.
        /// </summary>
        private string _BrokenLabelText = "Device needs an update";
        private string _BrokenButtonText = "Update";

        private bool _IsViewVisible;
        public bool IsViewVisible { get => _IsViewVisible; set { _IsViewVisible = value; OnPropertyChanged(nameof(IsViewVisible)); } }
        public ICommand DFUUpdateCMD { get; set; }

        public event DFUButtonDelegate DFUButtonPressedEvent;
        public delegate void DFUButtonDelegate();

        public BrokenDeviceUpdateModel()
        {
            // Created with no can-execute check, so the bound button stays enabled.
            DFUUpdateCMD = new Command(DFUUpdatePressed);
        }

        private void DFUUpdatePressed(object obj)
        {
            // With no subscriber, a press does nothing, and the command parameter is dropped.
            DFUButtonPressedEvent?.Invoke();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
