/*
 * Builds a list row cell in code: a padded outer stack wraps a colored stack, which holds a
 * two-row, four-column grid of labels. Each label binds by property name to the row's binding
 * context. Every color binding goes through one converter, which GetColorConverter looks up under
 * the "colorconverter" key when the template is built.
 */
using Save_n_carry.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfCalendar.XForms;
using Save_n_carry.ViewModels;
using Rg.Plugins.Popup.Extensions;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListView : ContentView
    {
        #region [--- Public Property ---]
        #endregion

        #region [--- Init ---]
        public MultiCopyListView()
        {
            // InitializeComponent loads the compiled XAML, so any resources it declares are in
            // place before GetColorConverter reads Resources.
            InitializeComponent();
        }
        #endregion

        #region [--- Public Methods ---]
        #endregion

        #region [--- Private Methods ---]
        /// <summary>
        /// Returns object so it matches the loader signature the DataTemplate constructor takes;
        /// each call builds a new cell tree that is not shared with other rows.
        /// </summary>
        private object LoadItemTemplate()
        {
            var itemCell = new ViewCell { StyleId = "Item" };

            var outerStack = new StackLayout { Padding = new Thickness(3) };

            var colorStack = new StackLayout();
            // With a null converter the binding passes the source value to BackgroundColor
            // unchanged.
            colorStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: GetColorConverter()));

            var grid = new Grid();
            // Two Auto rows size to their content. Columns 0 and 1 are Auto, and columns 2 and 3
            // split the remaining width 1:2, so 300 spare units become 100 and 200.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            // The transparent pipe labels occupy column 1 in both rows, giving that Auto column
            // the width of one character as invisible spacing.
            var separatorTop = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            grid.Children.Add(separatorTop, 1, 0);

            var separatorBottom = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
            grid.Children.Add(separatorBottom, 1, 1);

            var channelLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0)
            };
            channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
            channelLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTLabelBackgrounColor", converter: GetColorConverter()));
            // Column 0 spanning both rows keeps the channel centered across the full row height.
            grid.Children.Add(channelLabel, 0, 0);
            Grid.SetRowSpan(channelLabel, 2);

            var switchTypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchTypeLabel.SetBinding(Label.TextProperty, new Binding("_Schalttyp"));
            // The switch type and switch function labels share the _SWTColor text color, so one
            // source value colors both lines.
            switchTypeLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: GetColorConverter()));
            grid.Children.Add(switchTypeLabel, 2, 0);

            var switchFunctionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchFunctionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
            switchFunctionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: GetColorConverter()));
            grid.Children.Add(switchFunctionLabel, 2, 1);

            // A nested one-column grid stacks the start date above the switch time, and both stay
            // within column 3.
            var timeGrid = new Grid();
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var startDateLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            startDateLabel.SetBinding(Label.TextProperty, new Binding("_startDatum"));
            timeGrid.Children.Add(startDateLabel, 0, 0);

            var switchTimeLabel = new Label
            {
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.Center
            };
            switchTimeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));
            timeGrid.Children.Add(switchTimeLabel, 0, 1);

            grid.Children.Add(timeGrid, 3, 0);
            // Spanning both rows lets the time pair line up beside the two lines in column 2.
            Grid.SetRowSpan(timeGrid, 2);

            colorStack.Children.Add(grid);
            outerStack.Children.Add(colorStack);
            itemCell.View = outerStack;

            return itemCell;
        }

        private IValueConverter GetColorConverter()
        {
            // The view's own resources are searched first. A hit whose value is not an
            // IValueConverter yields null from the cast and ends the search without checking the
            // application resources.
            if (Resources != null && Resources.TryGetValue("colorconverter", out var value))
                return value as IValueConverter;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("colorconverter", out value))
                return value as IValueConverter;

            // Returning null leaves every color binding with no conversion.
            return null;
        }
        #endregion

        #region [--- Event received ---]
        #endregion
    }
}
