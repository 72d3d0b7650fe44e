/*
 * Hosts a view model built for the chosen Bluetooth LE device and passes the page's appearing and
 * disappearing events on to it.
 */
using Rg.Plugins.Popup.Pages;
using Save_n_carry.ViewModels.MasterDetailPages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.BluetoothLE;

namespace Save_n_carry.Views.MasterDetailPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BT_RemoteDevicePage : ContentPage
	{
		BTRemoteDeviceViewModel ViewModel;

		public BT_RemoteDevicePage(BLEDeviceStruct DeviceToConnectTo, bool isConfigNeeded = false)
		{
			// The XAML elements must exist before the binding context is set, so their bindings
			// resolve against the view model.
			InitializeComponent();

			ViewModel = new BTRemoteDeviceViewModel(DeviceToConnectTo, isConfigNeeded);
			BindingContext = ViewModel;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// The base handler runs first, then the view model gets its hook.
			ViewModel.OnPageAppearing();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			ViewModel.OnPageDisappearing();
		}
    }
}
