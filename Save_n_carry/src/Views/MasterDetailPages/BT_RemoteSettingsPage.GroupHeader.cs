/*
 * Builds the cell for a group header: a bold black label bound to the group's GroupName, inside a
 * stack layout wrapped in a view cell.
 */
using Acr.UserDialogs;
using BLE_Commands;
using Plugin.BluetoothLE;
using Rg.Plugins.Popup.Pages;
using Save_n_carry;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BT_RemoteSettingsPage : ContentPage
	{
		private sealed class GroupHeaderTemplateLoader
		{
			/// <summary>
			/// Each call creates a new label, layout and cell, so no two headers share a view.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var groupNameLabel = new Label
				{
					FontAttributes = FontAttributes.Bold,
					TextColor = Color.Black,
					Margin = new Thickness(5, 10, 0, 0),
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				groupNameLabel.SetBinding(Label.TextProperty, "GroupName");

				var layout = new StackLayout();
				layout.Children.Add(groupNameLabel);

				return new ViewCell
				{
					Height = -1,
					View = layout
				};
			}
		}
	}
}
