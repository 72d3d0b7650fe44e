/*
 * Builds in code the default row template for the multi-copy list. Each row is a ViewCell whose
 * content block is shown, hidden and colored by bindings on the row's item. Inside it, a
 * four-column grid holds a channel label, a switch-function label, and a stacked block with
 * weekdays, switch time and pulse. One color converter, looked up first in the view's resources
 * and then in the application's, serves both color bindings.
 */
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    public partial class MultiCopyListView : ContentView
    {
        /// <summary>
        /// Looks up the "colorconverter" key locally first. If a local resource under that key is
        /// not an IValueConverter, the as-cast returns null at once and the application resources
        /// are never checked.
        /// </summary>
        private IValueConverter FindColorConverter()
        {
            object converter;
            if (Resources != null && Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            // A null result means both color bindings below are created with no converter.
            return null;
        }

        private DataTemplate CreateDefaultItemTemplate()
        {
            // The factory runs once for each cell the list creates, so every row gets fresh
            // controls and repeats the converter lookup.
            return new DataTemplate(() =>
            {
                var colorConverter = FindColorConverter();

                var item = new ViewCell { StyleId = "Item" };

                var itemLayout = new StackLayout { Padding = new Thickness(3) };

                var contentLayout = new StackLayout();
                // These paths are plain strings resolved against each row's BindingContext at
                // runtime, so they must match the item's property names exactly and are not
                // checked at compile time.
                contentLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("_DefualtImpulsView"));
                contentLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

                // Columns are channel (auto), spacer (auto), function (1 star) and times (2 star).
                // Leftover width splits one third to two thirds; for example, 300 px left gives
                // 100 to the function label and 200 to the time block.
                var entryGrid = new Grid();
                entryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                entryGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                entryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // The transparent "|" labels, one per row in column 1, give each auto row at least
                // one text line of height and give column 1 a glyph's width, even when bound texts
                // are empty.
                var topSpacer = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(topSpacer, 0);
                Grid.SetColumn(topSpacer, 1);
                entryGrid.Children.Add(topSpacer);

                var bottomSpacer = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(bottomSpacer, 1);
                Grid.SetColumn(bottomSpacer, 1);
                entryGrid.Children.Add(bottomSpacer);

                var channelLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // Spanning both rows centers the channel vertically against the two-line time
                // block.
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
                entryGrid.Children.Add(channelLabel);

                var functionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                functionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
                functionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                Grid.SetRow(functionLabel, 0);
                Grid.SetColumn(functionLabel, 2);
                Grid.SetRowSpan(functionLabel, 2);
                entryGrid.Children.Add(functionLabel);

                // The nested grid fills column 3 across both outer rows. Its own two auto rows put
                // the weekdays above the time line.
                var timeGrid = new Grid();
                Grid.SetRow(timeGrid, 0);
                Grid.SetColumn(timeGrid, 3);
                Grid.SetRowSpan(timeGrid, 2);
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var weekdaysLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                // The "{0}" format runs the bound value through string formatting, so non-string
                // values display as their string form.
                weekdaysLabel.SetBinding(Label.TextProperty, new Binding("_wochentage", stringFormat: "{0}"));
                Grid.SetRow(weekdaysLabel, 0);
                Grid.SetColumn(weekdaysLabel, 0);
                timeGrid.Children.Add(weekdaysLabel);

                // The horizontal stack places switch time and pulse side by side in the second row
                // of the time grid.
                var timeLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(timeLayout, 1);
                Grid.SetColumn(timeLayout, 0);

                var switchTimeLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    VerticalOptions = LayoutOptions.Center
                };
                switchTimeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));
                timeLayout.Children.Add(switchTimeLabel);

                var pulseLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    VerticalOptions = LayoutOptions.Center
                };
                pulseLabel.SetBinding(Label.TextProperty, new Binding("_Impuls"));
                timeLayout.Children.Add(pulseLabel);

                // The tree is assembled bottom-up. The row and column values set earlier on each
                // child apply once it joins its parent grid.
                timeGrid.Children.Add(timeLayout);
                entryGrid.Children.Add(timeGrid);
                contentLayout.Children.Add(entryGrid);
                itemLayout.Children.Add(contentLayout);
                // The finished layout becomes the cell's view; without this assignment the cell
                // would render empty.
                item.View = itemLayout;
                return item;
            });
        }
    }
}
