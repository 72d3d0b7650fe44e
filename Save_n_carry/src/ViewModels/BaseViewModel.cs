// Written for this repo (the class was missing): base of the list view models of a connected device
// (NameOverviewViewModel): the device, the bottom bar, the headline and the rows; a tapped row goes to
// DoActionForSelectedItem.
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Project;
using System.Collections.ObjectModel;
using static Save_n_carry.Models.RemoteSettings.RemoteSettingsClass;

namespace Save_n_carry.ViewModels
{
    public class BaseViewModel
    {
        public BLEDevice BLEDevice { get; set; }

        public ButtonBarClass ButtonBar { get; } = new ButtonBarClass() { IsSendButtonVisible = false, IsSettingsButtonVisible = false };

        public string MiPuckLabel { get; } = OEMModel.MiPuckLabel;

        public ObservableCollection<RemoteSettings> ItemList { get; } = new ObservableCollection<RemoteSettings>();

        private RemoteSettings _SelectedItem;
        public RemoteSettings SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                _SelectedItem = value;
                if (value != null)
                {
                    DoActionForSelectedItem(value);
                }
            }
        }

        public virtual void DoActionForSelectedItem(RemoteSettings value)
        {
        }

        protected void HomeTapped(object obj)
        {
            GoBackToHomePageClass.GoBackToHomePage();
        }
    }
}
