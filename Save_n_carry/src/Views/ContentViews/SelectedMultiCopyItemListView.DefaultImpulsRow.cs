/*
 * Builds, in code, the row template for SelectedMultiCopyItemListView: a ViewCell whose text and
 * colours are bound to properties of each list item. CreateDefaultImpulsItemTemplate returns a
 * DataTemplate whose factory builds a fresh element tree each time the list asks for a cell. Each
 * tree reads the ColorConverter property to convert the item's colour values. ColorConverter
 * searches the view's own resources first, then the application's, for the key "colorconverter".
 * The nesting runs from the cell to a padded outer stack, a bound inner stack, a two-row
 * four-column grid, and in its last column a nested grid holding weekday, time and pulse text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        /// <summary>
        /// Once the key is found in the view's resources, that entry wins even if it is not an
        /// IValueConverter; the as-cast then gives null and the application resources are not
        /// searched. With no match anywhere the result is null, and bindings given a null converter
        /// pass values through unconverted.
        /// </summary>
        IValueConverter ColorConverter
        {
            get
            {
                if (Resources != null && Resources.TryGetValue("colorconverter", out var value))
                    return value as IValueConverter;
                if (Application.Current != null && Application.Current.Resources.TryGetValue("colorconverter", out var appValue))
                    return appValue as IValueConverter;
                return null;
            }
        }

        DataTemplate CreateDefaultImpulsItemTemplate()
        {
            // The lambda runs once per realised cell, so every element and binding below is
            // created anew for each row and none is shared between rows.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell { StyleId = "Item" };

                var outer = new StackLayout { Padding = new Thickness(3) };

                var inner = new StackLayout();
                // The item's _DefualtImpulsView value decides whether the row content shows; the
                // padded outer stack stays in the cell either way.
                inner.SetBinding(VisualElement.IsVisibleProperty, new Binding("_DefualtImpulsView"));
                inner.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: ColorConverter));

                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Columns are channel (auto), spacer (auto), function (1*) and details (2*). The
                // star columns split the width left after the auto columns: 300 units left gives
                // 100 to function and 200 to details.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // Transparent pipe characters in column 1 take up width and height without being
                // seen. They keep a gap between channel and function text and give both auto rows
                // a minimum height.
                var separatorTop = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(separatorTop, 0);
                Grid.SetColumn(separatorTop, 1);
                grid.Children.Add(separatorTop);

                var separatorBottom = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(separatorBottom, 1);
                Grid.SetColumn(separatorBottom, 1);
                grid.Children.Add(separatorBottom);

                var channelLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // Spanning both rows with centred vertical options puts the channel text in the
                // middle of the full row height.
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
                grid.Children.Add(channelLabel);

                var functionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                functionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
                // Text colour comes from _SWTColor through the same converter lookup as the
                // background.
                functionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: ColorConverter));
                Grid.SetRow(functionLabel, 0);
                Grid.SetColumn(functionLabel, 2);
                Grid.SetRowSpan(functionLabel, 2);
                grid.Children.Add(functionLabel);

                // Details get their own grid so weekdays sit above the time and pulse pair inside
                // the single spanning column.
                var detailGrid = new Grid();
                Grid.SetRow(detailGrid, 0);
                Grid.SetColumn(detailGrid, 3);
                Grid.SetRowSpan(detailGrid, 2);
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var weekdaysLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                // The "{0}" format gives the label the bound value's string form.
                weekdaysLabel.SetBinding(Label.TextProperty, new Binding("_wochentage", stringFormat: "{0}"));
                Grid.SetRow(weekdaysLabel, 0);
                Grid.SetColumn(weekdaysLabel, 0);
                detailGrid.Children.Add(weekdaysLabel);

                // Time and pulse text sit side by side in the lower row, in the order they are
                // added.
                var timeStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(timeStack, 1);
                Grid.SetColumn(timeStack, 0);

                var timeLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    VerticalOptions = LayoutOptions.Center
                };
                timeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));
                timeStack.Children.Add(timeLabel);

                var pulseLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    VerticalOptions = LayoutOptions.Center
                };
                pulseLabel.SetBinding(Label.TextProperty, new Binding("_Impuls"));
                timeStack.Children.Add(pulseLabel);

                detailGrid.Children.Add(timeStack);
                grid.Children.Add(detailGrid);
                inner.Children.Add(grid);
                outer.Children.Add(inner);
                // The cell's View is set only after the whole tree has been assembled.
                cell.View = outer;

                return cell;
            });
        }
    }
}
