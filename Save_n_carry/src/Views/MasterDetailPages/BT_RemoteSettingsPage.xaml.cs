/*
 * Defines two page commands: one awaits ChangeOperatingMode with a double parameter, then polls a
 * GForceViewModel response while ConnectionStatusViewModel is flagged busy; the other awaits Back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ReactiveUI;

using BLE_Commands;
using Save_n_carry.ViewModels;
using Save_n_carry.Models.CustomElements;

namespace Save_n_carry.Views.MasterDetailPages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class BT_RemoteSettingsPage : ContentPage
	{
#region explicit_command_initialisation

		readonly Command ChangeOperatingMode_Command = new Command (async (object obj) => {
			// The command parameter must be a boxed double, or the cast throws.
			await ChangeOperatingMode ((double) obj);
			int count = 0;
			if (!ConnectionStatusViewModel.IsBusy) { ConnectionStatusViewModel.IsBusy = true; }
			// Polls until the response is zero, at most six calls, since the break comes when
			// count reaches 5.
			while (await DependencyService.Get<GForceViewModel> ().BLE_ChangeOperatingMode_Command_myResponse () != 0) {
				if ((count++) == 5) { break; }
			}
			// Busy is cleared even if the response never reached zero.
			ConnectionStatusViewModel.IsBusy = false;
		});

		readonly Command Back_Command = new Command (async () => await Back ());

		#endregion
	}
}
