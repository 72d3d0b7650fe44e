/*
 * Builds in code the list cell for one switching-time entry, and each call returns a fresh,
 * independent ViewCell. Text and colour bindings resolve against the item the list assigns to the
 * cell. The two context-menu actions are instead pointed at the binding context of the
 * SchaltzeitenEinträge element, and receive the cell's item as their parameter. The colour
 * bindings share one converter looked up from resources, so that lookup has to succeed before
 * cells are created if the colours are to convert.
 */
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.Interfaces;

namespace Save_n_carry.Views.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SWTListView : ContentView
	{
		public SWTListView ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Searches this view's own resources first, then the application's. It returns null if
		/// neither has a "colorconverter" entry or the entry is not an IValueConverter, and
		/// bindings given a null converter pass the bound value through unchanged.
		/// </summary>
		private IValueConverter FindColorConverter ()
		{
			object converter;
			if (Resources != null && Resources.TryGetValue ("colorconverter", out converter))
				return converter as IValueConverter;
			if (Application.Current != null && Application.Current.Resources != null
				&& Application.Current.Resources.TryGetValue ("colorconverter", out converter))
				return converter as IValueConverter;
			return null;
		}

		/// <summary>
		/// Each string is parsed with the same syntax XAML uses for grid sizes. For example,
		/// columns {"Auto","Auto","*","2*"} give two columns sized to content, with the remaining
		/// width split one third and two thirds between the last two.
		/// </summary>
		private static Grid CreateGrid (string[] rowHeights, string[] columnWidths)
		{
			var converter = new GridLengthTypeConverter ();
			var grid = new Grid ();
			foreach (var height in rowHeights)
				grid.RowDefinitions.Add (new RowDefinition { Height = (GridLength)converter.ConvertFromInvariantString (height) });
			foreach (var width in columnWidths)
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = (GridLength)converter.ConvertFromInvariantString (width) });
			return grid;
		}

		/// <summary>
		/// The binding has no source, so it resolves against the binding context inherited from the
		/// cell, which is the list item. The row and column apply within whichever grid the label
		/// is added to.
		/// </summary>
		private static Label CreateItalicLabel (string path, int row, int column)
		{
			var label = new Label {
				VerticalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Italic
			};
			label.SetBinding (Label.TextProperty, path);
			Grid.SetRow (label, row);
			Grid.SetColumn (label, column);
			return label;
		}

		private ViewCell CreateSchaltzeitItemCell ()
		{
			// Looked up once per cell and reused by the background and both text-colour bindings
			// below.
			var colorConverter = FindColorConverter ();
			var cell = new ViewCell { StyleId = "Item" };

			var deleteItem = new MenuItem ();
			deleteItem.SetBinding (MenuItem.TextProperty, "DeleteText");
			// Rebinding the menu item's own context moves its Text and Command bindings off the
			// item and onto the list element's context, where DeleteText and
			// DeleteItem_ClickCommand are read.
			deleteItem.SetBinding (BindableObject.BindingContextProperty, new Binding ("BindingContext", source: SchaltzeitenEinträge));
			deleteItem.SetBinding (MenuItem.CommandProperty, "DeleteItem_ClickCommand");
			// The parameter comes from the cell itself, so the command receives the exact item
			// this cell displays.
			deleteItem.SetBinding (MenuItem.CommandParameterProperty, new Binding ("BindingContext", source: cell));
			deleteItem.IsDestructive = true;
			cell.ContextActions.Add (deleteItem);

			var multiDeleteItem = new MenuItem ();
			multiDeleteItem.SetBinding (MenuItem.TextProperty, "MultiDelete");
			multiDeleteItem.SetBinding (BindableObject.BindingContextProperty, new Binding ("BindingContext", source: SchaltzeitenEinträge));
			multiDeleteItem.SetBinding (MenuItem.CommandProperty, "MultiDelete_ClickCommand");
			multiDeleteItem.SetBinding (MenuItem.CommandParameterProperty, new Binding ("BindingContext", source: cell));
			multiDeleteItem.IsDestructive = false;
			cell.ContextActions.Add (multiDeleteItem);

			var outerLayout = new StackLayout { Padding = new Thickness (3) };

			var innerLayout = new StackLayout ();
			innerLayout.SetBinding (VisualElement.BackgroundColorProperty, new Binding ("_SWTBackgrounColor", converter: colorConverter));

			var frame = new Frame ();
			frame.SetDynamicResource (VisualElement.StyleProperty, "OEMFrameItemStyle");

			var grid = CreateGrid (new[] { "Auto", "Auto" }, new[] { "Auto", "Auto", "*", "2*" });

			// Both transparent bars sit in Auto column 1, one per row, and only give that column a
			// width as an invisible gap between the channel and the text columns.
			var upperSeparator = new Label {
				Text = "|",
				TextColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (upperSeparator, 0);
			Grid.SetColumn (upperSeparator, 1);
			grid.Children.Add (upperSeparator);

			var lowerSeparator = new Label {
				Text = "|",
				TextColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (lowerSeparator, 1);
			Grid.SetColumn (lowerSeparator, 1);
			grid.Children.Add (lowerSeparator);

			var channelLabel = new Label {
				FontSize = Device.GetNamedSize (NamedSize.Large, typeof (Label)),
				VerticalOptions = LayoutOptions.Center,
				FontAttributes = FontAttributes.Bold,
				Margin = new Thickness (5, 0, 0, 0)
			};
			Grid.SetRow (channelLabel, 0);
			Grid.SetColumn (channelLabel, 0);
			// Spanning both rows centres the large channel text against the two-line content
			// beside it.
			Grid.SetRowSpan (channelLabel, 2);
			channelLabel.SetBinding (Label.TextProperty, "_kanal");
			grid.Children.Add (channelLabel);

			var switchTypeLabel = new Label {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			switchTypeLabel.SetBinding (Label.TextProperty, "_Schalttyp");
			switchTypeLabel.SetBinding (Label.TextColorProperty, new Binding ("_SWTColor", converter: colorConverter));
			Grid.SetRow (switchTypeLabel, 0);
			Grid.SetColumn (switchTypeLabel, 2);
			grid.Children.Add (switchTypeLabel);

			var switchFunctionLabel = new Label {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				FontAttributes = FontAttributes.Bold,
				VerticalOptions = LayoutOptions.Center,
				LineBreakMode = LineBreakMode.TailTruncation
			};
			switchFunctionLabel.SetBinding (Label.TextProperty, "_Schaltfunktion");
			switchFunctionLabel.SetBinding (Label.TextColorProperty, new Binding ("_SWTColor", converter: colorConverter));
			Grid.SetRow (switchFunctionLabel, 1);
			Grid.SetColumn (switchFunctionLabel, 2);
			grid.Children.Add (switchFunctionLabel);

			// Start date sits over the switching time in the left column, and stop date over stop
			// time in the right column. The whole block fills column 3, which gets the "2*" share.
			var timeGrid = CreateGrid (new[] { "Auto", "Auto" }, new[] { "*", "*" });
			Grid.SetRow (timeGrid, 0);
			Grid.SetColumn (timeGrid, 3);
			Grid.SetRowSpan (timeGrid, 2);
			timeGrid.Children.Add (CreateItalicLabel ("_startDatum", 0, 0));
			timeGrid.Children.Add (CreateItalicLabel ("_schaltzeit", 1, 0));
			timeGrid.Children.Add (CreateItalicLabel ("_stopDatum", 0, 1));
			timeGrid.Children.Add (CreateItalicLabel ("_stopZeit", 1, 1));
			grid.Children.Add (timeGrid);

			// Nesting is outer padded layout, then the inner layout carrying the bound background
			// colour, then the styled frame, then the grid.
			frame.Content = grid;
			innerLayout.Children.Add (frame);
			outerLayout.Children.Add (innerLayout);
			cell.View = outerLayout;
			return cell;
		}
	}
}
