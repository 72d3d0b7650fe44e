/*
 * Builds the row template for a list of selected multi-copy items entirely in code rather than
 * XAML. Each row shows a bold channel on the left and a colour-coded switching function in the
 * middle. On the right, weekdays sit above a switching time, all inside a coloured background with
 * padding. CreateItemTemplate returns a DataTemplate whose factory calls FindColorConverter for
 * each created cell and uses it on both colour bindings. Every binding resolves against the row's
 * item, so the bound property names, spelled as they stand, must exist on the item objects.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        /// <summary>
        /// Looks up "colorconverter" in this view's own resources first. It falls back to the
        /// application resources only when the local lookup fails and an application instance
        /// exists. If the key is found nowhere, or the value is not an IValueConverter, the result
        /// is null and the colour bindings run without a converter.
        /// </summary>
        private IValueConverter FindColorConverter()
        {
            object converter;
            if (!Resources.TryGetValue("colorconverter", out converter) && Application.Current != null)
            {
                Application.Current.Resources.TryGetValue("colorconverter", out converter);
            }
            return converter as IValueConverter;
        }

        private DataTemplate CreateItemTemplate()
        {
            // The factory lambda runs each time a cell is created, so every row gets its own
            // controls and its own converter lookup.
            return new DataTemplate(() =>
            {
                var colorConverter = FindColorConverter();

                var itemGrid = new Grid();
                // Two auto-height rows let the time block stack two lines, while the channel and
                // function labels span both rows and centre between them.
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // The columns hold the channel (auto), the separator (auto), the function (1 star)
                // and the time block (2 stars). After the auto columns are measured, the leftover
                // width splits 1:2, so 300 units leave 100 for the function and 200 for the times.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // The transparent "|" labels are invisible spacers. They give column 1 a width and
                // give each row at least one line of text height.
                var upperSeparator = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(upperSeparator, 0);
                Grid.SetColumn(upperSeparator, 1);
                itemGrid.Children.Add(upperSeparator);

                var lowerSeparator = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(lowerSeparator, 1);
                Grid.SetColumn(lowerSeparator, 1);
                itemGrid.Children.Add(lowerSeparator);

                var channelLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // Spanning both rows keeps the channel vertically centred beside the two-line time
                // block.
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
                itemGrid.Children.Add(channelLabel);

                var functionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                functionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
                // The text colour comes from _SWTColor passed through the shared converter, or
                // used as is when no converter was found.
                functionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                Grid.SetRow(functionLabel, 0);
                Grid.SetColumn(functionLabel, 2);
                Grid.SetRowSpan(functionLabel, 2);
                itemGrid.Children.Add(functionLabel);

                // The nested grid occupies column 3 across both outer rows, so weekdays and
                // switching time stack in their own two rows.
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
                weekdaysLabel.SetBinding(Label.TextProperty, new Binding("_wochentage"));
                Grid.SetRow(weekdaysLabel, 0);
                Grid.SetColumn(weekdaysLabel, 0);
                timeGrid.Children.Add(weekdaysLabel);

                var switchingTimeLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                switchingTimeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));
                Grid.SetRow(switchingTimeLabel, 1);
                Grid.SetColumn(switchingTimeLabel, 0);
                timeGrid.Children.Add(switchingTimeLabel);

                itemGrid.Children.Add(timeGrid);

                // This inner layout carries the row's bound background colour. The outer layout's
                // 3-unit padding leaves a gap around it, so neighbouring rows' colours do not
                // touch.
                var backgroundLayout = new StackLayout();
                backgroundLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));
                backgroundLayout.Children.Add(itemGrid);

                var outerLayout = new StackLayout
                {
                    Padding = new Thickness(3)
                };
                outerLayout.Children.Add(backgroundLayout);

                return new ViewCell
                {
                    StyleId = "Item",
                    View = outerLayout
                };
            });
        }
    }
}
