/*
 * Builds, in code, the row template for a list of selected items. It is a DataTemplate whose
 * factory lays out a two-row grid: a bound channel text, two colour-converted centre lines, and a
 * start/stop date block. Every colour binding uses one converter lookup that prefers this view's
 * own resources and falls back to the application's. CreateItemTemplate returns the template,
 * while the constructor only runs InitializeComponent.
 */
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        /// <summary>
        /// Only loads the XAML-declared part of the view; no item template is assigned here.
        /// </summary>
        public SelectedMultiCopyItemListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up the key "colorconverter" first in this view's Resources, then in
        /// Application.Current.Resources, so a local definition overrides an app-wide one. It
        /// returns null if neither dictionary has the key or the found object is not an
        /// IValueConverter. A Binding with a null converter passes the raw value through unchanged.
        /// </summary>
        private IValueConverter GetColorConverter()
        {
            object converter;
            if (Resources != null && Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            return null;
        }

        private DataTemplate CreateItemTemplate()
        {
            // The factory runs once per realized cell, so each item gets its own view tree, and
            // GetColorConverter is called afresh for every colour binding inside it.
            return new DataTemplate(() =>
            {
                var item = new ViewCell { StyleId = "Item" };

                // The 3-unit padding on the outer stack leaves a margin around the coloured
                // background stack, so the backgrounds of adjacent rows do not touch.
                var outerStack = new StackLayout { Padding = new Thickness(3) };

                var backgroundStack = new StackLayout();
                backgroundStack.SetBinding(VisualElement.BackgroundColorProperty,
                    new Binding("_SWTBackgrounColor", converter: GetColorConverter()));

                // Two auto-height rows and four columns: two auto-width, then star and 2-star
                // columns that split the remaining width 1:2. For example, 300 units left gives
                // 100 to the type/function column and 200 to the date block.
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // The transparent pipe characters in column 1 give that auto column a width and
                // each row a height without showing anything. They act as spacers between the
                // channel text and the centre labels.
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

                // Spans both rows so the channel text is vertically centred against the two-line
                // block beside it.
                var channelLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
                grid.Children.Add(channelLabel);

                var switchTypeLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                switchTypeLabel.SetBinding(Label.TextProperty, new Binding("_Schalttyp"));
                // Both centre labels bind their colour to the same _SWTColor path through the same
                // converter lookup, so the type and function lines share a colour.
                switchTypeLabel.SetBinding(Label.TextColorProperty,
                    new Binding("_SWTColor", converter: GetColorConverter()));
                Grid.SetRow(switchTypeLabel, 0);
                Grid.SetColumn(switchTypeLabel, 2);
                grid.Children.Add(switchTypeLabel);

                var switchFunctionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                switchFunctionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
                switchFunctionLabel.SetBinding(Label.TextColorProperty,
                    new Binding("_SWTColor", converter: GetColorConverter()));
                Grid.SetRow(switchFunctionLabel, 1);
                Grid.SetColumn(switchFunctionLabel, 2);
                grid.Children.Add(switchFunctionLabel);

                // Nested grid placed in column 3 across both rows; its single star column stacks
                // the start line above the stop line.
                var dateGrid = new Grid();
                Grid.SetRow(dateGrid, 0);
                Grid.SetColumn(dateGrid, 3);
                Grid.SetRowSpan(dateGrid, 2);
                dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var startStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(startStack, 0);
                Grid.SetColumn(startStack, 0);

                var startDateLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                startDateLabel.SetBinding(Label.TextProperty, new Binding("_startDatum"));
                startStack.Children.Add(startDateLabel);

                var startTimeLabel = new Label { FontAttributes = FontAttributes.Italic };
                // The format wraps the value in parentheses and appends a dash, so a _schaltzeit
                // of 12 shows as "(12) -", leading the eye to the stop line below.
                startTimeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit", stringFormat: "({0}) -"));
                startStack.Children.Add(startTimeLabel);

                dateGrid.Children.Add(startStack);

                var stopStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(stopStack, 1);
                Grid.SetColumn(stopStack, 0);

                var stopDateLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                stopDateLabel.SetBinding(Label.TextProperty, new Binding("_stopDatum"));
                stopStack.Children.Add(stopDateLabel);

                var stopTimeLabel = new Label { FontAttributes = FontAttributes.Italic };
                // No trailing dash here, so a _stopZeit of 12 shows as "(12)".
                stopTimeLabel.SetBinding(Label.TextProperty, new Binding("_stopZeit", stringFormat: "({0})"));
                stopStack.Children.Add(stopTimeLabel);

                dateGrid.Children.Add(stopStack);

                grid.Children.Add(dateGrid);

                // The nesting order sets the visuals: the grid sits inside the coloured background
                // stack, which sits inside the padded outer stack that becomes the cell's View.
                backgroundStack.Children.Add(grid);
                outerStack.Children.Add(backgroundStack);
                item.View = outerStack;

                return item;
            });
        }
    }
}
