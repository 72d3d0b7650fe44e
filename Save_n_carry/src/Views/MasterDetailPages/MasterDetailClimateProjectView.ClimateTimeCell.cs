/*
 * Builds the list row template for a weekly climate schedule: one 50-unit grid row split into five
 * equal columns, with a styled backing frame under all of them, the weekday in the first column
 * and four tappable time slots after it. Each slot binds its text to a time property of the row's
 * item and its tap to that item's ItemClickCMD, passing the slot as a ClimateCommands value.
 * Styles come from FindClimateStyle, so a missing key leaves that element unstyled.
 */
using Save_n_carry.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.CommandParameter;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class MasterDetailClimateProjectView : ContentPage
	{
		/// <summary>
		/// No binding source is set here, so every binding resolves against the BindingContext that
		/// the list gives each created cell.
		/// </summary>
		private ViewCell CreateClimateTimeCell()
		{
			var grid = new Grid
			{
				ColumnSpacing = -1d,
				RowSpacing = 5d
			};
			grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50d) });
			for (int column = 0; column < 5; column++)
			{
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			}

			// Added first so it is drawn beneath the weekday and time frames that share its row.
			var baseFrame = new Frame
			{
				Style = FindClimateStyle("ClimateKomfortEcoSWTBaseFrameStyle")
			};
			Grid.SetRow(baseFrame, 0);
			Grid.SetColumn(baseFrame, 0);
			Grid.SetColumnSpan(baseFrame, 5);
			grid.Children.Add(baseFrame);

			var weekdayLabel = new Label
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			weekdayLabel.SetBinding(Label.TextProperty, "sWeekday");
			var weekdayFrame = new Frame
			{
				HasShadow = false,
				BackgroundColor = Color.Transparent,
				Padding = new Thickness(10d),
				Content = weekdayLabel
			};
			Grid.SetRow(weekdayFrame, 0);
			Grid.SetColumn(weekdayFrame, 0);
			grid.Children.Add(weekdayFrame);

			var onMorningFrame = CreateTimeFrame("sOnTimeMorning", ClimateCommands.en_OnMorning, 1);
			onMorningFrame.Style = FindClimateStyle("ClimateKomfortEcoSWTFrameStyle");
			grid.Children.Add(onMorningFrame);

			var offMorningFrame = CreateTimeFrame("sOffTimeMorning", ClimateCommands.en_OffMorning, 2);
			offMorningFrame.Style = FindClimateStyle("ClimateKomfortEcoSWTFrameStyle");
			grid.Children.Add(offMorningFrame);

			var onEveningFrame = CreateTimeFrame("sOnTimeEvening", ClimateCommands.en_OnEvening, 3);
			onEveningFrame.Style = FindClimateStyle("ClimateKomfortEcoSWTFrameStyle");
			grid.Children.Add(onEveningFrame);

			// Unlike the other three slots, the evening-off frame gets no frame style; instead it
			// is made shadowless, transparent and unpadded directly.
			var offEveningFrame = CreateTimeFrame("sOffTimeEvening", ClimateCommands.en_OffEvening, 4);
			offEveningFrame.HasShadow = false;
			offEveningFrame.BackgroundColor = Color.Transparent;
			offEveningFrame.Padding = new Thickness(0d);
			grid.Children.Add(offEveningFrame);

			var cell = new ViewCell
			{
				StyleId = "Item",
				View = grid
			};
			return cell;
		}

		/// <summary>
		/// Places the frame in row 0 at the given column; the caller adds it to the grid and may
		/// override its style.
		/// </summary>
		private Frame CreateTimeFrame(string timePath, ClimateCommands command, int column)
		{
			var frame = new Frame();
			Grid.SetRow(frame, 0);
			Grid.SetColumn(frame, column);

			var tap = new TapGestureRecognizer
			{
				CommandParameter = command
			};
			// The command is resolved on the frame's inherited BindingContext, so each row's item
			// must expose ItemClickCMD for taps to do anything.
			tap.SetBinding(TapGestureRecognizer.CommandProperty, "ItemClickCMD");
			frame.GestureRecognizers.Add(tap);

			var label = new Label();
			label.SetBinding(Label.TextProperty, timePath);
			label.Style = FindClimateStyle("ClimateKomfortEcoSWTLabelStyle");
			frame.Content = label;
			return frame;
		}

		private Style FindClimateStyle(string key)
		{
			// Page resources win over application resources; a page entry under the key that is
			// not a Style yields null without checking the application.
			if (Resources != null && Resources.TryGetValue(key, out object value))
			{
				return value as Style;
			}
			if (Application.Current != null && Application.Current.Resources != null
				&& Application.Current.Resources.TryGetValue(key, out value))
			{
				return value as Style;
			}
			return null;
		}
	}
}
