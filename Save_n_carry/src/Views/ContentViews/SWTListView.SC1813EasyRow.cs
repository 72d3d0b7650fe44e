/*
 * Builds the row template for this list view in code. Each row is a ViewCell with delete, copy and
 * multi-delete context actions, and a grid that shows a channel, a function coloured through a
 * converter, and a time. The menu commands are resolved against the binding context of
 * SchaltzeitenEinträge, while each command's parameter is the row's own item, so one set of
 * commands acts on whichever row was used. FindConverter looks converters up by key, first in this
 * view's resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SWTListView : ContentView
	{
		public SWTListView()
		{
			// Called before InitializeComponent, so its work is finished before the XAML elements
			// are created.
			LoadResources();
			InitializeComponent();
		}

		private ViewCell LoadItemCell()
		{
			var item = new ViewCell();

			var deleteItem = new MenuItem();
			deleteItem.SetBinding(MenuItem.TextProperty, "DeleteText");
			// Rebinding the menu item's BindingContext to that of SchaltzeitenEinträge makes the
			// Text and Command paths resolve on that object instead of on the row item.
			deleteItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
			deleteItem.SetBinding(MenuItem.CommandProperty, "DeleteItem_ClickCommand");
			// The source is the cell itself, so the parameter always follows the item the cell
			// currently shows, even when the cell is reused.
			deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
			deleteItem.IsDestructive = true;
			item.ContextActions.Add(deleteItem);

			var copyItem = new MenuItem();
			copyItem.SetBinding(MenuItem.TextProperty, "CopyText");
			copyItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
			copyItem.SetBinding(MenuItem.CommandProperty, "CopyItem_ClickCommand");
			copyItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
			copyItem.IsDestructive = false;
			item.ContextActions.Add(copyItem);

			var multiDeleteItem = new MenuItem();
			multiDeleteItem.SetBinding(MenuItem.TextProperty, "MultiDelete");
			multiDeleteItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: SchaltzeitenEinträge));
			multiDeleteItem.SetBinding(MenuItem.CommandProperty, "MultiDelete_ClickCommand");
			multiDeleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: item));
			multiDeleteItem.IsDestructive = false;
			item.ContextActions.Add(multiDeleteItem);

			var outerStack = new StackLayout { Padding = new Thickness(3) };

			var colorStack = new StackLayout();
			// If FindConverter returns null, the binding has no converter and passes the raw value
			// through.
			colorStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: FindConverter("colorconverter")));

			var frame = new Frame();
			frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

			var grid = new Grid();
			// There are two auto-height rows and four columns: two auto-width columns, then two
			// star columns that split the leftover width 1:2. For example, 300 units left over
			// gives 100 to the function column and 200 to the time column.
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

			// These transparent "|" labels in column 1 are invisible, but they give that Auto
			// column a width, which keeps a gap between channel and function.
			var upperSeparator = new Label
			{
				Text = "|",
				TextColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow(upperSeparator, 0);
			Grid.SetColumn(upperSeparator, 1);
			grid.Children.Add(upperSeparator);

			var lowerSeparator = new Label
			{
				Text = "|",
				TextColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow(lowerSeparator, 1);
			Grid.SetColumn(lowerSeparator, 1);
			grid.Children.Add(lowerSeparator);

			// This empty label shares column 0 with the channel label, so its 5-unit left margin
			// counts toward that Auto column's width.
			var spacerLabel = new Label
			{
				Text = "",
				VerticalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness(5, 0, 0, 0)
			};
			Grid.SetRow(spacerLabel, 0);
			Grid.SetColumn(spacerLabel, 0);
			Grid.SetRowSpan(spacerLabel, 2);
			grid.Children.Add(spacerLabel);

			var channelLabel = new Label
			{
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold
			};
			Grid.SetRow(channelLabel, 0);
			Grid.SetColumn(channelLabel, 0);
			Grid.SetRowSpan(channelLabel, 2);
			channelLabel.SetBinding(Label.TextProperty, "_kanal");
			grid.Children.Add(channelLabel);

			var functionLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			functionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
			functionLabel.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: FindConverter("colorconverter")));
			Grid.SetRow(functionLabel, 0);
			Grid.SetRowSpan(functionLabel, 2);
			Grid.SetColumn(functionLabel, 2);
			grid.Children.Add(functionLabel);

			var timeLabel = new Label
			{
				FontAttributes = FontAttributes.Italic,
				VerticalOptions = LayoutOptions.Center
			};
			timeLabel.SetBinding(Label.TextProperty, "_schaltzeit");
			Grid.SetRow(timeLabel, 0);
			Grid.SetColumn(timeLabel, 3);
			Grid.SetRowSpan(timeLabel, 2);
			grid.Children.Add(timeLabel);

			frame.Content = grid;
			colorStack.Children.Add(frame);
			outerStack.Children.Add(colorStack);
			item.View = outerStack;

			return item;
		}

		/// <summary>
		/// Returns null when the key is missing everywhere. Bindings that use this result then run
		/// without a converter.
		/// </summary>
		private IValueConverter FindConverter(string key)
		{
			// The view's own resources take priority. If the key is found here but holds something
			// that is not an IValueConverter, `as` yields null, and that null is returned without
			// checking the application resources.
			if (Resources != null && Resources.TryGetValue(key, out object value))
				return value as IValueConverter;
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value as IValueConverter;
			return null;
		}
	}
}
