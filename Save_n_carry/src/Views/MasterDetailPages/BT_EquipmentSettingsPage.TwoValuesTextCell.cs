/*
 * Builds the template for one list row: a framed three-column grid with a bold item name on the
 * left, a value in the middle and a second value on the right. Each label's text and color are
 * bound by name to properties of the row's binding context. The value font, the alignment
 * converter and the frame style are looked up through FindResource.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
	public partial class BT_EquipmentSettingsPage : ContentPage
	{
		/// <summary>
		/// A new cell is built on each call, and its bindings read ItemLabel, ItemLabelColor,
		/// ItemValue, ItemValueColor, ItemValue_Alignment and SecondItemValue from the row's
		/// context.
		/// </summary>
		private ViewCell CreateItemCell ()
		{
			var itemLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				LineBreakMode = LineBreakMode.NoWrap,
				VerticalOptions = LayoutOptions.Center
			};
			// Column 0 is Auto width, so with NoWrap the name keeps its full width on one line.
			Grid.SetColumn (itemLabel, 0);
			itemLabel.SetBinding (Label.TextProperty, "ItemLabel");
			itemLabel.SetBinding (Label.TextColorProperty, "ItemLabelColor");

			var valueLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
				Font = (Font)FindResource ("InterStateFontBold"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn (valueLabel, 1);
			valueLabel.SetBinding (Label.TextProperty, "ItemValue");
			valueLabel.SetBinding (Label.TextColorProperty, "ItemValueColor");
			// The middle value's horizontal placement comes from a string property passed through
			// a converter, so each row can place it differently.
			valueLabel.SetBinding (View.HorizontalOptionsProperty, new Binding ("ItemValue_Alignment",
				converter: (IValueConverter)FindResource ("stringToLayoutOptionConverter")));

			var secondValueLabel = new Label
			{
				FontAttributes = FontAttributes.Bold,
				FontSize = Device.GetNamedSize (NamedSize.Small, typeof (Label)),
				Font = (Font)FindResource ("InterStateFontBold"),
				HorizontalTextAlignment = TextAlignment.End,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetColumn (secondValueLabel, 2);
			secondValueLabel.SetBinding (Label.TextProperty, "SecondItemValue");
			// Both value labels bind to ItemValueColor, so they always share one text color.
			secondValueLabel.SetBinding (Label.TextColorProperty, "ItemValueColor");

			// Columns are Auto, Star, Auto: the outer labels size to their content, and the middle
			// column takes the rest of the width.
			var grid = new Grid
			{
				Margin = new Thickness (5),
				Padding = new Thickness (1),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			grid.Children.Add (itemLabel);
			grid.Children.Add (valueLabel);
			grid.Children.Add (secondValueLabel);

			var frame = new Frame
			{
				Style = (Style)FindResource ("OEMFrameItemStyle"),
				Content = grid
			};

			// The top margin of 10 with no bottom margin spaces each row from the one above.
			var stack = new StackLayout
			{
				Spacing = 0,
				Margin = new Thickness (5, 10, 5, 0)
			};
			stack.Children.Add (frame);

			return new ViewCell { View = stack };
		}
	}
}
