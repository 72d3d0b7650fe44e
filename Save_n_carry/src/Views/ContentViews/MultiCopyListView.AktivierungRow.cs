/*
 * Builds the row cell for a list inside the partial MultiCopyListView in code: a ViewCell whose
 * nested grids show a channel label, two colored switch labels and a date and time block, each
 * bound to a property of the item the row displays. Text and background colors go through a value
 * converter looked up by key, first in the view's own resources and then in the application's.
 * LoadDataTemplate uses FindResource for that lookup and returns the finished cell as a plain
 * object.
 */
using Save_n_carry.Models.TemplateSelector;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	public partial class MultiCopyListView : ContentView
	{
        /// <summary>
        /// Looks the key up in this view's own dictionary first, so a local entry wins over an
        /// application-wide one; Resources is checked for null because a view may have no
        /// dictionary of its own.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Each call builds a completely new control tree, so no controls are shared between the
        /// cells it returns.
        /// </summary>
        private object LoadDataTemplate()
		{
            // The cast requires the resource under this key to implement IValueConverter; any
            // other kind of object throws InvalidCastException here.
            var colorConverter = (IValueConverter)FindResource("colorconverter");

            // This label is invisible but still measured, so it gives the Auto-sized column 1 its
            // width and leaves a gap between the channel and the switch labels.
            var separatorTop = new Label {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(separatorTop, 0);
            Grid.SetColumn(separatorTop, 1);

            var separatorBottom = new Label {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(separatorBottom, 1);
            Grid.SetColumn(separatorBottom, 1);

            var channelLabel = new Label {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(5, 0, 0, 0) };
            Grid.SetRow(channelLabel, 0);
            Grid.SetColumn(channelLabel, 0);
            // Spanning both rows keeps the channel vertically centered beside the two-line block
            // to its right.
            Grid.SetRowSpan(channelLabel, 2);
            channelLabel.SetBinding(Label.TextProperty, "_kanal");

            var switchTypeLabel = new Label {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center };
            switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
            // Both switch labels bind their text color to the same _SWTColor value, so they always
            // show in the same color.
            switchTypeLabel.SetBinding(Label.TextColorProperty, "_SWTColor", converter: colorConverter);
            Grid.SetRow(switchTypeLabel, 0);
            Grid.SetColumn(switchTypeLabel, 2);

            var switchFunctionLabel = new Label {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center };
            switchFunctionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
            switchFunctionLabel.SetBinding(Label.TextColorProperty, "_SWTColor", converter: colorConverter);
            Grid.SetRow(switchFunctionLabel, 1);
            Grid.SetColumn(switchFunctionLabel, 2);

            var startDateLabel = new Label {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic };
            // The "{0}" format only turns the bound value into its default string form.
            startDateLabel.SetBinding(Label.TextProperty, "_startDatum", stringFormat: "{0}");
            Grid.SetRow(startDateLabel, 0);
            Grid.SetColumn(startDateLabel, 0);

            var switchTimeLabel = new Label {
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.Center };
            switchTimeLabel.SetBinding(Label.TextProperty, "_schaltzeit");

            var pulseLabel = new Label {
                FontAttributes = FontAttributes.Italic,
                VerticalOptions = LayoutOptions.Center };
            pulseLabel.SetBinding(Label.TextProperty, "_Impuls");

            // Puts switch time and pulse side by side in the second row of the date block.
            var timeLayout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                Children = { switchTimeLabel, pulseLabel } };
            Grid.SetRow(timeLayout, 1);
            Grid.SetColumn(timeLayout, 0);

            var dateGrid = new Grid {
                RowDefinitions = {
                    new RowDefinition() { Height = GridLength.Auto },
                    new RowDefinition() { Height = GridLength.Auto } },
                ColumnDefinitions = {
                    new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) } } };
            Grid.SetRow(dateGrid, 0);
            Grid.SetColumn(dateGrid, 3);
            Grid.SetRowSpan(dateGrid, 2);
            dateGrid.Children.Add(startDateLabel);
            dateGrid.Children.Add(timeLayout);

            // Columns 0 and 1 take only what their content needs, and the rest is split 1:2 by the
            // star widths; for example, 300 units left over give 100 to the switch labels and 200
            // to the date block.
            var itemGrid = new Grid {
                RowDefinitions = {
                    new RowDefinition() { Height = GridLength.Auto },
                    new RowDefinition() { Height = GridLength.Auto } },
                ColumnDefinitions = {
                    new ColumnDefinition() { Width = GridLength.Auto },
                    new ColumnDefinition() { Width = GridLength.Auto },
                    new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition() { Width = new GridLength(2, GridUnitType.Star) } } };
            // Each child's position comes from the row and column set on it earlier, so the order
            // of these calls only decides which child is drawn on top.
            itemGrid.Children.Add(separatorTop);
            itemGrid.Children.Add(separatorBottom);
            itemGrid.Children.Add(channelLabel);
            itemGrid.Children.Add(switchTypeLabel);
            itemGrid.Children.Add(switchFunctionLabel);
            itemGrid.Children.Add(dateGrid);

            var backgroundLayout = new StackLayout {
                Children = { itemGrid } };
            // The binding path must match the item's property name exactly as it is written here,
            // or the background stays unset.
            backgroundLayout.SetBinding(VisualElement.BackgroundColorProperty, "_SWTBackgrounColor", converter: colorConverter);

            // The 3-unit padding on every side leaves a border around the colored background, so
            // two neighbouring rows are 6 units apart.
            ViewCell cell = new ViewCell
            {
                StyleId = "Item",
                View = new StackLayout
                {
                    Padding = new Thickness(3),
                    Children = { backgroundLayout }
                }
            };

            return cell;
        }
    }
}
