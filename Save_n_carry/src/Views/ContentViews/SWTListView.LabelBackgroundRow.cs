/*
 * Builds in code the view for one row of the list: a ViewCell with three context-menu actions, and
 * a framed grid that shows channel, switch type and function, start date and time, and a
 * special-function image. LoadDataTemplate walks parentValues twice: once to find the enclosing
 * SWTListView, whose named element becomes the binding source for the menu items, and once,
 * through FindConverter, to find the shared color converter. The helpers each create one
 * positioned, bound child.
 */
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable 1591

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SWTListView : ContentView
	{
		public SWTListView ()
		{
			InitializeComponent ();
		}

		private sealed partial class LabelBackgroundRowTemplate
		{
			/// <summary>
			/// Creates a new cell on every call, so no controls are shared between rows.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var root = parentValues.OfType<SWTListView>().FirstOrDefault();
				// If parentValues holds no SWTListView, entries stays null and is passed to every
				// menu item as its binding source.
				object entries = root?.FindByName<object>("SchaltzeitenEinträge");

				var item = new ViewCell { StyleId = "Item" };

				// Menu items appear in the order they are added, and only delete is marked
				// destructive.
				item.ContextActions.Add(CreateMenuItem("DeleteText", "DeleteItem_ClickCommand", true, entries, item));
				item.ContextActions.Add(CreateMenuItem("CopyText", "CopyItem_ClickCommand", false, entries, item));
				item.ContextActions.Add(CreateMenuItem("MultiDelete", "MultiDelete_ClickCommand", false, entries, item));

				// Looked up once and shared by all three color bindings; a null result leaves
				// those bindings without a converter.
				IValueConverter colorConverter = FindConverter("colorconverter");

				var outerStack = new StackLayout { Padding = new Thickness(3) };

				var itemStack = new StackLayout();
				itemStack.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTBackgrounColor", converter: colorConverter));

				var frame = new Frame();
				frame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

				var grid = new Grid();
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				// Column layout: 0 channel, 1 separator, 2 type and function, 3 date and time, 4
				// special-function image.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
				var specialFunctionColumn = new ColumnDefinition();
				// Width comes from the row item, so each item sets the width of its own
				// special-function column.
				specialFunctionColumn.SetBinding(ColumnDefinition.WidthProperty, "SpecialFunctionColum");
				grid.ColumnDefinitions.Add(specialFunctionColumn);

				// The separators are transparent, so they only reserve space in column 1, one per
				// row.
				grid.Children.Add(CreateSeparator(0));
				grid.Children.Add(CreateSeparator(1));

				var channelLabel = new Label
				{
					FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
					VerticalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Bold,
					Margin = new Thickness(5, 0, 0, 0)
				};
				Grid.SetRow(channelLabel, 0);
				Grid.SetColumn(channelLabel, 0);
				// Spans both rows so the channel stays vertically centred beside the two stacked
				// labels.
				Grid.SetRowSpan(channelLabel, 2);
				channelLabel.SetBinding(Label.TextProperty, "_kanal");
				channelLabel.SetBinding(VisualElement.BackgroundColorProperty, new Binding("_SWTLabelBackgrounColor", converter: colorConverter));
				grid.Children.Add(channelLabel);

				grid.Children.Add(CreateColoredLabel("_Schalttyp", 0, colorConverter));
				grid.Children.Add(CreateColoredLabel("_Schaltfunktion", 1, colorConverter));

				// A nested grid stacks start date over switch time inside column 3.
				var timeGrid = new Grid();
				Grid.SetRow(timeGrid, 0);
				Grid.SetColumn(timeGrid, 3);
				Grid.SetRowSpan(timeGrid, 2);
				timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				timeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				timeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				timeGrid.Children.Add(CreateItalicLabel("_startDatum", 0));
				timeGrid.Children.Add(CreateItalicLabel("_schaltzeit", 1));
				grid.Children.Add(timeGrid);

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

				frame.Content = grid;
				itemStack.Children.Add(frame);
				outerStack.Children.Add(itemStack);
				item.View = outerStack;
				return item;
			}

			/// <summary>
			/// The BindingContext binding makes the text and command paths resolve against the
			/// list's binding context rather than the row's item. The row's own item is passed as
			/// CommandParameter, so one shared command knows which entry it acts on.
			/// </summary>
			private static MenuItem CreateMenuItem(string textPath, string commandPath, bool isDestructive, object listSource, ViewCell cell)
			{
				var menuItem = new MenuItem();
				menuItem.SetBinding(MenuItem.TextProperty, textPath);
				menuItem.SetBinding(BindableObject.BindingContextProperty, new Binding("BindingContext", source: listSource));
				menuItem.SetBinding(MenuItem.CommandProperty, commandPath);
				menuItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("BindingContext", source: cell));
				menuItem.IsDestructive = isDestructive;
				return menuItem;
			}

			private static Label CreateSeparator(int row)
			{
				var separator = new Label
				{
					Text = "|",
					TextColor = Color.Transparent,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetRow(separator, row);
				Grid.SetColumn(separator, 1);
				return separator;
			}

			/// <summary>
			/// Placed in column 2 at the given row; the text color comes from _SWTColor through the
			/// converter.
			/// </summary>
			private static Label CreateColoredLabel(string textPath, int row, IValueConverter colorConverter)
			{
				var label = new Label
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					FontAttributes = FontAttributes.Bold,
					VerticalOptions = LayoutOptions.Center
				};
				label.SetBinding(Label.TextProperty, textPath);
				label.SetBinding(Label.TextColorProperty, new Binding("_SWTColor", converter: colorConverter));
				Grid.SetRow(label, row);
				Grid.SetColumn(label, 2);
				return label;
			}

			/// <summary>
			/// Column 0 and the row refer to the nested time grid, not the outer grid.
			/// </summary>
			private static Label CreateItalicLabel(string textPath, int row)
			{
				var label = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					FontAttributes = FontAttributes.Italic
				};
				label.SetBinding(Label.TextProperty, textPath);
				Grid.SetRow(label, row);
				Grid.SetColumn(label, 0);
				return label;
			}

			/// <summary>
			/// Returns the converter from the first VisualElement in parentValues whose resources
			/// contain the key. If that value is not an IValueConverter, the result is null and
			/// later elements are not searched.
			/// </summary>
			private IValueConverter FindConverter(string key)
			{
				foreach (var element in parentValues.OfType<VisualElement>())
				{
					if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
						return value as IValueConverter;
				}
				object appValue = null;
				// Falls back to application resources. If Application.Current or its resources is
				// null, appValue stays null and the method returns null.
				Application.Current?.Resources?.TryGetValue(key, out appValue);
				return appValue as IValueConverter;
			}
		}
	}
}
