/*
 * Builds the data template for a settings list row: a bold caption bound to ItemLabel and a switch
 * bound two-way to IsSwitchToggeld, placed side by side in a ViewCell. Font and color come from
 * resources looked up on this page first, then on the application.
 */
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics;

using Acr.UserDialogs;

using ReactiveUI.Fody.Helpers;
using ReactiveUI;

using Save_n_carry.Views.ContentViews;
using Save_n_carry.Models;
using Save_n_carry.ViewModels;


using Save_n_carry.Models.TemplateSelector;

namespace Save_n_carry.Views.MasterDetailPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath("Views\\MasterDetailPages\\SettingsPage.xaml")]
	public partial class SettingsPage : ContentPage
	{
		// Row of the settings list: caption on the left, switch on the right.
		DataTemplate CreateSwitchItemTemplate()
		{
			// The factory runs once for each cell the list creates, so every row gets its own
			// label and switch.
			return new DataTemplate(() =>
			{
				var itemLabel = new Label();
				itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
				itemLabel.FontAttributes = FontAttributes.Bold;
				itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
				itemLabel.Font = (Font)FindStaticResource("InterStateFontBold");
				itemLabel.TextColor = (Color)FindStaticResource("PrimaryColor");
				itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
				itemLabel.VerticalOptions = LayoutOptions.Center;

				var itemSwitch = new Switch
				{
					Margin = new Thickness(5)
				};
				// TwoWay writes the user's toggle back to the bound item's IsSwitchToggeld
				// property.
				itemSwitch.SetBinding(Switch.IsToggledProperty, "IsSwitchToggeld", BindingMode.TwoWay);
				itemSwitch.HorizontalOptions = LayoutOptions.EndAndExpand;
				itemSwitch.VerticalOptions = LayoutOptions.Center;

				var row = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Fill,
					Spacing = 0
				};
				row.Children.Add(itemLabel);
				row.Children.Add(itemSwitch);

				// The negative top margin shifts each row up by 5 units.
				var container = new StackLayout
				{
					Spacing = 0,
					Margin = new Thickness(15, -5, 5, 0)
				};
				container.Children.Add(row);

				return new ViewCell { View = container };
			});
		}

		object FindStaticResource(string key)
		{
			// Page resources take precedence; a key missing here falls through to the
			// application's dictionary, whose indexer throws if the key is absent there too.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
