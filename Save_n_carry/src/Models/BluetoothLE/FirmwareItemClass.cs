using System.ComponentModel;
using System.Runtime.CompilerServices;
using Plugin.BLE_ProductDefines;
using Xamarin.Forms;

namespace Save_n_carry.Models.BluetoothLE
{
    /// <summary>
    /// A bindable row with a text line and a cell color. Both setters notify, so bound cells update
    /// in place.
    /// </summary>
    public class FirmwareItemClass : INotifyPropertyChanged
    {
        /// <summary>
        /// This field is public, so writing it directly bypasses the PropertyChanged notification.
        /// Bound views only see changes made through Item.
        /// </summary>
        public string _Item;
        /// <summary>
        /// Generated debug line
        /// </summary>
        public string Item
        {
            get
            {
                return _Item;
            }
            set
            {
                _Item = value;
                OnPropertyChanged("Item");
            }
        }

        /// <summary>
        /// Transparent means no highlight until a color is set.
        /// </summary>
        Color _ItemHighlightColor = Color.Transparent;
        /// <summary>
        /// Possibility to change the color of cell
        /// </summary>
        public Color ItemHighlightColor
        {
            get
            {
                return _ItemHighlightColor;
            }
            set
            {
                _ItemHighlightColor = value;
                OnPropertyChanged("ItemHighlightColor");
            }
        }


        /// <summary>
        /// To Generate Property changed action.
        /// This field create bindable objects within this class, but need a specific setting for bindable.
        /// It's currently in case of controlling
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // With no subscribers, nothing is raised.
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
