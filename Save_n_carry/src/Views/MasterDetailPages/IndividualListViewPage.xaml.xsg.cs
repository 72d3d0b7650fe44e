/*
 * Builds a list row in code: a ViewCell holding a stack layout, a styled frame and a three-column
 * grid whose labels bind to the row item's label, value and second value. LoadDataTemplate creates
 * all elements first, configures each, nests them from the inside out and returns the cell.
 * Styles, fonts and the alignment converter come from FindResource, which searches parentValues
 * before the application resources and throws when a key is found in neither.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
namespace Save_n_carry.Views.MasterDetailPages
{
	public partial class IndividualListViewPage : global::Xamarin.Forms.ContentPage
	{
		private sealed partial class ThreeColumnRowTemplate
		{
			internal object LoadDataTemplate()
			{
				var gridLength = new global::Xamarin.Forms.ColumnDefinition();
				var valueColumn = new global::Xamarin.Forms.ColumnDefinition();
				var secondValueColumn = new global::Xamarin.Forms.ColumnDefinition();
				var itemLabel = new global::Xamarin.Forms.Label();
				var itemValueLabel = new global::Xamarin.Forms.Label();
				var secondItemValueLabel = new global::Xamarin.Forms.Label();
				var content = new global::Xamarin.Forms.Grid();
				var frame = new global::Xamarin.Forms.Frame();
				var viewMainStackLayout = new global::Xamarin.Forms.StackLayout();
				var viewVewCell = new global::Xamarin.Forms.ViewCell();
				var nameScope = new global::Xamarin.Forms.Internals.NameScope();
				// The cell gets its own name scope so the name "Item" is registered per row rather
				// than clashing across rows.
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(viewVewCell, nameScope);
				((INameScope)nameScope).RegisterName("Item", viewVewCell);
				// An existing StyleId is kept; "Item" is only a default.
				if (viewVewCell.StyleId == null)
					viewVewCell.StyleId = "Item";
				viewMainStackLayout.Spacing = 0;
				viewMainStackLayout.Margin = new global::Xamarin.Forms.Thickness(5, 10, 5, 0);
				frame.Style = (Style)FindResource("OEMFrameItemStyle");
				content.Margin = new global::Xamarin.Forms.Thickness(5);
				content.Padding = new global::Xamarin.Forms.Thickness(1);
				// Star widths split the grid's available width 2:3:2, so 700 units give columns of
				// 200, 300 and 200.
				gridLength.Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*");
				content.ColumnDefinitions.Add(gridLength);
				valueColumn.Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("3*");
				content.ColumnDefinitions.Add(valueColumn);
				secondValueColumn.Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*");
				content.ColumnDefinitions.Add(secondValueColumn);
				itemLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
				itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
				itemLabel.FontAttributes = FontAttributes.Bold;
				itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, itemLabel);
				itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
				itemLabel.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
				itemLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.WordWrap;
				itemLabel.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				content.Children.Add(itemLabel);
				itemValueLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
				itemValueLabel.SetBinding(Label.TextProperty, "ItemValue");
				itemValueLabel.FontAttributes = FontAttributes.Bold;
				itemValueLabel.FontSize = Device.GetNamedSize(NamedSize.Small, itemValueLabel);
				// Set after FontSize and FontAttributes; in Xamarin.Forms assigning Font sets
				// those font properties too, so the resource's values are the ones that remain.
				itemValueLabel.Font = (Font)FindResource("InterStateFontBold");
				itemValueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");
				itemValueLabel.HorizontalTextAlignment = TextAlignment.Start;
				itemValueLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.MiddleTruncation;
				// Resolved once per created row; a missing key throws here and no cell is
				// produced.
				var alignmentConverter = (IValueConverter)FindResource("stringToLayoutOptionConverter");
				// Unlike the other labels, this one's horizontal placement is bound per item,
				// converting the item's ItemValue_Alignment value into LayoutOptions.
				itemValueLabel.SetBinding(View.HorizontalOptionsProperty, new Binding("ItemValue_Alignment", converter: alignmentConverter));
				itemValueLabel.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				content.Children.Add(itemValueLabel);
				secondItemValueLabel.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
				secondItemValueLabel.SetBinding(Label.TextProperty, "SecondItemValue");
				secondItemValueLabel.FontAttributes = FontAttributes.Bold;
				secondItemValueLabel.FontSize = Device.GetNamedSize(NamedSize.Small, secondItemValueLabel);
				secondItemValueLabel.Font = (Font)FindResource("InterStateFontBold");
				// Shares ItemValueColor with the first value, so both value columns always take
				// the same color.
				secondItemValueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");
				secondItemValueLabel.HorizontalTextAlignment = TextAlignment.End;
				secondItemValueLabel.LineBreakMode = global::Xamarin.Forms.LineBreakMode.CharacterWrap;
				secondItemValueLabel.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
				secondItemValueLabel.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
				content.Children.Add(secondItemValueLabel);
				// Nesting runs grid into frame, frame into stack layout, stack layout into cell.
				frame.Content = content;
				viewMainStackLayout.Children.Add(frame);
				viewVewCell.View = viewMainStackLayout;
				return viewVewCell;
			}

			private object FindResource(string key)
			{
				// With no parent list, lookup falls straight through to application resources.
				if (parentValues != null)
				{
					foreach (var parent in parentValues)
					{
						// Entries are checked in order and the first element holding the key wins;
						// entries that are not VisualElements or lack the key are skipped.
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
							return value;
					}
				}
				// The null-conditional covers a missing Application.Current as well as null
				// resources.
				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
					return applicationValue;
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
}
