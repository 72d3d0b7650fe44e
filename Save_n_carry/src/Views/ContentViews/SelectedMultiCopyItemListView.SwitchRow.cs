/*
 * Builds, in code, the row template for switch items in this list view: a cell whose padded stack
 * holds a four-column grid with the channel, the switch type and function, and the weekdays and
 * switch time. Each label's text is bound to a property path on the row's binding context, and the
 * two colour bindings pass through the converter that FindColorConverter returns. Each helper
 * method returns a label already placed in its grid row and column, so the template only has to
 * add it to the grid.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.TemplateSelector;
using Xamarin.Forms.Internals;

namespace Save_n_carry.Views.ContentViews
{
    [XamlFilePath("Views\\ContentViews\\SelectedMultiCopyItemListView.xaml")]
    public partial class SelectedMultiCopyItemListView : global::Xamarin.Forms.ContentView
    {
        private DataTemplate CreateSwitchItemTemplate()
        {
            // The lambda runs each time the template is used to make a cell, so every row gets its
            // own views and bindings.
            return new DataTemplate(() =>
            {
                var item = new ViewCell { StyleId = "Item" };

                var outerStack = new StackLayout { Padding = new Thickness(3) };

                var innerStack = new StackLayout();
                // The background colour is set on the inner stack, so the outer stack's 3-unit
                // padding is left uncoloured around it.
                innerStack.SetBinding(VisualElement.BackgroundColorProperty,
                    new Binding("_SWTBackgrounColor", converter: FindColorConverter()));

                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                // Columns 0 and 1 take only their content's width. Of the width that remains,
                // column 2 gets one share and column 3 gets two, so 300 units of free width split
                // into 100 and 200.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // Column 1 shows nothing visible. Its two transparent bars still give the
                // auto-sized column a width, which leaves a gap between the channel and the switch
                // labels.
                grid.Children.Add(CreateSeparatorLabel(0));
                grid.Children.Add(CreateSeparatorLabel(1));

                var channelLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                channelLabel.SetBinding(Label.TextProperty, "_kanal");
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // Spanning both rows lets the channel label centre vertically against the two
                // switch labels beside it.
                Grid.SetRowSpan(channelLabel, 2);
                grid.Children.Add(channelLabel);

                grid.Children.Add(CreateSwitchLabel("_Schalttyp", 0));
                grid.Children.Add(CreateSwitchLabel("_Schaltfunktion", 1));

                // The nested grid spans both outer rows in column 3 and stacks the weekdays above
                // the switch time in its single column.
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

                grid.Children.Add(timeGrid);
                innerStack.Children.Add(grid);
                outerStack.Children.Add(innerStack);
                item.View = outerStack;

                return item;
            });
        }

        private static Label CreateSeparatorLabel(int row)
        {
            var label = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 1);
            return label;
        }

        /// <summary>
        /// Puts the label in column 2 at the given row. CenterAndExpand centres the text within
        /// that star-sized column.
        /// </summary>
        private Label CreateSwitchLabel(string path, int row)
        {
            var label = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            label.SetBinding(Label.TextProperty, path);
            // Both switch labels take their text colour from _SWTColor, which is separate from the
            // background bound on the inner stack.
            label.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: FindColorConverter()));
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 2);
            return label;
        }
    }
}
