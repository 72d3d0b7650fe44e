/*
 * Part of MultiCopyListView that watches the switch's CopyOnSwitchTimes collection and builds the
 * list's cell template in code. observeProperty subscribes the observer handler to ItemChanged,
 * which resets the bound MultiCopyViewModel to its non-editing state and unsubscribes once one
 * item is left. The _isObserving flag keeps the handler attached at most once. The template builds
 * one ViewCell per switch time, and FindResource supplies its color converter from the nearest
 * resource dictionary.
 */
using Save_n_carry.Models;
using Save_n_carry.Models.TemplateSelector;
using System;
using System.Linq;
using System.Reactive.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MultiCopyListView : ContentView
	{
        /// <summary>
        /// True while observer is attached to ItemChanged, so repeated observeProperty calls never
        /// add a second handler.
        /// </summary>
        private bool _isObserving;

        #region Observer

        private void observeProperty()
        {
            // Subscribes only when the collection already holds at least one entry; an empty list
            // leaves nothing attached.
            if (!_isObserving && this._Switch.CopyOnSwitchTimes.Value.Any())
            {
                this._Switch.CopyOnSwitchTimes.ItemChanged += observer;
                _isObserving = true;
            }
        }

        /// <summary>
        /// Assumes BindingContext is a MultiCopyViewModel; the as-casts give null otherwise and the
        /// property sets would throw.
        /// </summary>
        private void observer(object sender, EventArgs e)
        {
            (this.BindingContext as MultiCopyViewModel).IsEditing = false;
            (this.BindingContext as MultiCopyViewModel).IsNotEditing = true;
            // When exactly one item remains the handler detaches itself and clears the flag, so a
            // later observeProperty call can attach it again.
            if (this._Switch.CopyOnSwitchTimes.Value.Count == 1)
            {

                this._Switch.CopyOnSwitchTimes.ItemChanged -= observer;
               _isObserving = false;
            }


        }
        #endregion

        #region Item template

        private DataTemplate CreateSwitchTimeItemTemplate()
        {
            // The factory runs once per created cell, so the converter lookup and every binding
            // are made fresh for each row.
            return new DataTemplate(() =>
            {
                // Looked up when a cell is built, not when the template is made; a null result
                // leaves the color bindings without a converter.
                var colorConverter = FindResource("colorconverter") as IValueConverter;

                var cell = new ViewCell { StyleId = "Item" };
                var outerStack = new StackLayout { Padding = new Thickness(3) };
                var backgroundStack = new StackLayout();
                // The background color comes from the item's _SWTBackgrounColor value, passed
                // through the converter.
                backgroundStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Column layout: channel, a narrow separator column, the function name, and the
                // times; the two star columns split the remaining width 1:2, e.g. 300 units give
                // 100 and 200.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

                // The separators are transparent, so they only reserve the width of column 1 as a
                // gap between channel and function.
                var upperSeparator = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
                Grid.SetRow(upperSeparator, 0);
                Grid.SetColumn(upperSeparator, 1);
                grid.Children.Add(upperSeparator);

                var lowerSeparator = new Label { Text = "|", TextColor = Color.Transparent, VerticalOptions = LayoutOptions.Center };
                Grid.SetRow(lowerSeparator, 1);
                Grid.SetColumn(lowerSeparator, 1);
                grid.Children.Add(lowerSeparator);

                var channelLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0)
                };
                Grid.SetRow(channelLabel, 0);
                Grid.SetColumn(channelLabel, 0);
                // Spanning both rows centres the channel vertically across the two-line time
                // block.
                Grid.SetRowSpan(channelLabel, 2);
                channelLabel.SetBinding(Label.TextProperty, new Binding("_kanal"));
                grid.Children.Add(channelLabel);

                var functionLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.Center
                };
                functionLabel.SetBinding(Label.TextProperty, new Binding("_Schaltfunktion"));
                functionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
                Grid.SetRow(functionLabel, 0);
                Grid.SetColumn(functionLabel, 2);
                Grid.SetRowSpan(functionLabel, 2);
                grid.Children.Add(functionLabel);

                // Nested grid stacking weekdays above the switch time in column 3.
                var timeGrid = new Grid();
                Grid.SetRow(timeGrid, 0);
                Grid.SetColumn(timeGrid, 3);
                Grid.SetRowSpan(timeGrid, 2);
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var weekdaysLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
                weekdaysLabel.SetBinding(Label.TextProperty, new Binding("_wochentage"));
                Grid.SetRow(weekdaysLabel, 0);
                Grid.SetColumn(weekdaysLabel, 0);
                timeGrid.Children.Add(weekdaysLabel);

                var timeLabel = new Label { VerticalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Italic };
                timeLabel.SetBinding(Label.TextProperty, new Binding("_schaltzeit"));
                Grid.SetRow(timeLabel, 1);
                Grid.SetColumn(timeLabel, 0);
                timeGrid.Children.Add(timeLabel);

                grid.Children.Add(timeGrid);
                backgroundStack.Children.Add(grid);
                outerStack.Children.Add(backgroundStack);
                cell.View = outerStack;
                return cell;
            });
        }

        private object FindResource(string key)
        {
            object value;
            // Walks up from this view through its parents and returns the first dictionary hit, so
            // the nearest definition of a key wins.
            for (Element element = this; element != null; element = element.Parent)
            {
                var visualElement = element as VisualElement;
                if (visualElement != null && visualElement.Resources != null && visualElement.Resources.TryGetValue(key, out value))
                    return value;
            }
            // Falls back to application-wide resources when no ancestor defines the key.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // Null signals a missing key; callers must tolerate it.
            return null;
        }

        #endregion

    }
}
