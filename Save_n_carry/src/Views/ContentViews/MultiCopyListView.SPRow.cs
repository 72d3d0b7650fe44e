/*
 * Builds, in code, the cell for one row of the multi-copy list: a padded stack around a
 * colour-bound background stack that holds a four-column grid. GetColorConverter looks up the
 * "colorconverter" resource, and CreateItemCell passes its result to each colour binding. The
 * channel fills column 0 on both rows, column 1 holds invisible bar labels, column 2 stacks two
 * coloured text labels, and column 3 holds a nested grid with start and stop date/time lines. No
 * binding names a source, so each one resolves against the binding context that the cell is given.
 */
using Xamarin.Forms;
using Save_n_carry.ViewModels;
using Save_n_carry.Models.TemplateSelector;

namespace Save_n_carry.Views.ContentViews
{
    public partial class MultiCopyListView : ContentView
    {
        /// <summary>
        /// Returns null when neither dictionary has the key or the object found is not an
        /// IValueConverter; a binding with a null converter applies the raw value.
        /// </summary>
        private IValueConverter GetColorConverter()
        {
            object converter;
            // The view's own resources are searched first, so a converter defined here takes
            // precedence over an application-wide one.
            if (Resources != null && Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            return null;
        }

        /// <summary>
        /// Builds a new visual tree on every call, so no element is shared between cells, since a
        /// view can only have one parent.
        /// </summary>
        private ViewCell CreateItemCell()
        {
            var item = new ViewCell();
            // Tags the cell as "Item" only when no StyleId is already present.
            if (item.StyleId == null)
                item.StyleId = "Item";

            var outerStack = new StackLayout { Padding = new Thickness(3) };

            var backgroundStack = new StackLayout();
            backgroundStack.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("_SWTBackgrounColor", converter: GetColorConverter()));

            var grid = new Grid();
            // Two auto rows give a top and a bottom line. Columns 0 and 1 size to their content,
            // and the remaining width splits 1:2 between columns 2 and 3; for example, 300 units
            // left over gives 100 and 200.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // The transparent "|" gives column 1 the width of one glyph, which serves as invisible
            // spacing between the channel and the text column.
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
            // Spanning both rows centres the channel vertically beside the two lines of text.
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
            // The text colour comes from _SWTColor through the converter. The function label below
            // uses the same binding, so both lines always share one colour.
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

            // This nested grid spans both rows of column 3 and has one star column, so the start
            // and stop lines take the full width of that column.
            var timeGrid = new Grid();
            Grid.SetRow(timeGrid, 0);
            Grid.SetColumn(timeGrid, 3);
            Grid.SetRowSpan(timeGrid, 2);
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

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
            // The format wraps the value; for example, a time of 08:00 shows as "(08:00) -", so
            // the top line reads as the start date followed by that text.
            startTimeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit", stringFormat: "({0}) -"));
            startStack.Children.Add(startTimeLabel);

            timeGrid.Children.Add(startStack);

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
            // The stop time gets parentheses but no dash, so the two lines read together as a
            // range.
            stopTimeLabel.SetBinding(Label.TextProperty, new Binding("_stopZeit", stringFormat: "({0})"));
            stopStack.Children.Add(stopTimeLabel);

            timeGrid.Children.Add(stopStack);

            // The elements are assembled from the inside out: the time grid into the main grid,
            // that into the background stack, and that into the outer stack, which becomes the
            // cell's view.
            grid.Children.Add(timeGrid);
            backgroundStack.Children.Add(grid);
            outerStack.Children.Add(backgroundStack);
            item.View = outerStack;
            return item;
        }
    }
}
