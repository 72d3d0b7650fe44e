/*
 * Builds the row template for a list of equipment settings, where each row shows a bold caption, a
 * round colour marker and a right-aligned second value. Every visual property that varies per row
 * is a binding resolved against that row's item, including the widths of the two value columns.
 * Fonts and frame styling come from named resources looked up through FindStaticResource.
 */
using System.Reactive.Linq;

using Acr.UserDialogs;

using Plugin.Clocks;

using ReactiveUI;

using Save_n_carry.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        private DataTemplate CreateEquipmentSettingItemTemplate()
        {
            // Xamarin.Forms runs this lambda once for each cell it creates, so every row gets its
            // own fresh set of controls rather than sharing instances.
            return new DataTemplate(() =>
            {
                var itemGrid = new Grid
                {
                    Margin = new Thickness(5),
                    Padding = new Thickness(0)
                };

                // The caption column sizes to its text, and the two value columns take whatever
                // width remains as set by the bound values.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var itemValueColumn = new ColumnDefinition();
                // The binding paths are resolved on each row's binding context, so the item can
                // change how much space the marker and the second value get.
                itemValueColumn.SetBinding(ColumnDefinition.WidthProperty, "GridWidth_ItemValue");
                itemGrid.ColumnDefinitions.Add(itemValueColumn);

                var secondItemValueColumn = new ColumnDefinition();
                secondItemValueColumn.SetBinding(ColumnDefinition.WidthProperty, "GridWidth_SecondItemValue");
                itemGrid.ColumnDefinitions.Add(secondItemValueColumn);

                var itemLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    LineBreakMode = LineBreakMode.NoWrap,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(itemLabel, 0);
                itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
                itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
                itemGrid.Children.Add(itemLabel);

                // A 20 by 20 frame with corner radius 10, half its side, draws as a circle, and
                // the white border keeps it visible on any fill colour.
                var itemValueMarker = new Frame
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    WidthRequest = 20,
                    HeightRequest = 20,
                    CornerRadius = 10,
                    Padding = new Thickness(0),
                    BorderColor = Color.White,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    HasShadow = false
                };
                Grid.SetColumn(itemValueMarker, 1);
                // The marker fill and the second value's text colour are both bound to
                // ItemValueColor, so the two always show the same colour.
                itemValueMarker.SetBinding(VisualElement.BackgroundColorProperty, "ItemValueColor");
                itemGrid.Children.Add(itemValueMarker);

                var secondItemValueLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
                };
                Grid.SetColumn(secondItemValueLabel, 2);
                secondItemValueLabel.SetBinding(Label.TextProperty, "SecondItemValue");
                secondItemValueLabel.Font = (Font)FindStaticResource("InterStateFontBold");
                secondItemValueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");
                secondItemValueLabel.HorizontalTextAlignment = TextAlignment.End;
                // End text alignment together with EndAndExpand placement pushes the value against
                // the right edge of its column.
                secondItemValueLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
                secondItemValueLabel.VerticalOptions = LayoutOptions.Center;
                itemGrid.Children.Add(secondItemValueLabel);

                var itemFrame = new Frame
                {
                    Style = (Style)FindStaticResource("OEMFrameItemStyle"),
                    Content = itemGrid
                };

                // The fixed height of 50 and the top margin of 10 give every row the same height
                // and spacing, whatever its content.
                var itemLayout = new StackLayout
                {
                    Spacing = 0,
                    Margin = new Thickness(5, 10, 5, 0),
                    HeightRequest = 50
                };
                itemLayout.Children.Add(itemFrame);

                return new ViewCell
                {
                    StyleId = "Item",
                    View = itemLayout
                };
            });
        }
    }
}
