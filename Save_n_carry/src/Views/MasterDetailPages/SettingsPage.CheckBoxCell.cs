/*
 * Builds the row template for the settings page: each cell draws an L-shaped connector line on the
 * left and a bold label followed by a checkbox on the right. The connector is made from two 1-unit
 * BoxViews in a two-row grid. That grid sits in a star column that takes whatever width the
 * auto-sized label-and-checkbox column leaves over. Text, text colour, checked state and enabled
 * state come from bindings resolved against the cell's BindingContext. Colours and the bold font
 * are dynamic resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Views.ContentViews;
using Plugin.NFCDataTransfer;
using Save_n_carry.Models;
using Save_n_carry.ViewModels;
using Plugin.LocationSettingsPlugin;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class SettingsPage : ContentPage
    {
        /// <summary>
        /// Static and keeps no state: every call returns a new, separate view tree, so each cell
        /// gets its own controls and bindings.
        /// </summary>
        private static ViewCell CreateSettingItemCell()
        {
            var verticalLine = new BoxView
            {
                WidthRequest = 1,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // A dynamic resource, unlike a one-time lookup, follows later replacement of
            // "ButtonDisabledColor" in the app resources, so the line recolours without rebuilding
            // the cell.
            verticalLine.SetDynamicResource(VisualElement.BackgroundColorProperty, "ButtonDisabledColor");
            Grid.SetRow(verticalLine, 0);

            // The oversized WidthRequest together with FillAndExpand makes the line ask for more
            // than its column can give, so it stretches across the whole star column up to the
            // label.
            var horizontalLine = new BoxView
            {
                HeightRequest = 1,
                WidthRequest = 9999,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            horizontalLine.SetDynamicResource(VisualElement.BackgroundColorProperty, "ButtonDisabledColor");
            Grid.SetRow(horizontalLine, 1);

            var connectorGrid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(15, 0, 10, 10)
            };
            // The vertical line fills the 15-unit row and the horizontal line fills the 1-unit row
            // under it, so the two meet at the bottom-left and form an L.
            connectorGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
            connectorGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            connectorGrid.Children.Add(verticalLine);
            connectorGrid.Children.Add(horizontalLine);
            Grid.SetColumn(connectorGrid, 0);

            var itemLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(2),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
            itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
            // The font size is set after construction because GetNamedSize takes the label itself
            // to pick a platform size.
            itemLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, itemLabel);
            itemLabel.SetDynamicResource(Label.FontProperty, "InterStateFontBold");

            var itemCheckbox = new CustomCheckbox
            {
                Margin = new Thickness(3, 0, 0, 4),
                WidthRequest = 20,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            // TwoWay writes the user's tap back to IsSwitchToggeld. IsSwitchEnabled can lock the
            // box so it cannot be tapped.
            itemCheckbox.SetBinding(CustomCheckbox.CheckedProperty, "IsSwitchToggeld", BindingMode.TwoWay);
            itemCheckbox.SetBinding(VisualElement.IsEnabledProperty, "IsSwitchEnabled");

            var itemStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0
            };
            itemStack.Children.Add(itemLabel);
            itemStack.Children.Add(itemCheckbox);
            Grid.SetColumn(itemStack, 1);

            var rowGrid = new Grid
            {
                ColumnSpacing = 0
            };
            // Example: in a 300-wide row where label and checkbox measure 120, the Auto column
            // gets 120 and the connector column gets the remaining 180.
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            rowGrid.Children.Add(connectorGrid);
            rowGrid.Children.Add(itemStack);

            var innerStack = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(5, 0, 5, 0)
            };
            innerStack.Children.Add(rowGrid);

            var outerStack = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(15, 0, 5, 10)
            };
            outerStack.Children.Add(innerStack);

            return new ViewCell
            {
                View = outerStack
            };
        }
    }
}
