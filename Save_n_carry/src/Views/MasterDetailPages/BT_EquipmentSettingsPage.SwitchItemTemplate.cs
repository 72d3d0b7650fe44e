/*
 * Builds the list-row template for switch settings: each row pairs a bold caption bound to
 * ItemLabel with a switch bound two-way to IsSwitchToggeld on the row's item. The caption font
 * comes from FindStaticResource, which checks the page's resources before the application's.
 */
using Save_n_carry.Models;
using Save_n_carry.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        // Row template for a setting: a bold caption on the left and a switch on the right.
        private DataTemplate CreateSwitchItemTemplate()
        {
            // The factory runs once per created cell, so each row gets its own label and switch.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();

                // The negative top margin pulls each row 5 units up toward the previous one.
                var outerLayout = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(15, -5, 5, 0)
                };

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    Spacing = 0
                };

                var itemLabel = new Label();
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.FontAttributes = FontAttributes.Bold;
                itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, itemLabel);
                itemLabel.Font = (Font)FindStaticResource("InterStateFontBold");
                // This is a dynamic resource, so the text color follows later changes to that
                // resource key.
                itemLabel.SetDynamicResource(Label.TextColorProperty, "OEMLabelTextColor");
                itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                itemLabel.VerticalOptions = LayoutOptions.Center;
                rowLayout.Children.Add(itemLabel);

                var itemSwitch = new Switch();
                itemSwitch.Margin = new Thickness(5);
                // TwoWay writes each toggle back to the row's item instead of only displaying it.
                itemSwitch.SetBinding(Switch.IsToggledProperty, "IsSwitchToggeld", BindingMode.TwoWay);
                itemSwitch.HorizontalOptions = LayoutOptions.EndAndExpand;
                itemSwitch.VerticalOptions = LayoutOptions.Center;
                rowLayout.Children.Add(itemSwitch);

                outerLayout.Children.Add(rowLayout);
                cell.View = outerLayout;
                return cell;
            });
        }

        private object FindStaticResource(string key)
        {
            object value;
            // Page resources win over application resources that have the same key.
            if (Resources.TryGetValue(key, out value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
