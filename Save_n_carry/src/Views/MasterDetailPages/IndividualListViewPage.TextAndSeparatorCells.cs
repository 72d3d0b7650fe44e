/*
 * Builds in code the two row templates for this page's list. One is an item row that shows a bound
 * label and a bound value side by side inside a styled frame. The other is a separator row holding
 * a styled box. Both templates take their styles and font through FindResource. Their factory
 * lambdas run once for each cell the list creates, so every row gets its own new views.
 */
using Save_n_carry.Models;
using Save_n_carry.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class IndividualListViewPage : ContentPage
    {
        /// <summary>
        /// Looks in the page's resources first, so a page-level key overrides an application-level
        /// one with the same name.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateItemValueTemplate()
        {
            // The lambda is not run here. It runs for each new cell, so the resource lookups below
            // also repeat for each cell.
            return new DataTemplate(() =>
            {
                var itemLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(itemLabel, 0);
                // String paths resolve against the row's binding context at runtime, so a renamed
                // model property fails silently rather than at compile time.
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");

                var itemValue = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetColumn(itemValue, 1);
                itemValue.SetBinding(Label.TextProperty, "ItemValue");
                // The cast throws if the resource under this key is not a Font.
                itemValue.Font = (Font)FindResource("InterStateFontBold");
                // Unlike the one-time FindResource lookups, a dynamic resource updates the colour
                // if the dictionary entry is replaced later.
                itemValue.SetDynamicResource(Label.TextColorProperty, "OEMLabelTextColor");

                var grid = new Grid
                {
                    Margin = new Thickness(5),
                    Padding = new Thickness(1)
                };
                // The Auto column sizes to the non-wrapping label. The star column gives all
                // remaining width to the right-aligned value.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.Children.Add(itemLabel);
                grid.Children.Add(itemValue);

                var frame = new Frame
                {
                    Style = (Style)FindResource("OEMFrameItemStyle"),
                    Content = grid
                };

                var stack = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(5, 5, 5, 0)
                };
                stack.Children.Add(frame);

                return new ViewCell
                {
                    StyleId = "Item",
                    View = stack
                };
            });
        }

        private DataTemplate CreateSeparatorTemplate()
        {
            return new DataTemplate(() =>
            {
                var separator = new BoxView
                {
                    Style = (Style)FindResource("BoxViewTrennstrich")
                };

                // The 5-unit bottom margin spaces the separator from the row that follows.
                var stack = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(0, 0, 0, 5)
                };
                stack.Children.Add(separator);

                return new ViewCell
                {
                    StyleId = "Item",
                    View = stack
                };
            });
        }
    }
}
