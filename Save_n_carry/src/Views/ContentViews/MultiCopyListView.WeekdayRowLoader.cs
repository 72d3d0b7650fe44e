/*
 * Builds a list row template in code and returns it as an object: a ViewCell holding a padded
 * StackLayout, a background layout and a two-row, four-column grid. The color converter is looked
 * up once, before any element is created, and is shared by the background binding and both colored
 * text bindings. Every label takes its text from a property of the row's binding context, so the
 * cell shows data only once an item is assigned to it.
 */
using System.ComponentModel.Design;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;



namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListView : ContentView
    {
        /// <summary>
        /// The view's own resources are searched first, so a "colorconverter" defined there wins
        /// over the application-wide one. If neither dictionary has the key, or the stored value is
        /// not an IValueConverter, the result is null and the bindings below pass their values
        /// through unconverted.
        /// </summary>
        private IValueConverter GetColorConverter()
        {
            if (Resources != null && Resources.TryGetValue("colorconverter", out object converter))
                return converter as IValueConverter;
            // Application.Current is checked so the lookup returns null instead of throwing when
            // no application instance exists.
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            return null;
        }

        private object LoadItemTemplate()
        {
            IValueConverter colorConverter = GetColorConverter();

            var itemCell = new ViewCell();
            itemCell.StyleId = "Item";

            var outerLayout = new StackLayout { Padding = new Thickness(3) };

            var backgroundLayout = new StackLayout();
            // The background color comes from the bound item through the converter; the property
            // path is used exactly as spelled.
            backgroundLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

            var itemGrid = new Grid();
            // Column 0 holds the channel, column 1 the spacer labels, and columns 2 and 3 share
            // the remaining width 1:2. For example, 300 units left over give 100 to the switch
            // type and function labels and 200 to the time grid.
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // The transparent "|" is invisible but still measured, so the auto-sized column 1
            // keeps a one-glyph gap between the channel and the type column.
            var separatorTop = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(separatorTop, 0);
            Grid.SetColumn(separatorTop, 1);
            itemGrid.Children.Add(separatorTop);

            // A second spacer fills row 1 of the same column, giving both rows the same gap.
            var separatorBottom = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(separatorBottom, 1);
            Grid.SetColumn(separatorBottom, 1);
            itemGrid.Children.Add(separatorBottom);

            var channelLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(channelLabel, 0);
            Grid.SetColumn(channelLabel, 0);
            // Spanning both rows with vertical centering places the channel midway between the
            // type and function lines.
            Grid.SetRowSpan(channelLabel, 2);
            channelLabel.SetBinding(Label.TextProperty, "_kanal");
            itemGrid.Children.Add(channelLabel);

            var switchTypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
            // Switch type and switch function both bind their text color to the same item
            // property, so they always share one color.
            switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(switchTypeLabel, 0);
            Grid.SetColumn(switchTypeLabel, 2);
            itemGrid.Children.Add(switchTypeLabel);

            var switchFunctionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchFunctionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
            switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(switchFunctionLabel, 1);
            Grid.SetColumn(switchFunctionLabel, 2);
            itemGrid.Children.Add(switchFunctionLabel);

            // The nested grid spans both outer rows in column 3 and stacks the weekdays above the
            // switch time.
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
            weekdaysLabel.SetBinding(Label.TextProperty, "_wochentage");
            Grid.SetRow(weekdaysLabel, 0);
            Grid.SetColumn(weekdaysLabel, 0);
            timeGrid.Children.Add(weekdaysLabel);

            var switchTimeLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            switchTimeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
            Grid.SetRow(switchTimeLabel, 1);
            Grid.SetColumn(switchTimeLabel, 0);
            timeGrid.Children.Add(switchTimeLabel);

            itemGrid.Children.Add(timeGrid);
            backgroundLayout.Children.Add(itemGrid);
            outerLayout.Children.Add(backgroundLayout);
            // The whole tree is attached to the cell only after it is fully built.
            itemCell.View = outerLayout;
            return itemCell;
        }
    }
}
