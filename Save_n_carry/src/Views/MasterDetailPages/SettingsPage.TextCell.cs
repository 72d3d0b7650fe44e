/*
 * Builds, in code, the data template for one settings row: a ViewCell wrapping a StackLayout, a
 * styled Frame and a two-column Grid with a name label and a value label. The name's text and
 * colour bind to ItemLabel and ItemLabelColor, and the value's text binds to ItemValue on each
 * row's binding context. Style and font come from FindTemplateResource, which looks in the page's
 * resources, then the application's, and throws if neither has the key.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class SettingsPage : ContentPage
    {
        private object LoadSettingItemTemplate()
        {
            ViewCell viewCell = new ViewCell();
            viewCell.StyleId = "Item";

            StackLayout stackLayout = new StackLayout();
            stackLayout.Spacing = 0.0;
            // The bottom inset is zero, so only the left, top and right edges get 5 units.
            stackLayout.Margin = new Thickness(5.0, 5.0, 5.0, 0.0);

            Frame frame = new Frame();
            // The cast throws if the resource is not a Style, and a missing key throws
            // KeyNotFoundException.
            frame.Style = (Style)FindTemplateResource("OEMFrameItemStyle");

            Grid grid = new Grid();
            grid.Margin = new Thickness(5.0);
            grid.Padding = new Thickness(1.0);
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Column 0 takes the name's width, and column 1 takes all remaining width for the
            // right-aligned value.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) });

            Label label = new Label();
            Grid.SetColumn(label, 0);
            label.SetBinding(Label.TextProperty, "ItemLabel");
            label.FontAttributes = FontAttributes.Bold;
            label.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            label.SetBinding(Label.TextColorProperty, "ItemLabelColor");
            label.HorizontalOptions = LayoutOptions.StartAndExpand;
            // Long names are cut off at the end rather than wrapping.
            label.LineBreakMode = LineBreakMode.TailTruncation;
            label.VerticalOptions = LayoutOptions.Center;
            grid.Children.Add(label);

            Label label2 = new Label();
            Grid.SetColumn(label2, 1);
            label2.SetBinding(Label.TextProperty, "ItemValue");
            label2.FontAttributes = FontAttributes.Bold;
            label2.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            // Font is set after FontSize and FontAttributes, so the resource's values are applied
            // last.
            label2.Font = (Font)FindTemplateResource("InterStateFontBold");
            // A dynamic resource, unlike the binding on the name label, follows later changes to
            // that key.
            label2.SetDynamicResource(Label.TextColorProperty, "OEMLabelTextColor");
            label2.HorizontalTextAlignment = TextAlignment.End;
            label2.HorizontalOptions = LayoutOptions.FillAndExpand;
            label2.VerticalOptions = LayoutOptions.CenterAndExpand;
            grid.Children.Add(label2);

            frame.Content = grid;
            stackLayout.Children.Add(frame);
            viewCell.View = stackLayout;
            return viewCell;
        }

        private object FindTemplateResource(string key)
        {
            object value;
            // Page resources are checked first, so a page key hides an application key with the
            // same name.
            if (Resources != null && Resources.TryGetValue(key, out value))
            {
                return value;
            }
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }
    }
}
