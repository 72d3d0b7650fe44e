/*
 * Builds in code the list cell for one switch entry. The cell shows a channel, the switch type and
 * function, and the weekdays and switch time. FindStaticResource looks up the color converter,
 * checking the view's own resources before the application's. CreateSwitchItemCell then wires that
 * converter into the color bindings. Every label binds by property name to the cell's binding
 * context, so the cell shows data only once a context with those properties is set on it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using AppLanguages;

using Save_n_carry.ViewModels;
using Save_n_carry.Models;
using Save_n_carry.Models.TemplateSelector;

namespace Save_n_carry.Views.ContentViews
{
    public partial class MultiCopyListView : ContentView

    {
        /// <summary>
        /// Returns the resource stored under key from the view's own dictionary first, so a local
        /// entry hides a global one with the same key. It returns null when neither dictionary has
        /// the key or neither dictionary exists.
        /// </summary>
        private object FindStaticResource( string key )
        {
            object value;
            if ( Resources != null && Resources.TryGetValue( key, out value ) )
                return value;
            if ( Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue( key, out value ) )
                return value;
            return null;
        }

        private ViewCell CreateSwitchItemCell()
        {
            // The as cast gives null when the key is missing or the resource is not an
            // IValueConverter. The bindings below then have no converter and pass the raw property
            // value straight to the color properties.
            var colorConverter = FindStaticResource( "colorconverter" ) as IValueConverter;

            var cell = new ViewCell { StyleId = "Item" };

            var outerLayout = new StackLayout { Padding = new Thickness( 3 ) };

            var backgroundLayout = new StackLayout();
            // The background color is bound on this inner layout, so the 3-unit padding of the
            // outer layout is not painted by this binding.
            backgroundLayout.SetBinding( VisualElement.BackgroundColorProperty, new Binding( "_SWTBackgrounColor", converter: colorConverter ) );

            var grid = new Grid();
            // The grid has two auto-height rows and four columns: channel, spacer, type and
            // function text, and the time block. The two star columns split the width left after
            // the auto columns one to two, so 300 units left over give 100 and 200.
            grid.RowDefinitions.Add( new RowDefinition { Height = GridLength.Auto } );
            grid.RowDefinitions.Add( new RowDefinition { Height = GridLength.Auto } );
            grid.ColumnDefinitions.Add( new ColumnDefinition { Width = GridLength.Auto } );
            grid.ColumnDefinitions.Add( new ColumnDefinition { Width = GridLength.Auto } );
            grid.ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( 1, GridUnitType.Star ) } );
            grid.ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( 2, GridUnitType.Star ) } );

            // The pipe is drawn in transparent color, so it only reserves a gap in column 1.
            // Having one pipe per row keeps each row at least one text line high.
            var separatorTop = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow( separatorTop, 0 );
            Grid.SetColumn( separatorTop, 1 );
            grid.Children.Add( separatorTop );

            var separatorBottom = new Label
            {
                Text = "|",
                TextColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow( separatorBottom, 1 );
            Grid.SetColumn( separatorBottom, 1 );
            grid.Children.Add( separatorBottom );

            var channelLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness( 5, 0, 0, 0 )
            };
            Grid.SetRow( channelLabel, 0 );
            Grid.SetColumn( channelLabel, 0 );
            // Spanning both rows centers the channel vertically against the two text lines beside
            // it.
            Grid.SetRowSpan( channelLabel, 2 );
            channelLabel.SetBinding( Label.TextProperty, new Binding( "_kanal" ) );
            grid.Children.Add( channelLabel );

            var switchTypeLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchTypeLabel.SetBinding( Label.TextProperty, new Binding( "_Schalttyp" ) );
            // Type and function text share one color binding and the same converter as the
            // background, so both lines always change color together.
            switchTypeLabel.SetBinding( Label.TextColorProperty, new Binding( "_SWTColor", converter: colorConverter ) );
            Grid.SetRow( switchTypeLabel, 0 );
            Grid.SetColumn( switchTypeLabel, 2 );
            grid.Children.Add( switchTypeLabel );

            var switchFunctionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            switchFunctionLabel.SetBinding( Label.TextProperty, new Binding( "_Schaltfunktion" ) );
            switchFunctionLabel.SetBinding( Label.TextColorProperty, new Binding( "_SWTColor", converter: colorConverter ) );
            Grid.SetRow( switchFunctionLabel, 1 );
            Grid.SetColumn( switchFunctionLabel, 2 );
            grid.Children.Add( switchFunctionLabel );

            // This single-column nested grid stacks the weekdays over the switch time inside
            // column 3, spanning both outer rows.
            var timeGrid = new Grid();
            Grid.SetRow( timeGrid, 0 );
            Grid.SetColumn( timeGrid, 3 );
            Grid.SetRowSpan( timeGrid, 2 );
            timeGrid.RowDefinitions.Add( new RowDefinition { Height = GridLength.Auto } );
            timeGrid.RowDefinitions.Add( new RowDefinition { Height = GridLength.Auto } );
            timeGrid.ColumnDefinitions.Add( new ColumnDefinition { Width = new GridLength( 1, GridUnitType.Star ) } );

            var weekdaysLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            weekdaysLabel.SetBinding( Label.TextProperty, new Binding( "_wochentage" ) );
            Grid.SetRow( weekdaysLabel, 0 );
            Grid.SetColumn( weekdaysLabel, 0 );
            timeGrid.Children.Add( weekdaysLabel );

            var switchTimeLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Italic
            };
            switchTimeLabel.SetBinding( Label.TextProperty, new Binding( "_schaltzeit" ) );
            Grid.SetRow( switchTimeLabel, 1 );
            Grid.SetColumn( switchTimeLabel, 0 );
            timeGrid.Children.Add( switchTimeLabel );

            // The row, column and span were attached to timeGrid before its children were filled,
            // and the outer grid reads them when timeGrid is added here.
            grid.Children.Add( timeGrid );

            backgroundLayout.Children.Add( grid );
            outerLayout.Children.Add( backgroundLayout );
            // The nesting order is cell, padded outer layout, colored layout, grid; the returned
            // cell has no binding context yet.
            cell.View = outerLayout;

            return cell;
        }
    }
}
