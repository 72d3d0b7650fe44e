/*
 * Builds its view model lazily from the Bluetooth LE device given to the constructor, binds the
 * page to it, and passes each tapped list item on as the selected item.
 */
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.ViewModels.MasterDetailPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class NameOverViewPage : ContentPage
    {
        NameOverviewViewModel _ViewModel;
        public NameOverviewViewModel ViewModel
        {
            get
            {
                _ViewModel = _ViewModel ?? new NameOverviewViewModel(BLEDevice);

                return _ViewModel;
            }
        }
        BLEDevice BLEDevice { get; set; }
        public NameOverViewPage(BLEDevice BLEDevice)
        {
            // Must be set before ViewModel is first read, because the getter builds the view model
            // from this device.
            this.BLEDevice = BLEDevice;

            InitializeComponent ();
            BindingContext = ViewModel;
        }

        private void NameListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast throws if the tapped item is not a RemoteSettings instance.
            ViewModel.SelectedItem = (Models.RemoteSettings.RemoteSettingsClass.RemoteSettings)e.Item;
        }
    }
}
