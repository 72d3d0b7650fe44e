/*
 * Builds the cell for switch rows on the settings page: a horizontal row with a bold label bound
 * to ItemLabel and ItemLabelColor, and a switch bound two-way to IsSwitchToggeld. The label's font
 * is looked up by key, first in the resources of the page and its ancestors, then in the
 * application's resources.
 */
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class SettingsPage : ContentPage
    {
        private class SwitchItemTemplate : DataTemplate
        {
            /// <summary>
            /// The factory runs whenever the template makes a cell, so each row gets its own
            /// controls while all rows share the captured page for the resource lookup.
            /// </summary>
            public SwitchItemTemplate(SettingsPage page) : base(() => CreateCell(page))
            {
            }

            private static object CreateCell(SettingsPage page)
            {
                var viewCell = new ViewCell();

                var stackLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Margin = new Thickness(15, -5, 5, 10)
                };

                var label = new Label();
                label.SetBinding(Label.TextProperty, "ItemLabel");
                label.FontAttributes = FontAttributes.Bold;
                label.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
                label.Font = (Font)FindResource(page, "InterStateFontBold");
                label.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                label.HorizontalOptions = LayoutOptions.StartAndExpand;
                label.VerticalOptions = LayoutOptions.Center;
                stackLayout.Children.Add(label);

                var switch_ = new Switch();
                switch_.Margin = new Thickness(5);
                // Two-way mode writes the user's toggle back to the bound item's property.
                switch_.SetBinding(Switch.IsToggledProperty, "IsSwitchToggeld", BindingMode.TwoWay);
                switch_.HorizontalOptions = LayoutOptions.EndAndExpand;
                switch_.VerticalOptions = LayoutOptions.Center;
                stackLayout.Children.Add(switch_);

                viewCell.View = stackLayout;
                return viewCell;
            }

            private static object FindResource(Element element, string key)
            {
                // The walk goes up from the given element, so the nearest ancestor whose
                // dictionary holds the key wins over outer ones.
                for (var current = element; current != null; current = current.Parent)
                {
                    if (current is VisualElement visual && visual.Resources != null && visual.Resources.TryGetValue(key, out var value))
                        return value;
                }

                // This stays null when neither the element chain nor the application resources
                // hold the key.
                object appValue = null;
                Application.Current?.Resources?.TryGetValue(key, out appValue);
                return appValue;
            }
        }
    }
}
