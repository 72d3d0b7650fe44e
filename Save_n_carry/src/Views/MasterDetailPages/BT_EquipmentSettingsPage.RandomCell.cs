/*
 * Builds the row template for the device settings list on this page. Each row shows a label and a
 * checkbox, bound to the row's item, at the right. An L-shaped divider drawn from two thin boxes
 * fills the space to their left. Colours and fonts come from the page's resources, falling back to
 * the application's.
 */
using System.Reactive.Linq;
using Plugin.BLE_ProductDefines;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Views.ContentViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    /// <summary>
    /// Page to display the settings of a BT device
    /// </summary>
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        /// <summary>
        /// Builds the row template of a single setting: label and checkbox with divider lines.
        /// </summary>
        private DataTemplate CreateSettingItemTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets its own
            // views and repeats the resource lookups.
            return new DataTemplate(() =>
            {
                // The resource must hold a Color, because the cast unboxes it directly.
                var dividerColor = (Color)FindResource("ButtonDisabledColor");

                var verticalLine = new BoxView
                {
                    BackgroundColor = dividerColor,
                    WidthRequest = 1,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(verticalLine, 0);

                // A width request of 9999 together with FillAndExpand stretches the line across
                // whatever width the column gives it.
                var horizontalLine = new BoxView
                {
                    BackgroundColor = dividerColor,
                    HeightRequest = 1,
                    WidthRequest = 9999,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetRow(horizontalLine, 1);

                var lineGrid = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(15, 0, 10, 10)
                };
                // Row 0 (15 units high) holds the vertical stub at the left edge, and row 1 (1
                // unit high) holds the horizontal line. Together they draw an L that runs down and
                // then right toward the label.
                lineGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15) });
                lineGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
                lineGrid.Children.Add(verticalLine);
                lineGrid.Children.Add(horizontalLine);
                Grid.SetColumn(lineGrid, 0);

                var itemLabel = new Label();
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                itemLabel.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
                itemLabel.FontAttributes = FontAttributes.Bold;
                itemLabel.Font = (Font)FindResource("InterStateFontBold");
                itemLabel.Margin = new Thickness(2);
                itemLabel.HorizontalOptions = LayoutOptions.End;
                itemLabel.VerticalOptions = LayoutOptions.Center;

                var itemCheckbox = new CustomCheckbox
                {
                    Margin = new Thickness(3, 0, 0, 4),
                    WidthRequest = 20,
                    HeightRequest = 20,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                // Both bindings resolve against the cell's BindingContext, which is the list item,
                // so the item must expose these exact property names.
                itemCheckbox.SetBinding(CustomCheckbox.CheckedProperty, "IsSwitchToggeld");
                itemCheckbox.SetBinding(VisualElement.IsEnabledProperty, "IsSwitchEnabled");

                var itemLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Fill,
                    Spacing = 0
                };
                itemLayout.Children.Add(itemLabel);
                itemLayout.Children.Add(itemCheckbox);
                Grid.SetColumn(itemLayout, 1);

                var rowGrid = new Grid { ColumnSpacing = 0 };
                // The Auto column is sized to the label plus checkbox, and the Star column takes
                // the remaining width. This keeps the controls right-aligned and lets the divider
                // fill the gap.
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                rowGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                rowGrid.Children.Add(lineGrid);
                rowGrid.Children.Add(itemLayout);

                var innerLayout = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(5, 0, 5, 0)
                };
                innerLayout.Children.Add(rowGrid);

                // The outer margin indents each row by 15 on the left and leaves 10 below it.
                // Together with the inner 5-unit side margins, this sets the row's spacing.
                var outerLayout = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(15, 0, 5, 10)
                };
                outerLayout.Children.Add(innerLayout);

                return new ViewCell { View = outerLayout };
            });
        }

        /// <summary>
        /// Checks the page's own dictionary first, so a page-level entry overrides an
        /// application-level entry with the same key. If the page has no such key, the result comes
        /// from the application dictionary's indexer.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }
    }
}
