/*
 * Builds a list row in code: a ViewCell wrapping a styled Frame that holds a three-column grid of
 * bold labels bound to each item's ItemLabel, ItemValue and SecondItemValue. Styles, fonts and a
 * value converter are fetched by key through GetResource, which checks the page's resources before
 * the application's and returns null when neither has the key.
 */
using Save_n_carry.Models.CustomElements;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
	public partial class IndividualListViewPage : ContentPage
	{
		private object LoadDataTemplate()
		{
			ViewCell itemCell = new ViewCell();
			if (itemCell.StyleId == null)
			{
				itemCell.StyleId = "Item";
			}

			StackLayout itemStack = new StackLayout();
			itemStack.Spacing = 0.0;
			// The 10-unit top margin, with zero bottom margin, is what spaces consecutive rows
			// apart.
			itemStack.Margin = new Thickness(5d, 10d, 5d, 0d);

			Frame itemFrame = new Frame();
			itemFrame.Style = (Style)GetResource("OEMFrameItemStyle");

			Grid itemGrid = new Grid();
			itemGrid.Margin = new Thickness(5d);
			itemGrid.Padding = new Thickness(1d);
			// The two star columns split the width left after the Auto middle column equally; for
			// example, 300 units of width with a 60-unit value gives 120 to each outer label.
			itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			Label itemLabel = new Label();
			Grid.SetColumn(itemLabel, 0);
			itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
			itemLabel.FontAttributes = FontAttributes.Bold;
			itemLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");
			itemLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			itemLabel.LineBreakMode = LineBreakMode.WordWrap;
			itemLabel.VerticalOptions = LayoutOptions.Center;
			itemGrid.Children.Add(itemLabel);

			Label itemValueLabel = new Label();
			Grid.SetColumn(itemValueLabel, 1);
			itemValueLabel.SetBinding(Label.TextProperty, "ItemValue");
			itemValueLabel.FontAttributes = FontAttributes.Bold;
			itemValueLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			// If the key is found nowhere, GetResource returns null and this cast to the Font
			// struct throws.
			itemValueLabel.Font = (Font)GetResource("InterStateFontBold");
			itemValueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");
			itemValueLabel.HorizontalTextAlignment = TextAlignment.Start;
			itemValueLabel.LineBreakMode = LineBreakMode.MiddleTruncation;
			// The item's ItemValue_Alignment string, passed through the looked-up converter, sets
			// this label's horizontal placement; a missing converter resource leaves the binding
			// with no converter.
			itemValueLabel.SetBinding(View.HorizontalOptionsProperty, new Binding("ItemValue_Alignment", converter: (IValueConverter)GetResource("stringToLayoutOptionConverter")));
			itemValueLabel.VerticalOptions = LayoutOptions.Center;
			itemGrid.Children.Add(itemValueLabel);

			Label secondItemValueLabel = new Label();
			Grid.SetColumn(secondItemValueLabel, 2);
			secondItemValueLabel.SetBinding(Label.TextProperty, "SecondItemValue");
			secondItemValueLabel.FontAttributes = FontAttributes.Bold;
			secondItemValueLabel.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
			secondItemValueLabel.Font = (Font)GetResource("InterStateFontBold");
			// Both value labels bind to ItemValueColor, so they always share one color.
			secondItemValueLabel.SetBinding(Label.TextColorProperty, "ItemValueColor");
			secondItemValueLabel.HorizontalTextAlignment = TextAlignment.End;
			secondItemValueLabel.LineBreakMode = LineBreakMode.CharacterWrap;
			secondItemValueLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
			secondItemValueLabel.VerticalOptions = LayoutOptions.Center;
			itemGrid.Children.Add(secondItemValueLabel);

			itemFrame.Content = itemGrid;
			itemStack.Children.Add(itemFrame);
			itemCell.View = itemStack;
			return itemCell;
		}

		/// <summary>
		/// A page resource with the same key as an application resource shadows it, because the
		/// page is searched first.
		/// </summary>
		private object GetResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
			{
				return value;
			}
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}
	}
}
