/*
 * Builds the row template for a settings list: a cell holding a framed two-column grid, with a
 * bound name and colour on the left and a bound value on the right. Style and font resources are
 * looked up first in the page's own dictionary and then in the application's, so a page-level
 * entry overrides an app-wide one.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages {
    public partial class BT_EquipmentSettingsPage : ContentPage {
        private ViewCell CreateSettingsItemCell () {
            var itemCell = new ViewCell { StyleId = "Item" };

            var itemStack = new StackLayout {
                Spacing = 0,
                Margin = new Thickness (5, 10, 5, 0)
            };

            var itemFrame = new Frame {
                Style = (Style) FindStaticResource ("OEMFrameItemStyle")
            };

            var itemGrid = new Grid {
                Margin = new Thickness (5),
                Padding = new Thickness (1)
            };
            // The label column sizes to its text, and the value column takes the remaining width.
            itemGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });

            var itemLabel = new Label {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn (itemLabel, 0);
            // Bindings resolve against each cell's BindingContext, so the item objects need
            // ItemLabel, ItemLabelColor and ItemValue properties.
            itemLabel.SetBinding (Label.TextProperty, "ItemLabel");
            itemLabel.SetBinding (Label.TextColorProperty, "ItemLabelColor");
            itemGrid.Children.Add (itemLabel);

            var itemValue = new Label {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
                Font = (Font) FindStaticResource ("InterStateFontBold"),
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn (itemValue, 1);
            itemValue.SetBinding (Label.TextProperty, "ItemValue");
            // Unlike the one-time static lookups, a dynamic resource keeps following later changes
            // to this resource entry.
            itemValue.SetDynamicResource (Label.TextColorProperty, "OEMLabelTextColor");
            itemGrid.Children.Add (itemValue);

            itemFrame.Content = itemGrid;
            itemStack.Children.Add (itemFrame);
            itemCell.View = itemStack;
            return itemCell;
        }

        /// <summary>
        /// Returns null when neither dictionary holds the key, including when the application has
        /// no current instance.
        /// </summary>
        private object FindStaticResource (string key) {
            if (Resources != null && Resources.TryGetValue (key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
                return value;
            return null;
        }
    }
}
