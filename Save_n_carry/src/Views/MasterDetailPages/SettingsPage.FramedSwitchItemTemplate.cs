/*
 * Builds, in code, the row template for settings list entries. Each row is a ViewCell holding a
 * stack with a styled frame, and the frame's two-column grid pairs a bold label with a switch. The
 * label's text and colour and the switch's state are bound to the row's data object. The frame
 * style is looked up by key, first in the page's resources and then in the application's.
 */
using Save_n_carry.Models;
using Save_n_carry.ViewModels.MasterDetailPages;
using ReactiveUI;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        private DataTemplate CreateSwitchItemTemplate()
        {
            // The factory lambda runs once for each cell created, so every row gets its own set of
            // controls.
            return new DataTemplate(() =>
            {
                var itemLabel = new Label
                {
                    Margin = new Thickness(5),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(itemLabel, 0);
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");

                var itemSwitch = new Switch
                {
                    Margin = new Thickness(5),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(itemSwitch, 1);
                // TwoWay makes a user toggle write back to the bound item; the path must match
                // that property's name exactly as spelled here.
                itemSwitch.SetBinding(Switch.IsToggledProperty, "IsSwitchToggeld", BindingMode.TwoWay);

                var itemGrid = new Grid
                {
                    Padding = new Thickness(1)
                };
                // The Auto column fits the label and the Star column takes the rest, so the
                // switch, with EndAndExpand, sits at the right edge.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                itemGrid.Children.Add(itemLabel);
                itemGrid.Children.Add(itemSwitch);

                // The style lookup throws when a cell is created if the key is absent.
                var itemFrame = new Frame
                {
                    Style = (Style)FindStaticResource("OEMFrameItemStyle"),
                    Content = itemGrid
                };

                var itemStack = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(5, 10, 5, 0)
                };
                itemStack.Children.Add(itemFrame);

                return new ViewCell { View = itemStack };
            });
        }

        private object FindStaticResource(string key)
        {
            // The page is checked before the application, so a page-level entry overrides an
            // application entry with the same key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
