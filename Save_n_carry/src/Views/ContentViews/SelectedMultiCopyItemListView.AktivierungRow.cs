/*
 * Builds the row template for a list in code instead of XAML: a padded outer stack wraps a color
 * stack whose background is bound per item, and that holds a two-row, four-column grid of bound
 * labels. Every binding resolves against the cell's BindingContext by property name, so each bound
 * item needs those exact names. The color bindings share a converter found by GetColorConverter,
 * which looks in the view's resources first and then the application's. CreateItemCell builds a
 * new cell on every call, so no controls are shared between rows.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    public partial class SelectedMultiCopyItemListView : ContentView
    {
        private ViewCell CreateItemCell()
        {
            var itemCell = new ViewCell();
            // Sets the style id to "Item" only if it is still unset.
            if (itemCell.StyleId == null)
            {
                itemCell.StyleId = "Item";
            }

            var outerStack = new StackLayout { Padding = new Thickness(3) };

            var colorStack = new StackLayout();
            // If GetColorConverter finds no converter, it returns null and the binding passes the
            // raw property value straight to BackgroundColor.
            colorStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: GetColorConverter()));

            // Columns 0 and 1 size to their content, and columns 2 and 3 split the remaining width
            // 1:2. For example, 300 units left over gives 100 to the type and function column and
            // 200 to the date and time column.
            var itemGrid = new Grid();
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // These transparent "|" labels fill column 1 in both rows, so each auto-sized row
            // keeps at least one line of text height even when its bound labels are empty.
            var topSpacer = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(topSpacer, 0);
            Grid.SetColumn(topSpacer, 1);
            itemGrid.Children.Add(topSpacer);

            var bottomSpacer = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(bottomSpacer, 1);
            Grid.SetColumn(bottomSpacer, 1);
            itemGrid.Children.Add(bottomSpacer);

            // Spanning both rows, the channel label is centered vertically across the two text
            // lines beside it.
            var channelLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(channelLabel, 0);
            Grid.SetColumn(channelLabel, 0);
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
            // Type and function text share one color source and converter, so both lines always
            // take the same color.
            switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: GetColorConverter()));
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
            switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: GetColorConverter()));
            Grid.SetRow(switchFunctionLabel, 1);
            Grid.SetColumn(switchFunctionLabel, 2);
            itemGrid.Children.Add(switchFunctionLabel);

            // A nested grid spanning both rows of column 3 stacks the start date over the time
            // line, independent of the outer rows.
            var timeGrid = new Grid();
            Grid.SetRow(timeGrid, 0);
            Grid.SetColumn(timeGrid, 3);
            Grid.SetRowSpan(timeGrid, 2);
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var startDateLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            // The "{0}" format turns any bound value into its default string form before it is
            // shown.
            startDateLabel.SetBinding(Label.TextProperty, new Binding("_startDatum", stringFormat: "{0}"));
            Grid.SetRow(startDateLabel, 0);
            Grid.SetColumn(startDateLabel, 0);
            timeGrid.Children.Add(startDateLabel);

            // The switch time and pulse labels sit side by side in row 1 of the nested grid.
            var timeStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(timeStack, 1);
            Grid.SetColumn(timeStack, 0);

            var switchTimeLabel = new Label
            {
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.Center
            };
            switchTimeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
            timeStack.Children.Add(switchTimeLabel);

            var pulseLabel = new Label
            {
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.Center
            };
            pulseLabel.SetBinding(Label.TextProperty, "_Impuls");
            timeStack.Children.Add(pulseLabel);

            timeGrid.Children.Add(timeStack);
            itemGrid.Children.Add(timeGrid);
            colorStack.Children.Add(itemGrid);
            outerStack.Children.Add(colorStack);
            // The cell's view is assigned only after the whole tree is built and returned with it.
            itemCell.View = outerStack;

            return itemCell;
        }

        /// <summary>
        /// Each call repeats the lookup, so every cell does three lookups, one for each color
        /// binding.
        /// </summary>
        private IValueConverter GetColorConverter()
        {
            object converter;
            if (Resources != null && Resources.TryGetValue("colorconverter", out converter))
            {
                // The "as" cast returns null when the resource exists but is not an
                // IValueConverter, and the application resources are then not checked.
                return converter as IValueConverter;
            }
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("colorconverter", out converter))
            {
                return converter as IValueConverter;
            }
            // With no resource under that key, the converter is null and the bindings use raw
            // values.
            return null;
        }
    }
}
