/*
 * Builds the row layout for a list of switch-time entries in code, as a DataTemplate whose factory
 * lambda creates a fresh ViewCell, three context-menu actions and a nested grid every time it
 * runs. Row values come from the item bound to each cell, while the menu actions take their text
 * and commands from the BindingContext of SchaltzeitenEinträge and pass the row item as the
 * command parameter. Text and background colours go through a converter found under the
 * "colorconverter" resource key, looked up first in the view's resources and then in the
 * application's resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SWTListView : ContentView
    {
        public SWTListView ()
		{
			InitializeComponent ();
		}

        /// <summary>
        /// The factory lambda runs once for each cell the list creates, so no view, menu item or
        /// converter lookup is shared between rows.
        /// </summary>
        private DataTemplate CreateSwitchTimeItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var item = new ViewCell();

                // Only the delete action is marked destructive; the three actions are added in
                // this order: delete, copy, multi-delete.
                item.ContextActions.Add(CreateContextAction(item, "DeleteText", "DeleteItem_ClickCommand", true));
                item.ContextActions.Add(CreateContextAction(item, "CopyText", "CopyItem_ClickCommand", false));
                item.ContextActions.Add(CreateContextAction(item, "MultiDelete", "MultiDelete_ClickCommand", false));

                // May be null if no resource matches; the colour bindings then pass the bound
                // values to the properties without conversion.
                var colorConverter = GetColorConverter();

                var outerLayout = new StackLayout { Padding = new Thickness(3) };

                var backgroundLayout = new StackLayout();
                // Binding paths are resolved against the row item, which becomes this layout's
                // BindingContext through the cell.
                backgroundLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

                var frame = new Frame();
                // A dynamic resource applies the style by key, and a later change to that resource
                // updates rows that already exist.
                frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Columns are 0 channel, 1 separator, 2 switch type and function, 3 times, 4
                // special-function image. After the Auto columns and column 4, the rest is split
                // 1:2, so 300 units left gives 100 to column 2 and 200 to column 3.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
                var specialFunctionColumn = new ColumnDefinition();
                // The width of column 4 comes from the row item, so each row can size or hide its
                // image column separately.
                specialFunctionColumn.SetBinding(ColumnDefinition.WidthProperty, "SpecialFunctionColum");
                grid.ColumnDefinitions.Add(specialFunctionColumn);

                grid.Children.Add(CreateSeparator(0));
                grid.Children.Add(CreateSeparator(1));

                var channelLabel = new Label
                {
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // Spanning both rows centres the channel text vertically over the two lines of
                // column 2.
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, "_kanal");
                grid.Children.Add(channelLabel);

                var switchTypeLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
                // Both labels in column 2 use the same colour binding, so switch type and switch
                // function always share one colour.
                switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                Grid.SetRow(switchTypeLabel, 0);
                Grid.SetColumn(switchTypeLabel, 2);
                grid.Children.Add(switchTypeLabel);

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
                grid.Children.Add(switchFunctionLabel);

                var timeGrid = new Grid();
                Grid.SetRow(timeGrid, 0);
                Grid.SetColumn(timeGrid, 3);
                // The nested grid takes column 3 across both outer rows and stacks the start date
                // above the time and pulse values.
                Grid.SetRowSpan(timeGrid, 2);
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var startDateLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                // The "{0}" format only turns the bound value into its default string form.
                startDateLabel.SetBinding(Label.TextProperty, new Binding("_startDatum", stringFormat: "{0}"));
                Grid.SetRow(startDateLabel, 0);
                Grid.SetColumn(startDateLabel, 0);
                timeGrid.Children.Add(startDateLabel);

                // Switch time and pulse sit side by side in row 1 of the inner grid.
                var timeLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(timeLayout, 1);
                Grid.SetColumn(timeLayout, 0);

                var switchTimeLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    VerticalOptions = LayoutOptions.Center
                };
                switchTimeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
                timeLayout.Children.Add(switchTimeLabel);

                var pulseLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    VerticalOptions = LayoutOptions.Center
                };
                pulseLabel.SetBinding(Label.TextProperty, "_Impuls");
                timeLayout.Children.Add(pulseLabel);

                timeGrid.Children.Add(timeLayout);
                grid.Children.Add(timeGrid);

                var specialFunctionImage = new Image
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 30
                };
                Grid.SetRow(specialFunctionImage, 0);
                Grid.SetRowSpan(specialFunctionImage, 2);
                Grid.SetColumn(specialFunctionImage, 4);
                specialFunctionImage.SetBinding(Image.SourceProperty, "_SpecialFunctionImage");
                grid.Children.Add(specialFunctionImage);

                frame.Content = grid;
                backgroundLayout.Children.Add(frame);
                outerLayout.Children.Add(backgroundLayout);
                // The elements are nested as StackLayout with padding, then the coloured
                // StackLayout, then the Frame, then the grid.
                item.View = outerLayout;

                return item;
            });
        }

        /// <summary>
        /// Text and command paths resolve against the menu item's own BindingContext, which comes
        /// from SchaltzeitenEinträge, not from the row. The row item reaches the command only
        /// through CommandParameter.
        /// </summary>
        private MenuItem CreateContextAction(ViewCell item, string textPath, string commandPath, bool isDestructive)
        {
            var menuItem = new MenuItem();
            menuItem.SetBinding(MenuItem.TextProperty, textPath);
            // Without this binding the menu item would resolve textPath and commandPath against
            // the row item and not against the list's context.
            menuItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            menuItem.SetBinding(MenuItem.CommandProperty, commandPath);
            // Binding to the cell's BindingContext keeps the parameter current when the cell is
            // reused for another row.
            menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            menuItem.IsDestructive = isDestructive;
            return menuItem;
        }

        private static Label CreateSeparator(int row)
        {
            // The bar is transparent, so it never shows. It only gives the Auto-width column 1 a
            // fixed gap the width of one character.
            var separator = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(separator, row);
            Grid.SetColumn(separator, 1);
            return separator;
        }

        private IValueConverter GetColorConverter()
        {
            // Local resources win. A value under this key that is not an IValueConverter gives
            // null here, and the application resources are not checked in that case.
            if (Resources != null && Resources.TryGetValue("colorconverter", out var converter))
                return converter as IValueConverter;
            if (Application.Current != null && Application.Current.Resources.TryGetValue("colorconverter", out converter))
                return converter as IValueConverter;
            return null;
        }
	}
}
