/*
 * Builds the row template for a list on the equipment settings page, where each bound item appears
 * as a bold label beside a switch that writes its toggled state back to the item.
 */
using Plugin.BluetoothLE;
using Save_n_carry.Interfaces;
using Save_n_carry.Models;
using Save_n_carry.ViewModels;
using Save_n_carry.Views.MasterDetailPages;
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        DataTemplate LoadDataTemplate()
        {
            // The factory lambda runs once for each cell that is created, so every row gets its
            // own label and switch instead of sharing one view.
            var template = new DataTemplate(() =>
            {
                var itemLabel = new Label { FontAttributes=FontAttributes.Bold, FontSize=Device.GetNamedSize(NamedSize.Small, typeof(Label)), Font=(Font)Application.Current.Resources["InterStateFontBold"], HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center };
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                var itemSwitch = new Switch { Margin= new Thickness(5,5,5,5), HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };
                // TwoWay binding copies a user's toggle back into the item's IsSwitchToggeld
                // property, not just from the item to the switch.
                itemSwitch.SetBinding(Switch.IsToggledProperty, "IsSwitchToggeld", BindingMode.TwoWay);
                // The negative top margin of -5 pulls each row's content upward, tightening
                // spacing between rows.
                return new ViewCell
                {
                    View = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 0,
                        Margin = new Thickness(15, -5, 5, 10),
                        Children =
                        {
                            itemLabel,
                            itemSwitch,
                        }
                    }
                };
            });
            return template;
        }
    }
}
