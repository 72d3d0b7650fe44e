/*
 * Builds the DataTemplate used for each selected entry in the list. Each created cell nests a
 * padded outer StackLayout, a background StackLayout and a four-column grid whose labels bind to
 * properties of the entry's binding context. A color converter is looked up in the view's
 * resources first, then in the application's. It is shared by the row background binding and the
 * text color binding of the function label.
 */
using Xamarin.Forms;


namespace Save_n_carry.Views.ContentViews
{
    
    public partial class SelectedMultiCopyItemListView : ContentView    {
        /// <summary>
        /// Erstellt die Vorlage für einen ausgewählten Eintrag.
        /// </summary>
        private DataTemplate CreateItemTemplate()
        {
            // The factory runs each time a new cell is needed, so every cell gets its own controls
            // and its own converter lookup.
            DataTemplate template = new DataTemplate(() => {
                IValueConverter colorConverter = FindColorConverter();

                StackLayout grid = new StackLayout()
                {
                    Padding = new Thickness(3)
                };

                StackLayout border = new StackLayout();
                // The whole row's background follows _SWTBackgrounColor through the looked-up
                // converter.
                border.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

                Grid grid_2 = new Grid();
                // Two auto-height rows hold a two-line entry.
                grid_2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid_2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Columns are channel (auto), spacer (auto), type/function (1 star) and date/time
                // (2 stars). With 300 units left after the auto columns, column 2 gets 100 and
                // column 3 gets 200.
                grid_2.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid_2.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid_2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid_2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // A transparent "|" in each row of column 1 gives that auto column a character's
                // width, so it works as an invisible gap between the channel and the type column.
                Label label_2 = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                // Children.Add takes column first, then row: column 1, row 0.
                grid_2.Children.Add(label_2, 1, 0);

                Label label_3 = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                grid_2.Children.Add(label_3, 1, 1);

                Label label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                label.SetBinding(Label.TextProperty, new Binding("_kanal"));
                // Spanning both rows keeps the channel text vertically centred against the
                // two-line entry.
                Grid.SetRowSpan(label, 2);
                grid_2.Children.Add(label, 0, 0);

                Label label_4 = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                label_4.SetBinding(Label.TextProperty, new Binding("_Schalttyp"));
                grid_2.Children.Add(label_4, 2, 0);

                Label label2 = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                label2.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
                // The function text takes its color from _SWTColor via the same converter as the
                // background.
                label2.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                grid_2.Children.Add(label2, 2, 1);

                Grid grid2 = new Grid();
                grid2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid2.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // The nested grid spans both outer rows and stacks start date above switch time in
                // column 3.
                Grid.SetRowSpan(grid2, 2);

                Label label3 = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Italic
                };
                label3.SetBinding(Label.TextProperty, new Binding("_startDatum"));

                Label label4 = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    VerticalOptions = LayoutOptions.Center
                };
                label4.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));

                grid2.Children.Add(label3, 0, 0);
                grid2.Children.Add(label4, 0, 1);

                // Column 3, row 0; the row span set earlier stretches it over row 1.
                grid_2.Children.Add(grid2, 3, 0);

                border.Children.Add(grid_2);
                grid.Children.Add(border);

                // Each cell is tagged with StyleId "Item".
                var viewCell = new ViewCell
                {
                    StyleId = "Item",
                    View = grid
                };

                return viewCell;
            });

            return template;
        }

        private IValueConverter FindColorConverter()
        {
            // The view's own resources take precedence. If the key exists but holds no
            // IValueConverter, the cast yields null and the application resources are not
            // consulted.
            if (Resources != null && Resources.TryGetValue("colorconverter", out object converter))
            {
                return converter as IValueConverter;
            }

            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("colorconverter", out object appConverter))
            {
                return appConverter as IValueConverter;
            }

            // If neither lookup succeeds, both bindings are created with a null converter.
            return null;
        }
    }
}
