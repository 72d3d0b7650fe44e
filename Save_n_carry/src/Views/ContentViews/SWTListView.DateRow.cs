/*
 * Builds in code the ViewCell shown for one entry of SWTListView. Each cell gets three
 * context-menu items whose text and command resolve on the BindingContext of SchaltzeitenEinträge,
 * while every command parameter is the cell's own entry, so one shared command learns which row
 * was acted on. The visible part nests a five-column Grid in a styled Frame inside a
 * background-coloured StackLayout, binding labels, colours, a column width and an image to the
 * entry.
 */
using Save_n_carry.Models;
using Save_n_carry.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    public partial class SWTListView : ContentView
    {
        /// <summary>
        /// The names registered here are the same strings the menu items below use as command
        /// paths; each defaults to null with BindingMode.TwoWay.
        /// </summary>
        public static BindableProperty DeleteItem_ClickProperty = BindableProperty.Create("DeleteItem_ClickCommand", typeof(IValueConverter), typeof(SWTListView), null, BindingMode.TwoWay, null);
        public static BindableProperty CopyItem_ClickProperty = BindableProperty.Create("CopyItem_ClickCommand", typeof(IValueConverter), typeof(SWTListView), null, BindingMode.TwoWay, null);
        public static BindableProperty MultiDeleteProperty = BindableProperty.Create("MultiDelete_ClickCommand", typeof(IValueConverter), typeof(SWTListView), null, BindingMode.TwoWay, null);

        /// <summary>
        /// Returns the cell typed as object; every call builds new controls and menu items, so no
        /// two rows share a view.
        /// </summary>
        private object LoadSchaltzeitItemTemplate()
        {
            var item = new ViewCell();

            // Looks in this view's own Resources first and only then in the application
            // dictionary, so a local entry overrides the global one. A value that is not an
            // IValueConverter makes the cast throw when the cell is built.
            var colorConverter = (IValueConverter)(Resources.TryGetValue("colorconverter", out var converter)
                ? converter
                : Application.Current.Resources["colorconverter"]);

            var deleteMenuItem = new MenuItem();
            deleteMenuItem.SetBinding(MenuItem.TextProperty, "DeleteText");
            // Rebinding BindingContext moves this menu item off the row entry onto the
            // BindingContext of SchaltzeitenEinträge, so the Text and Command paths resolve there,
            // not on the entry.
            deleteMenuItem.SetBinding(BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            deleteMenuItem.SetBinding(MenuItem.CommandProperty, "DeleteItem_ClickCommand");
            // The explicit source is the cell itself, so the parameter stays the row's entry even
            // though the menu item's own context was moved.
            deleteMenuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            deleteMenuItem.IsDestructive = true;
            item.ContextActions.Add(deleteMenuItem);

            var copyMenuItem = new MenuItem();
            copyMenuItem.SetBinding(MenuItem.TextProperty, "CopyText");
            copyMenuItem.SetBinding(BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            copyMenuItem.SetBinding(MenuItem.CommandProperty, "CopyItem_ClickCommand");
            copyMenuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            copyMenuItem.IsDestructive = false;
            item.ContextActions.Add(copyMenuItem);

            var multiDeleteMenuItem = new MenuItem();
            // This text path is "MultiDelete", unlike the ...Text paths of the other two items,
            // and it resolves on the same outer context.
            multiDeleteMenuItem.SetBinding(MenuItem.TextProperty, "MultiDelete");
            multiDeleteMenuItem.SetBinding(BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            multiDeleteMenuItem.SetBinding(MenuItem.CommandProperty, "MultiDelete_ClickCommand");
            multiDeleteMenuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            multiDeleteMenuItem.IsDestructive = false;
            item.ContextActions.Add(multiDeleteMenuItem);

            var outerLayout = new StackLayout { Padding = new Thickness(3) };

            var rowLayout = new StackLayout();
            // The row background comes from the entry's _SWTBackgrounColor through the looked-up
            // converter.
            rowLayout.SetBinding(BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

            var frame = new Frame();
            // SetDynamicResource keeps the style tied to its key, so replacing OEMFrameItemStyle
            // in resources later restyles rows already shown.
            frame.SetDynamicResource(StyleProperty, "OEMFrameItemStyle");

            // Column 0 (channel) and column 1 (spacer) are auto-sized. Columns 2 (type/function)
            // and 3 (dates) split the remaining width 1:2, and column 4 holds the image with a
            // bound width. For example, with 300 units left, column 2 gets 100 and column 3 gets
            // 200.
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            var specialFunctionColumn = new ColumnDefinition();
            // The width is bound per entry, so each row decides how much room its image column
            // takes.
            specialFunctionColumn.SetBinding(ColumnDefinition.WidthProperty, "SpecialFunctionColum");
            grid.ColumnDefinitions.Add(specialFunctionColumn);

            // A transparent "|" gives column 1 the width of one glyph as an invisible gap. One
            // such label per row keeps each auto row at least one line of text high.
            var separatorTop = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(separatorTop, 0);
            Grid.SetColumn(separatorTop, 1);
            grid.Children.Add(separatorTop);

            var separatorBottom = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(separatorBottom, 1);
            Grid.SetColumn(separatorBottom, 1);
            grid.Children.Add(separatorBottom);

            var channelLabel = new Label();
            Grid.SetRow(channelLabel, 0);
            Grid.SetColumn(channelLabel, 0);
            Grid.SetRowSpan(channelLabel, 2);
            channelLabel.SetBinding(Label.TextProperty, "_kanal");
            channelLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            channelLabel.VerticalOptions = LayoutOptions.Center;
            channelLabel.FontAttributes = FontAttributes.Bold;
            channelLabel.Margin = new Thickness(5, 0, 0, 0);
            grid.Children.Add(channelLabel);

            var switchTypeLabel = new Label();
            switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
            switchTypeLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            switchTypeLabel.VerticalOptions = LayoutOptions.Center;
            // Type and function both take _SWTColor through the same converter, so they share one
            // colour per entry.
            switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(switchTypeLabel, 0);
            Grid.SetColumn(switchTypeLabel, 2);
            grid.Children.Add(switchTypeLabel);

            var switchFunctionLabel = new Label();
            switchFunctionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
            switchFunctionLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            switchFunctionLabel.FontAttributes = FontAttributes.Bold;
            switchFunctionLabel.VerticalOptions = LayoutOptions.Center;
            switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
            Grid.SetRow(switchFunctionLabel, 1);
            Grid.SetColumn(switchFunctionLabel, 2);
            // Truncation keeps a long function text on one line ending in an ellipsis, so the row
            // keeps its height.
            switchFunctionLabel.LineBreakMode = LineBreakMode.TailTruncation;
            grid.Children.Add(switchFunctionLabel);

            // A nested 2x2 grid in column 3 spans both rows. Its left half shows start date over
            // start time, and its right half shows stop date over stop time, each half sized 1*.
            var dateGrid = new Grid();
            Grid.SetRow(dateGrid, 0);
            Grid.SetColumn(dateGrid, 3);
            Grid.SetRowSpan(dateGrid, 2);
            dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dateGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            dateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var startDateLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
            startDateLabel.SetBinding(Label.TextProperty, "_startDatum");
            Grid.SetRow(startDateLabel, 0);
            Grid.SetColumn(startDateLabel, 0);
            dateGrid.Children.Add(startDateLabel);

            var switchTimeLabel = new Label { FontAttributes = FontAttributes.Italic, VerticalOptions = LayoutOptions.Center };
            switchTimeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
            Grid.SetRow(switchTimeLabel, 1);
            Grid.SetColumn(switchTimeLabel, 0);
            dateGrid.Children.Add(switchTimeLabel);

            var stopDateLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
            stopDateLabel.SetBinding(Label.TextProperty, "_stopDatum");
            Grid.SetRow(stopDateLabel, 0);
            Grid.SetColumn(stopDateLabel, 1);
            dateGrid.Children.Add(stopDateLabel);

            var stopTimeLabel = new Label { FontAttributes = FontAttributes.Italic, VerticalOptions = LayoutOptions.Center };
            stopTimeLabel.SetBinding(Label.TextProperty, "_stopZeit");
            Grid.SetRow(stopTimeLabel, 1);
            Grid.SetColumn(stopTimeLabel, 1);
            dateGrid.Children.Add(stopTimeLabel);

            grid.Children.Add(dateGrid);

            // WidthRequest asks for 30 units, while the column holding the image takes its width
            // from SpecialFunctionColum.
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

            // The cell is assembled from the inside out: grid in frame, frame in the coloured row
            // layout, and that in the outer layout, whose 3-unit padding spaces rows apart.
            frame.Content = grid;
            rowLayout.Children.Add(frame);
            outerLayout.Children.Add(rowLayout);
            item.View = outerLayout;

            return item;
        }
    }
}
