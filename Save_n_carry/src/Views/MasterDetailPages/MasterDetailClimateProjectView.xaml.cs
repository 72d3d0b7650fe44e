/*
 * Builds the climate time-program page entirely in code and drives it through data bindings to a
 * ProjectClimateViewModel. Only the two-argument constructor creates that view model, and it must
 * run the parameterless constructor first so the controls exist before they are handed over or
 * bound. The page stacks a header, a humidity/temperature switcher, a row of mode captions, the
 * list of switching times, two bottom bars and a hidden time picker in one grid. Styles and
 * colours are looked up by key, first in the page's resources and then in the application's.
 */
using AppLanguages;
using Microsoft.AppCenter.Analytics;
using Save_n_carry.Interfaces;
using Save_n_carry.Models;
using Save_n_carry.Models.ClimateHelper;
using Save_n_carry.Models.CommandParameter;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.Project;
using Save_n_carry.ViewModels;
using Save_n_carry.ViewModels.MasterDetailPages;
using Save_n_carry.Views.ContentViews;
using Save_n_carry.Views.ContentViews.Remote;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using Cell = Xamarin.Forms.Cell;
using Label = Xamarin.Forms.Label;
using ListView = Xamarin.Forms.ListView;
using TimePicker = Xamarin.Forms.TimePicker;
using VisualElement = Xamarin.Forms.VisualElement;

namespace Save_n_carry.Views.MasterDetailPages
{
	public partial class MasterDetailClimateProjectView : ContentPage
	{
		/// <summary>
		/// Kept as a field so the list can be built and configured in one place; it shows the view
		/// model's SWT_List.
		/// </summary>
		private ListView SchaltzeitenEinträge;
		/// <summary>
		/// Created hidden in the bottom grid row and passed to the view model, which drives it.
		/// </summary>
		private TimePicker SWTTimePicker;

		public MasterDetailClimateProjectView()
		{
			InitializeComponent();
			// Keeps the page content out of the iOS status bar and notch areas.
			On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
		}

		/// <summary>
		/// Stays null when only the parameterless constructor runs, which is why OnAppearing uses a
		/// null-conditional call.
		/// </summary>
		ProjectClimateViewModel ViewModel;

		/// <summary>
		/// Chains to this() so InitializeComponent has already created SWTTimePicker before it is
		/// handed to the view model. BindingContext is set last, so every binding declared during
		/// construction resolves against the finished view model in one pass.
		/// </summary>
		public MasterDetailClimateProjectView(ViewModelHelperClass ViewModelSettings, ClimateModesClass.ClimateModes Mode) : this()
		{
			ViewModel = new ProjectClimateViewModel(ViewModelSettings, Mode);
			// The view model opens this page's hidden picker when a time slot is tapped.
			ViewModel.SWTTimePicker = SWTTimePicker;
			BindingContext = ViewModel;
		}

		/// <summary>
		/// Forwards each appearance of the page to the view model; without a view model the call is
		/// skipped.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			ViewModel?.OnAppearing();
		}

		/// <summary>
		/// Lays out six rows: 0 is the header at a fixed 110 units, 1 the channel switcher, 2 the
		/// mode captions, 3 the switching-time list (the only star row, so it takes the leftover
		/// height), 4 both bottom bars, and 5 the hidden picker. The two bottom bars share row 4,
		/// and each has its own view-model visibility flag. The list recycles cells, disables
		/// selection, and gets an empty footer.
		/// </summary>
		private void InitializeComponent()
		{
			Resources.Add("boolInverter", new XamlBoolInverter());

			var mainGrid = new Grid();
			mainGrid.SetDynamicResource(VisualElement.StyleProperty, "ProjectViewBaseStyle");
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(110) });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			mainGrid.Children.Add(CreateHeaderGrid());
			mainGrid.Children.Add(CreateSwitcherGrid());
			mainGrid.Children.Add(CreateModesGrid());

			SchaltzeitenEinträge = new ListView(ListViewCachingStrategy.RecycleElement)
			{
				StyleId = "SchaltzeitenEinträge",
				SeparatorColor = Color.Black,
				SeparatorVisibility = SeparatorVisibility.None,
				HasUnevenRows = true,
				SelectionMode = ListViewSelectionMode.None,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Footer = "",
				ItemTemplate = new DataTemplate(CreateClimateTimeCell)
			};
			Grid.SetRow(SchaltzeitenEinträge, 3);
			SchaltzeitenEinträge.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SWT_List");
			SchaltzeitenEinträge.SetBinding(ListView.SelectedItemProperty, "SelectedClimateItem");
			if (FindResource("UserThemBackgroundColor") is Color listBackground)
			{
				SchaltzeitenEinträge.BackgroundColor = listBackground;
			}
			SchaltzeitenEinträge.SetBinding(VisualElement.IsVisibleProperty, "IsSWTListVisible");
			mainGrid.Children.Add(SchaltzeitenEinträge);

			var remoteButtonBar = new BottomBar3ButtonView
			{
				VerticalOptions = LayoutOptions.End,
				Style = FindResource("BottomBarPos") as Style
			};
			Grid.SetRow(remoteButtonBar, 4);
			remoteButtonBar.SetBinding(VisualElement.IsVisibleProperty, "IsRemoteButtonBarVisible");
			mainGrid.Children.Add(remoteButtonBar);

			var projectButtonBar = new BottomBarView
			{
				VerticalOptions = LayoutOptions.End,
				Style = FindResource("BottomBarPos") as Style
			};
			Grid.SetRow(projectButtonBar, 4);
			projectButtonBar.SetBinding(VisualElement.IsVisibleProperty, "IsProjectButtonBarVisible");
			mainGrid.Children.Add(projectButtonBar);

			SWTTimePicker = new TimePicker
			{
				StyleId = "SWTTimePicker",
				IsVisible = false
			};
			Grid.SetRow(SWTTimePicker, 5);
			if (FindResource("UserThemBackgroundColor") is Color pickerBackground)
			{
				SWTTimePicker.BackgroundColor = pickerBackground;
			}
			mainGrid.Children.Add(SWTTimePicker);

			Content = mainGrid;
		}

		/// <summary>
		/// The returned grid carries row 0 as an attached property, so it lands in the header row
		/// once added to the main grid. It has five rows and three equal columns; three of the row
		/// heights come from the view model, so it can resize or collapse the headline, clock-name
		/// and EMV rows.
		/// </summary>
		private Grid CreateHeaderGrid()
		{
			var headerGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(5)
			};
			Grid.SetRow(headerGrid, 0);
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			// The headline row takes its height from ProjectHeadline.GridHeight rather than a
			// fixed value.
			var headlineRow = new RowDefinition();
			headlineRow.SetBinding(RowDefinition.HeightProperty, "ProjectHeadline.GridHeight");
			headerGrid.RowDefinitions.Add(headlineRow);
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			var clockNameRow = new RowDefinition();
			clockNameRow.SetBinding(RowDefinition.HeightProperty, "UhrenNameHeight");
			headerGrid.RowDefinitions.Add(clockNameRow);
			var emvRow = new RowDefinition();
			emvRow.SetBinding(RowDefinition.HeightProperty, "EMV.GridHeight");
			headerGrid.RowDefinitions.Add(emvRow);
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			var headlineStack = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.Center
			};
			// Spans all three columns so the headline frame and the operating-mode view use the
			// full width.
			Grid.SetRow(headlineStack, 0);
			Grid.SetColumn(headlineStack, 0);
			Grid.SetColumnSpan(headlineStack, 3);

			var headlineFrame = new Frame
			{
				Style = FindResource("RemoteCancelSaveFrameStyle") as Style,
				Padding = new Thickness(0),
				Margin = new Thickness(0),
				VerticalOptions = LayoutOptions.Center
			};

			var headlineGrid = new Grid
			{
				Margin = new Thickness(10, 0, 10, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			// Two equal columns put the title on the left and the device time, right-aligned, on
			// the right.
			headlineGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			headlineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			headlineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var headlineLabel = new Label
			{
				Style = FindResource("RemoteCancelSaveLabelStyle") as Style,
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalOptions = LayoutOptions.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			Grid.SetRow(headlineLabel, 0);
			Grid.SetColumn(headlineLabel, 0);
			headlineLabel.SetBinding(Label.TextProperty, "ProjectHeadline.TimeProgrammHeadline");
			headlineGrid.Children.Add(headlineLabel);

			var headlineTimeLabel = new Label
			{
				Style = FindResource("RemoteCancelSaveLabelStyle") as Style,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalTextAlignment = TextAlignment.End,
				HorizontalTextAlignment = TextAlignment.End
			};
			Grid.SetRow(headlineTimeLabel, 0);
			Grid.SetColumn(headlineTimeLabel, 1);
			headlineTimeLabel.SetBinding(Label.TextProperty, "DeviceTime");
			headlineGrid.Children.Add(headlineTimeLabel);

			headlineFrame.Content = headlineGrid;
			headlineStack.Children.Add(headlineFrame);

			// The operating-mode view sits under the headline frame in the same stack, so both
			// share header row 0.
			var opModeView = new ProjectOPModeView
			{
				Margin = new Thickness(5, 0, 5, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			opModeView.SetBinding(ProjectOPModeView.ViewDefinitionsProperty, "OPModeBinding");
			headlineStack.Children.Add(opModeView);

			headerGrid.Children.Add(headlineStack);

			// Spans two of the three columns; its visibility is bound, and tapping it runs the
			// rename command.
			var projectNameLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
			};
			Grid.SetRow(projectNameLabel, 1);
			Grid.SetColumn(projectNameLabel, 0);
			Grid.SetColumnSpan(projectNameLabel, 2);
			projectNameLabel.SetBinding(Label.TextProperty, "ProjektName");
			projectNameLabel.SetBinding(Label.TextColorProperty, "OEMButtonTextColor");
			projectNameLabel.SetBinding(VisualElement.IsVisibleProperty, "IsProjectNameVisible");
			var projectNameTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			projectNameTap.SetBinding(TapGestureRecognizer.CommandProperty, "Command_ChangeProjektName");
			projectNameLabel.GestureRecognizers.Add(projectNameTap);
			headerGrid.Children.Add(projectNameLabel);

			// Has no visibility binding here, so it stays hidden; its row height is still bound
			// through UhrenNameHeight.
			var clockNameLabel = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
				IsVisible = false
			};
			Grid.SetRow(clockNameLabel, 2);
			Grid.SetColumn(clockNameLabel, 0);
			Grid.SetColumnSpan(clockNameLabel, 3);
			clockNameLabel.SetBinding(Label.TextProperty, "UhrenName");
			clockNameLabel.SetBinding(Label.TextColorProperty, "OEMButtonTextColor");
			var clockNameTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			clockNameTap.SetBinding(TapGestureRecognizer.CommandProperty, "Command_ChangeUhrenName");
			clockNameLabel.GestureRecognizers.Add(clockNameTap);
			headerGrid.Children.Add(clockNameLabel);

			var emvView = new EMVView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow(emvView, 3);
			Grid.SetColumn(emvView, 0);
			Grid.SetColumnSpan(emvView, 2);
			emvView.SetBinding(EMVView.CustomBindingProperty, "EMV");
			headerGrid.Children.Add(emvView);

			// DeviceTime is also bound in the headline, and this copy starts hidden with no
			// visibility binding.
			var deviceTimeLabel = new Label
			{
				TextColor = Color.Black,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.Center,
				IsVisible = false
			};
			Grid.SetRow(deviceTimeLabel, 4);
			Grid.SetColumn(deviceTimeLabel, 1);
			Grid.SetColumnSpan(deviceTimeLabel, 2);
			deviceTimeLabel.SetBinding(Label.TextProperty, "DeviceTime");
			headerGrid.Children.Add(deviceTimeLabel);

			return headerGrid;
		}

		/// <summary>
		/// Goes into main row 1, and its visibility follows IsChannelSwitcherVisible. A separator
		/// fills row 0 across both columns, and the humidity and temperature frames sit side by
		/// side in row 1.
		/// </summary>
		private Grid CreateSwitcherGrid()
		{
			var switcherGrid = new Grid { ColumnSpacing = 0 };
			Grid.SetRow(switcherGrid, 1);
			switcherGrid.SetBinding(VisualElement.IsVisibleProperty, "IsChannelSwitcherVisible");
			switcherGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			switcherGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			switcherGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			switcherGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			switcherGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var separator = CreateSeparator(0, 2);
			switcherGrid.Children.Add(separator);

			switcherGrid.Children.Add(CreateSwitcherFrame(0, "rhSWTFrameBackgroundcolor", "rHSWTListLabel", "rHSWTListLabelColor", ClimateSWTSwitcherCommands.en_Humidity));
			switcherGrid.Children.Add(CreateSwitcherFrame(1, "tempSWTFrameBackgroundcolor", "tempSWTListLabel", "tempSWTListLabelColor", ClimateSWTSwitcherCommands.en_Temperatur));

			return switcherGrid;
		}

		/// <summary>
		/// Builds one switcher tab whose background, text and text colour come from the binding
		/// paths passed in. Both tabs bind the same SWTSwitcherClicked command and differ only in
		/// the enum value sent as CommandParameter. For example, a tap on column 1 sends
		/// en_Temperatur.
		/// </summary>
		private Frame CreateSwitcherFrame(int column, string backgroundPath, string textPath, string textColorPath, ClimateSWTSwitcherCommands command)
		{
			var frame = new Frame
			{
				Style = FindResource("ClimateKomfortEcoSWTBaseFrameStyle") as Style,
				Padding = new Thickness(5)
			};
			Grid.SetRow(frame, 1);
			Grid.SetColumn(frame, column);
			frame.SetBinding(VisualElement.BackgroundColorProperty, backgroundPath);

			var tap = new TapGestureRecognizer
			{
				CommandParameter = command,
				NumberOfTapsRequired = 1
			};
			tap.SetBinding(TapGestureRecognizer.CommandProperty, "SWTSwitcherClicked");
			frame.GestureRecognizers.Add(tap);

			// Middle truncation keeps both ends of a long caption visible in the half-width frame.
			var label = new Label
			{
				Style = FindResource("ClimateKomfortEcoSWTLabelStyle") as Style,
				LineBreakMode = LineBreakMode.MiddleTruncation
			};
			label.SetBinding(Label.TextProperty, textPath);
			label.SetBinding(Label.TextColorProperty, textColorPath);
			frame.Content = label;

			return frame;
		}

		/// <summary>
		/// Five equal columns with captions only in columns 1 to 4, so column 0 stays empty and
		/// shifts the four captions right. Separators in rows 0 and 2 span all five columns and
		/// frame the captions.
		/// </summary>
		private Grid CreateModesGrid()
		{
			var modesGrid = new Grid();
			Grid.SetRow(modesGrid, 2);
			modesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			modesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			modesGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			for (int i = 0; i < 5; i++)
			{
				modesGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
			}

			modesGrid.Children.Add(CreateSeparator(0, 5));
			modesGrid.Children.Add(CreateModeLabel(1, "ClimaModes.ClimateModeOnMorningText"));
			modesGrid.Children.Add(CreateModeLabel(2, "ClimaModes.ClimateModeOffMorningText"));
			modesGrid.Children.Add(CreateModeLabel(3, "ClimaModes.ClimateModeOnEveningText"));
			modesGrid.Children.Add(CreateModeLabel(4, "ClimaModes.ClimateModeOffEveningText"));
			modesGrid.Children.Add(CreateSeparator(2, 5));

			return modesGrid;
		}

		/// <summary>
		/// Places a caption in row 1 of the modes grid; its text comes from the given ClimaModes
		/// binding path.
		/// </summary>
		private Label CreateModeLabel(int column, string textPath)
		{
			var label = new Label
			{
				Style = FindResource("ClimateKomfortECOSytle") as Style
			};
			Grid.SetRow(label, 1);
			Grid.SetColumn(label, column);
			label.SetBinding(Label.TextProperty, textPath);
			return label;
		}

		/// <summary>
		/// Always starts at column 0, so columnSpan alone decides how wide the horizontal line is.
		/// </summary>
		private BoxView CreateSeparator(int row, int columnSpan)
		{
			var separator = new BoxView
			{
				Style = FindResource("BoxViewSeperatorLineHorizontal") as Style
			};
			Grid.SetRow(separator, row);
			Grid.SetColumn(separator, 0);
			Grid.SetColumnSpan(separator, columnSpan);
			return separator;
		}

		/// <summary>
		/// Checks the page's own dictionary before the application's, so a page-level key overrides
		/// an application-wide one. A missing key returns null. Callers cast with "as Style" and
		/// test with "is Color", so for example an absent "UserThemBackgroundColor" leaves the
		/// default background in place.
		/// </summary>
		private object FindResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}
	}
}
