/*
 * Builds, in code, the ViewCell that serves as one row of a schedule list: a padded, colour-backed
 * frame around a five-column grid showing channel, switch type and function, start and stop
 * date-time, and a special-function image, plus delete, copy and multi-delete context actions. Row
 * labels bind to the row's data item, while the menu items are redirected to the BindingContext of
 * SchaltzeitenEinträge so their text and commands resolve there. Colour bindings get their
 * converter from FindConverter, which checks this view's resources before the application's.
 */
using System;
using Save_n_carry.Models;
using Save_n_carry.Models.Converter;
using Save_n_carry.Models.TemplateSelector;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\ContentViews\\SWTListView.xaml")]
    public partial class SWTListView : ContentView
    {
        public SWTListView()
        {
            InitializeComponent();
        }

        public void Test(object sender, EventArgs e)
        {
            var Test = sender;
        }

        /// <summary>
        /// Returns object rather than ViewCell so it fits DataTemplate's Func&lt;object&gt;
        /// constructor; each call builds a fresh, independent cell tree, so no controls are shared
        /// between rows.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var item = new ViewCell();
            item.StyleId = "Item";

            // Context actions
            var deleteItem = new MenuItem();
            deleteItem.SetBinding(MenuItem.TextProperty, new Binding("DeleteText"));
            // Redirecting the menu item's BindingContext to the BindingContext of
            // SchaltzeitenEinträge makes the DeleteText and DeleteItem_ClickCommand bindings
            // resolve against that object instead of the row item.
            deleteItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            deleteItem.SetBinding(MenuItem.CommandProperty, new Binding("DeleteItem_ClickCommand"));
            // Because the menu item's own context was redirected, the row's data item has to be
            // fetched explicitly from the cell's BindingContext to reach the command as its
            // parameter.
            deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            // Only the delete action is flagged destructive; copy and multi-delete below use the
            // same binding pattern with IsDestructive false.
            deleteItem.IsDestructive = true;
            item.ContextActions.Add(deleteItem);

            var copyItem = new MenuItem();
            copyItem.SetBinding(MenuItem.TextProperty, new Binding("CopyText"));
            copyItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            copyItem.SetBinding(MenuItem.CommandProperty, new Binding("CopyItem_ClickCommand"));
            copyItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            copyItem.IsDestructive = false;
            item.ContextActions.Add(copyItem);

            var multiDeleteItem = new MenuItem();
            multiDeleteItem.SetBinding(MenuItem.TextProperty, new Binding("MultiDelete"));
            multiDeleteItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
            multiDeleteItem.SetBinding(MenuItem.CommandProperty, new Binding("MultiDelete_ClickCommand"));
            multiDeleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
            multiDeleteItem.IsDestructive = false;
            item.ContextActions.Add(multiDeleteItem);

            var outerStack = new StackLayout { Padding = new Thickness(3) };

            var backgroundStack = new StackLayout();
            // The path spelling must match the bound property exactly. If FindConverter finds no
            // "colorconverter" it returns null and the binding passes the raw value through.
            backgroundStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: FindConverter("colorconverter")));

            var frame = new Frame();
            // A dynamic resource, unlike a static lookup, re-applies the style if the
            // "OEMFrameItemStyle" resource is replaced at runtime.
            frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Columns 2 and 3 split the width left after the two auto columns in a 1:2 ratio. With
            // 300 units left and column 4 fixed by its binding, they get 100 and 200.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            // A new ColumnDefinition defaults to a 1-star width, so until SpecialFunctionColum
            // supplies a value this column takes a third star share. With 300 units left, columns
            // 2, 3 and 4 would get 75, 150 and 75.
            var specialFunctionColumn = new ColumnDefinition();
            specialFunctionColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("SpecialFunctionColum"));
            grid.ColumnDefinitions.Add(specialFunctionColumn);

            // The transparent "|" is invisible but gives auto column 1 a non-zero width and a
            // text-height first row. Its twin below does the same for the second row.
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

            // Spanning both rows with vertical centering keeps the channel number in the middle of
            // the two-line row.
            var channelLabel = new Label();
            Grid.SetRow(channelLabel, 0);
            Grid.SetColumn(channelLabel, 0);
            Grid.SetRowSpan(channelLabel, 2);
            channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
            channelLabel.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            channelLabel.VerticalOptions = LayoutOptions.Center;
            channelLabel.FontAttributes = FontAttributes.Bold;
            channelLabel.Margin = new Thickness(5, 0, 0, 0);
            grid.Children.Add(channelLabel);

            var switchTypeLabel = new Label();
            switchTypeLabel.SetBinding(Label.TextProperty, new Binding("_Schalttyp"));
            switchTypeLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            switchTypeLabel.FontAttributes = FontAttributes.Bold;
            switchTypeLabel.VerticalOptions = LayoutOptions.Center;
            // Type and function labels share the same colour binding and converter, so both rows
            // of column 2 always take the same text colour.
            switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: FindConverter("colorconverter")));
            Grid.SetRow(switchTypeLabel, 0);
            Grid.SetColumn(switchTypeLabel, 2);
            grid.Children.Add(switchTypeLabel);

            var switchFunctionLabel = new Label();
            switchFunctionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
            switchFunctionLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            switchFunctionLabel.FontAttributes = FontAttributes.Bold;
            switchFunctionLabel.VerticalOptions = LayoutOptions.Center;
            switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: FindConverter("colorconverter")));
            Grid.SetRow(switchFunctionLabel, 1);
            Grid.SetColumn(switchFunctionLabel, 2);
            grid.Children.Add(switchFunctionLabel);

            // The nested grid in column 3 spans both outer rows and stacks the start line above
            // the stop line in its own two auto rows.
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
            var startDateLabel = new Label();
            startDateLabel.SetBinding(Label.TextProperty, new Binding("_startDatum"));
            startDateLabel.VerticalOptions = LayoutOptions.Center;
            startDateLabel.FontAttributes = FontAttributes.Italic;
            startStack.Children.Add(startDateLabel);
            var startTimeLabel = new Label();
            // The format wraps the time and appends a dash. A value of 08:00 shows as "(08:00) -"
            // after the start date, and the stop line uses "({0})" with no dash.
            startTimeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit", stringFormat: "({0}) -"));
            startTimeLabel.FontAttributes = FontAttributes.Italic;
            startStack.Children.Add(startTimeLabel);
            timeGrid.Children.Add(startStack);

            var stopStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(stopStack, 1);
            Grid.SetColumn(stopStack, 0);
            var stopDateLabel = new Label();
            stopDateLabel.SetBinding(Label.TextProperty, new Binding("_stopDatum"));
            stopDateLabel.VerticalOptions = LayoutOptions.Center;
            stopDateLabel.FontAttributes = FontAttributes.Italic;
            stopStack.Children.Add(stopDateLabel);
            var stopTimeLabel = new Label();
            stopTimeLabel.SetBinding(Label.TextProperty, new Binding("_stopZeit", stringFormat: "({0})"));
            stopTimeLabel.FontAttributes = FontAttributes.Italic;
            stopStack.Children.Add(stopTimeLabel);
            timeGrid.Children.Add(stopStack);

            grid.Children.Add(timeGrid);

            var specialFunctionImage = new Image();
            Grid.SetRow(specialFunctionImage, 0);
            Grid.SetRowSpan(specialFunctionImage, 2);
            Grid.SetColumn(specialFunctionImage, 4);
            specialFunctionImage.HorizontalOptions = LayoutOptions.Center;
            specialFunctionImage.VerticalOptions = LayoutOptions.Center;
            // A fixed 30-unit request keeps the image from stretching, whatever width the bound
            // column provides.
            specialFunctionImage.WidthRequest = 30;
            specialFunctionImage.SetBinding(Image.SourceProperty, new Binding("_SpecialFunctionImage"));
            grid.Children.Add(specialFunctionImage);

            // Nesting order is outer stack, then coloured stack, then frame, then grid. The outer
            // stack's 3-unit padding leaves a gap around the coloured background so neighbouring
            // rows' colours do not touch.
            frame.Content = grid;
            backgroundStack.Children.Add(frame);
            outerStack.Children.Add(backgroundStack);
            item.View = outerStack;

            return item;
        }

        /// <summary>
        /// Searches this view's resources first, so a local converter overrides an application-wide
        /// one with the same key. It returns null when the key is in neither dictionary or when the
        /// stored value is not an IValueConverter, because the as cast yields null.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as IValueConverter;
            return null;
        }
    }
}
