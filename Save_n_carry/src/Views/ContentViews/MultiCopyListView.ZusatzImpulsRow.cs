/*
 * Builds the row template for a list: each row is a ViewCell whose view is a padded StackLayout
 * around a colored background layout that holds a two-row grid of labels. Every label takes its
 * text or color from a binding to a property of the row's item, so the rows show item values
 * without code-behind. The lambda passed to the DataTemplate creates a new set of controls for
 * each cell, so no control is shared between rows.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models;

namespace Save_n_carry.Views.ContentViews
{
    public partial class MultiCopyListView : ContentView
    {

        #region Methods

        private DataTemplate CreateItemTemplate()
        {
            // Xamarin.Forms runs this lambda whenever the list needs another cell, which is why
            // every control is created inside it rather than once in the method.
            return new DataTemplate(() =>
            {
                var cell = new ViewCell { StyleId = "Item" };

                // A padding of 3 on every side leaves a gap around the colored background, so
                // neighbouring rows stay visibly apart.
                var outerLayout = new StackLayout { Padding = new Thickness(3) };

                var backgroundLayout = new StackLayout();
                // The whole row is tinted from the item's _SWTBackgrounColor value, which passes
                // through the converter returned by GetColorConverter.
                backgroundLayout.SetBinding(VisualElement.BackgroundColorProperty,
                    new Binding("_SWTBackgrounColor", converter: GetColorConverter()));

                // Column 0 holds the channel and column 1 the separators, and both size to their
                // content. Columns 2 and 3 split the rest 1:2, so with 300 units left, column 2
                // gets 100 and column 3 gets 200.
                var mainGrid = new Grid();
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // The separator is a transparent "|" label, so it draws nothing but gives column 1
                // the width of one character as spacing between the channel and the switch labels.
                var upperSeparator = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(upperSeparator, 0);
                Grid.SetColumn(upperSeparator, 1);
                mainGrid.Children.Add(upperSeparator);

                // A second separator in row 1 keeps that spacing the same in the lower row.
                var lowerSeparator = new Label
                {
                    Text = "|",
                    TextColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(lowerSeparator, 1);
                Grid.SetColumn(lowerSeparator, 1);
                mainGrid.Children.Add(lowerSeparator);

                var channelLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // The channel label spans both rows, so it is centered against the two stacked
                // labels to its right.
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
                mainGrid.Children.Add(channelLabel);

                var switchTypeLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                switchTypeLabel.SetBinding(Label.TextProperty, new Binding("_Schalttyp"));
                // The switch type and switch function labels both bind _SWTColor, so they always
                // share a color.
                switchTypeLabel.SetBinding(Label.TextColorProperty,
                    new Binding("_SWTColor", converter: GetColorConverter()));
                Grid.SetRow(switchTypeLabel, 0);
                Grid.SetColumn(switchTypeLabel, 2);
                mainGrid.Children.Add(switchTypeLabel);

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
                mainGrid.Children.Add(switchFunctionLabel);

                // This nested grid spans both rows of column 3 and stacks the weekdays above the
                // time and pulse.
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
                // The "{0}" format only shows the bound value's default string form, so a
                // non-string _wochentage is still displayed as text.
                weekdaysLabel.SetBinding(Label.TextProperty, new Binding("_wochentage", stringFormat: "{0}"));
                Grid.SetRow(weekdaysLabel, 0);
                Grid.SetColumn(weekdaysLabel, 0);
                timeGrid.Children.Add(weekdaysLabel);

                // Switch time and pulse sit side by side in the lower row of the nested grid.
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

                // Children are attached from the inside out, and the finished outer layout becomes
                // the cell's view. The grid positions come from the Row and Column values set
                // earlier, so the order of adding does not change the layout.
                timeGrid.Children.Add(timeLayout);
                mainGrid.Children.Add(timeGrid);
                backgroundLayout.Children.Add(mainGrid);
                outerLayout.Children.Add(backgroundLayout);
                cell.View = outerLayout;

                return cell;
            });
        }

        #endregion

    }
}
