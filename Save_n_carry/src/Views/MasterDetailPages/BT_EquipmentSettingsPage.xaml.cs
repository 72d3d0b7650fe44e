using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.ViewModels.MasterDetailPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        /// <summary>
        /// Created once in each constructor and used as the BindingContext, so the bindings and
        /// these handlers share one instance.
        /// </summary>
        private BTEquipmentSettingsViewModel ViewModel { get; set; }

        public BT_EquipmentSettingsPage(BLEDevice _ConnectedDevice, int EquipmentID = 0)
        {
            InitializeComponent();
            ViewModel = new BTEquipmentSettingsViewModel(_ConnectedDevice, EquipmentID);
            BindingContext = ViewModel;
        }

        public BT_EquipmentSettingsPage(BLEDevice _ConnectedDevice, EquipmentDeviceStruct equipmentDeviceStruct)
        {
            InitializeComponent();
            ViewModel = new BTEquipmentSettingsViewModel(_ConnectedDevice, equipmentDeviceStruct);
            BindingContext = ViewModel;
        }

        void RemoteSettingsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The cast assumes the list is bound to RemoteSettingsClass.RemoteSettings items; any
            // other item type throws here. Clearing the selection afterwards removes the highlight
            // so the same entry can be tapped again.
            ViewModel.SelectedItem = (RemoteSettingsClass.RemoteSettings)e.Item;
            ((ListView)sender).SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The view model is told after the base class has run its own appearing logic.
            ViewModel.OnPageAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.OnPageDisappearing();
        }

        /// <summary>
        /// The view model decides whether the back press is handled; true keeps the page open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // return true to prevent the page from being dismissed - means you have handled the event.
            // return false (or remove this method entirely) to allow the page to be dismissed - means you have not handled it.
            return ViewModel.OnHardwareBackButtonPressed();
        }
    }
}
