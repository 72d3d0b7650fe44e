/*
 * Builds, in code, the cell template for a list of switching entries. Each cell shows a bold
 * channel, a switch type above a coloured switch function, and a start date above a switch time,
 * laid out in a four-column grid. Colours come from bound item properties run through a converter
 * that FindStaticResource looks up by key, first up the element's parent chain and then in the
 * application resources. The constructor only loads the view's XAML part.
 */
using Rg.Plugins.Popup.Services;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiCopyListView : ContentView
    {
		public MultiCopyListView()
		{
			InitializeComponent();
            
            
		}

		private DataTemplate CreateItemTemplate()
		{
			// The factory runs once for each created cell, so every cell gets its own controls and
			// repeats the converter lookup from wherever this view sits in the tree at that
			// moment.
			return new DataTemplate(() =>
			{
				var item = new ViewCell { StyleId = "Item" };

				var outerStack = new StackLayout { Padding = new Thickness(3) };

				var innerStack = new StackLayout();
				// If the key is not found, FindStaticResource returns null and the cast yields a
				// null converter, so the binding applies no conversion to the bound value.
				innerStack.SetBinding(VisualElement.BackgroundColorProperty,
					new Binding("_SWTBackgrounColor", converter: (IValueConverter)FindStaticResource("colorconverter")));

				var grid = new Grid();
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				// Columns 0 and 1 size to their content, and the remaining width is split 1:2. For
				// example, 300 units left over gives the switch labels 100 and the time grid 200.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

				// The transparent bars give the auto-sized column 1 a width, so they act as an
				// invisible gap between the channel and the switch labels.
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

				var channelLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Bold,
					Margin = new Thickness(5, 0, 0, 0)
				};
				Grid.SetRow(channelLabel, 0);
				Grid.SetColumn(channelLabel, 0);
				// Spanning both rows lets the channel centre vertically against the two stacked
				// lines beside it.
				Grid.SetRowSpan(channelLabel, 2);
				channelLabel.SetBinding(Label.TextProperty, "_kanal");
				grid.Children.Add(channelLabel);

				var switchTypeLabel = new Label
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.Center
				};
				switchTypeLabel.SetBinding(Label.TextProperty, "_Schalttyp");
				Grid.SetRow(switchTypeLabel, 0);
				Grid.SetColumn(switchTypeLabel, 2);
				grid.Children.Add(switchTypeLabel);

				var switchFunctionLabel = new Label
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					FontAttributes = FontAttributes.Bold,
					VerticalOptions = LayoutOptions.Center
				};
				switchFunctionLabel.SetBinding(Label.TextProperty, "_Schaltfunktion");
				switchFunctionLabel.SetBinding(Label.TextColorProperty,
					new Binding("_SWTColor", converter: (IValueConverter)FindStaticResource("colorconverter")));
				Grid.SetRow(switchFunctionLabel, 1);
				Grid.SetColumn(switchFunctionLabel, 2);
				grid.Children.Add(switchFunctionLabel);

				// The nested grid spans both outer rows, so its own two rows size to the date and
				// time text rather than to the switch labels' rows.
				var timeGrid = new Grid();
				Grid.SetRow(timeGrid, 0);
				Grid.SetColumn(timeGrid, 3);
				Grid.SetRowSpan(timeGrid, 2);
				timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				var startDateLabel = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Italic
				};
				startDateLabel.SetBinding(Label.TextProperty, "_startDatum");
				Grid.SetRow(startDateLabel, 0);
				Grid.SetColumn(startDateLabel, 0);
				timeGrid.Children.Add(startDateLabel);

				var switchTimeLabel = new Label
				{
					FontAttributes = FontAttributes.Italic,
					VerticalOptions = LayoutOptions.Center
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

		private object FindStaticResource(string key)
		{
			Element element = this;
			// The nearest definition wins, so a key on this view shadows the same key higher up.
			// Elements that are not VisualElements are not searched but are still climbed through.
			while (element != null)
			{
				if (element is VisualElement visual && visual.Resources != null && visual.Resources.TryGetValue(key, out object value))
					return value;
				element = element.Parent;
			}

			if (Application.Current != null && Application.Current.Resources != null
				&& Application.Current.Resources.TryGetValue(key, out object appValue))
				return appValue;

			// Null when the key is in neither place or there is no current application.
			return null;
		}
	}//cls
}//ns end
