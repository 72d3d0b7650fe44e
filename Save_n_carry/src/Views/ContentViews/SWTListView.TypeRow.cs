/*
 * Builds in code the list cell for one switching-time entry. The cell is a padded stack whose
 * background follows the entry's colour, wrapped around a styled frame and a four-column grid that
 * shows channel, type, function, weekdays and time. Each cell also gets four context actions, made
 * by CreateContextAction. Their text and command come from the list's view model, and the row's
 * entry is passed as the command parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    public partial class SWTListView : ContentView
    {
        // Zelle für einen Schaltzeiten-Eintrag
        private ViewCell CreateItemCell()
        {
            var item = new ViewCell();
            // The converter is fetched once per cell and shared by the three colour bindings, so
            // the "colorconverter" resource must be in this view's Resources before any cell is
            // created.
            var colorConverter = (IValueConverter)Resources["colorconverter"];

            // The order of adding sets the order of the menu entries; only Delete is marked
            // destructive.
            item.ContextActions.Add(CreateContextAction(item, "DeleteText", "DeleteItem_ClickCommand", true));
            item.ContextActions.Add(CreateContextAction(item, "CopyText", "CopyItem_ClickCommand", false));
            item.ContextActions.Add(CreateContextAction(item, "MultiDelete", "MultiDelete_ClickCommand", false));
            item.ContextActions.Add(CreateContextAction(item, "MultiCopy", "MultiCopy_ClickCommand", false));

            var outerStack = new StackLayout { Padding = new Thickness(3) };

            var backgroundStack = new StackLayout();
            // The path is used exactly as spelled and is resolved against the cell's entry, then
            // passed through the colour converter.
            backgroundStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

            var frame = new Frame();
            // A dynamic resource lets the frame pick up a changed style at runtime instead of
            // fixing it when the cell is built.
            frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

            var grid = new Grid();
            // There are two auto-height rows. Columns 0 and 1 size to their content, and columns 2
            // and 3 split the remaining width 1:2, so 300 units left over become 100 and 200.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // The transparent "|" labels give the auto-sized column 1 a width in both rows, which
            // acts as an invisible gap between the channel and the texts.
            var separatorTop = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(separatorTop, 0);
            Grid.SetColumn(separatorTop, 1);
            grid.Children.Add(separatorTop);

            var separatorBottom = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(separatorBottom, 1);
            Grid.SetColumn(separatorBottom, 1);
            grid.Children.Add(separatorBottom);

            var kanalLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            Grid.SetRow(kanalLabel, 0);
            Grid.SetColumn(kanalLabel, 0);
            // Spanning both rows centres the channel vertically beside the two text lines.
            Grid.SetRowSpan(kanalLabel, 2);
            kanalLabel.SetBinding(Label.TextProperty, "_kanal");
            grid.Children.Add(kanalLabel);

            var schalttypLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            schalttypLabel.SetBinding(Label.TextProperty, "_Schalttyp");
            // Type and function both take their colour from _SWTColor, so they always change
            // colour together.
            schalttypLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(schalttypLabel, 0);
            Grid.SetColumn(schalttypLabel, 2);
            grid.Children.Add(schalttypLabel);

            var schaltfunktionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            schaltfunktionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
            schaltfunktionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(schaltfunktionLabel, 1);
            Grid.SetColumn(schaltfunktionLabel, 2);
            grid.Children.Add(schaltfunktionLabel);

            // The nested grid spans both rows of column 3 and stacks the weekdays above the
            // switching time.
            var zeitGrid = new Grid();
            Grid.SetRow(zeitGrid, 0);
            Grid.SetColumn(zeitGrid, 3);
            Grid.SetRowSpan(zeitGrid, 2);
            zeitGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            zeitGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            zeitGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var wochentageLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
            wochentageLabel.SetBinding(Label.TextProperty, "_wochentage");
            Grid.SetRow(wochentageLabel, 0);
            Grid.SetColumn(wochentageLabel, 0);
            zeitGrid.Children.Add(wochentageLabel);

            var schaltzeitLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
            schaltzeitLabel.SetBinding(Label.TextProperty, "_schaltzeit");
            Grid.SetRow(schaltzeitLabel, 1);
            Grid.SetColumn(schaltzeitLabel, 0);
            zeitGrid.Children.Add(schaltzeitLabel);

            grid.Children.Add(zeitGrid);
            frame.Content = grid;
            backgroundStack.Children.Add(frame);
            outerStack.Children.Add(backgroundStack);
            // The nesting runs outer padding, then the coloured background, then the frame, then
            // the grid, and the whole stack becomes the cell's view.
            item.View = outerStack;

            return item;
        }

        // Kontextmenü-Eintrag, der auf das ViewModel der Liste zeigt und den Eintrag als Parameter übergibt
        private MenuItem CreateContextAction(ViewCell item, string textPath, string commandPath, bool isDestructive)
        {
            var menuItem = new MenuItem();
            menuItem.SetBinding(MenuItem.TextProperty, textPath);
            // The menu item's context is rebound to the view model behind SchaltzeitenEinträge, so
            // textPath and commandPath are looked up there and not on the entry.
            menuItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            menuItem.SetBinding(MenuItem.CommandProperty, commandPath);
            // The parameter is bound to the cell's own context, so the command receives the entry
            // of the row whose menu was opened.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            menuItem.IsDestructive = isDestructive;
            return menuItem;
        }
    }
}
