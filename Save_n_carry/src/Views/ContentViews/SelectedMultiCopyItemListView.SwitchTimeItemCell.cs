/*
 * Builds in code the list cell for one switch-time item: a bold channel label on the left, a bold
 * switching-function label whose color comes from a converter, and a small two-row block with
 * weekdays above the switch time. Every label binds by property name to the cell's binding
 * context, so the cell shows data only once an item is set as that context. The color converter is
 * looked up once per cell, first in the view's own resources and then in the application's.
 */
using Save_n_carry.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedMultiCopyItemListView : ContentView
    {

	public SelectedMultiCopyItemListView ()
	{
		InitializeComponent ();
	}

	/// <summary>
	/// Prefers the view's own "colorconverter" resource over the application-wide one. A resource
	/// that is not an IValueConverter makes the cast throw.
	/// </summary>
	private IValueConverter FindColorConverter ()
	{
		if (Resources != null && Resources.TryGetValue ("colorconverter", out object converter))
			return (IValueConverter)converter;
		return (IValueConverter)Application.Current.Resources["colorconverter"];
	}

	private ViewCell CreateSwitchTimeItemCell ()
	{
		var colorConverter = FindColorConverter ();

		// Four columns: two Auto columns, then the remaining width is split 1:2 between the
		// function label and the time block. For example, 300 units left over gives 100 and 200.
		var itemGrid = new Grid ();
		itemGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
		itemGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
		itemGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
		itemGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
		itemGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
		itemGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (2, GridUnitType.Star) });

		// These transparent "|" labels give column 1 a fixed width and keep each Auto row at least
		// one text line high, even when the bound texts are empty.
		var upperSeparator = new Label
		{
			Text = "|",
			TextColor = Color.Transparent,
			VerticalOptions = LayoutOptions.Center
		};
		Grid.SetRow (upperSeparator, 0);
		Grid.SetColumn (upperSeparator, 1);
		itemGrid.Children.Add (upperSeparator);

		var lowerSeparator = new Label
		{
			Text = "|",
			TextColor = Color.Transparent,
			VerticalOptions = LayoutOptions.Center
		};
		Grid.SetRow (lowerSeparator, 1);
		Grid.SetColumn (lowerSeparator, 1);
		itemGrid.Children.Add (lowerSeparator);

		var channelLabel = new Label
		{
			VerticalOptions = LayoutOptions.Center,
			FontAttributes = FontAttributes.Bold,
			Margin = new Thickness (5, 0, 0, 0)
		};
		Grid.SetRow (channelLabel, 0);
		Grid.SetColumn (channelLabel, 0);
		// Spanning both rows centers the channel vertically against the two-line time block.
		Grid.SetRowSpan (channelLabel, 2);
		channelLabel.SetBinding (Label.TextProperty, "_kanal");
		itemGrid.Children.Add (channelLabel);

		var functionLabel = new Label
		{
			HorizontalOptions = LayoutOptions.CenterAndExpand,
			FontAttributes = FontAttributes.Bold,
			VerticalOptions = LayoutOptions.Center
		};
		functionLabel.SetBinding (Label.TextProperty, "_Schaltfunktion");
		functionLabel.SetBinding (Label.TextColorProperty, new Binding ("_SWTColor", converter: colorConverter));
		Grid.SetRow (functionLabel, 0);
		Grid.SetColumn (functionLabel, 2);
		Grid.SetRowSpan (functionLabel, 2);
		itemGrid.Children.Add (functionLabel);

		// A nested grid in column 3, spanning both outer rows, stacks the weekdays over the switch
		// time.
		var timeGrid = new Grid ();
		Grid.SetRow (timeGrid, 0);
		Grid.SetColumn (timeGrid, 3);
		Grid.SetRowSpan (timeGrid, 2);
		timeGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
		timeGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
		timeGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });

		var weekdaysLabel = new Label
		{
			VerticalOptions = LayoutOptions.Center,
			FontAttributes = FontAttributes.Italic
		};
		weekdaysLabel.SetBinding (Label.TextProperty, "_wochentage");
		Grid.SetRow (weekdaysLabel, 0);
		Grid.SetColumn (weekdaysLabel, 0);
		timeGrid.Children.Add (weekdaysLabel);

		var switchTimeLabel = new Label
		{
			VerticalOptions = LayoutOptions.Center,
			FontAttributes = FontAttributes.Italic
		};
		switchTimeLabel.SetBinding (Label.TextProperty, "_schaltzeit");
		Grid.SetRow (switchTimeLabel, 1);
		Grid.SetColumn (switchTimeLabel, 0);
		timeGrid.Children.Add (switchTimeLabel);

		itemGrid.Children.Add (timeGrid);

		var rowLayout = new StackLayout ();
		// The background is bound on this wrapper, not on the outer layout, so its 3-unit padding
		// stays uncolored and leaves a gap between neighbouring rows.
		rowLayout.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("_SWTBackgrounColor", converter: colorConverter));
		rowLayout.Children.Add (itemGrid);

		var outerLayout = new StackLayout
		{
			Padding = new Thickness (3)
		};
		outerLayout.Children.Add (rowLayout);

		// Each call builds a fresh view tree. Only the converter instance can be shared between
		// cells.
		var cell = new ViewCell
		{
			StyleId = "Item",
			View = outerLayout
		};
		return cell;
	}
    }
}
