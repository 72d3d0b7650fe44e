/*
 * Builds the template for the group header rows of the equipment settings list. Each header is a
 * bold black label bound to the group's GroupName, wrapped in a StackLayout inside a ViewCell.
 */
using Save_n_carry.ViewModels.MasterDetailPages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        // Header cell shown above each group of settings
        private DataTemplate CreateGroupHeaderTemplate()
        {
            // The factory runs once for each header cell created, so every header gets its own
            // label and layout instances.
            return new DataTemplate(() =>
            {
                var groupLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.Black,
                    Margin = new Thickness(5, 10, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                // GroupName is resolved against the group object the list assigns as the cell's
                // BindingContext.
                groupLabel.SetBinding(Label.TextProperty, "GroupName");

                var headerLayout = new StackLayout();
                headerLayout.Children.Add(groupLabel);

                return new ViewCell
                {
                    Height = -1,
                    View = headerLayout
                };
            });
        }
    }
}
