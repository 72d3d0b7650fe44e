/*
 * Builds the page in code: registered cell templates feed a selector that renders each item of the
 * bound ItemList.
 */
using Save_n_carry.Models.CustomElements;
using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.Views.ContentViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages 
	{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class IndividualListViewPage : ContentPage
		{
		/// <summary>
		/// The bottom row's height binds to ButtonBar.HeightRequest on the binding context, so the
		/// bar's row follows that value.
		/// </summary>
		private void InitializeComponent()
			{
			var resources = new ResourceDictionary();
			Resources = resources;

			var textCell = new DataTemplate(CreateTextCell);
			resources.Add("myTextCell", textCell);
			var twoValuesTextCell = new DataTemplate(CreateTwoValuesTextCell);
			resources.Add("myTwoValuesTextCell", twoValuesTextCell);
			var operatingModeCell = new DataTemplate(CreateOperatingModeCell);
			resources.Add("myOperatingModeCell", operatingModeCell);
			var randomCell = new DataTemplate(CreateRandomCell);
			resources.Add("myRandomCell", randomCell);
			var switchCell = new DataTemplate(CreateSwitchCell);
			resources.Add("mySwitchCell", switchCell);
			var softwareValuesTextCell = new DataTemplate(CreateSoftwareValuesTextCell);
			resources.Add("mySoftwareValuesTextCell", softwareValuesTextCell);
			var cycleSwitchCell = new DataTemplate(CreateCycleSwitchCell);
			resources.Add("myCycleSwitchCell", cycleSwitchCell);
			var cycleEntryCell = new DataTemplate(CreateCycleEntryCell);
			resources.Add("myCycleEntryCell", cycleEntryCell);
			var centeredHeadline = new DataTemplate(CreateCenteredHeadline);
			resources.Add("CenteredHeadline", centeredHeadline);
			var secondaryTextCell = new DataTemplate(CreateSecondaryTextCell);
			resources.Add("mySecondaryTextCell", secondaryTextCell);
			var seperator = new DataTemplate(CreateSeperator);
			resources.Add("Seperator", seperator);

			var templateSelector = new RemoteSettingsTemplateSelector
				{
				MyTextCellView = textCell,
				MySwitchCellView = switchCell,
				MyOperatingModeCell = operatingModeCell,
				MyRandomCell = randomCell,
				MyTwoValuesTextCell = twoValuesTextCell,
				MySoftwareValuesTextCell = softwareValuesTextCell,
				MyCenteredHeadline = centeredHeadline,
				MyCycleSwitchCell = cycleSwitchCell,
				MyCycleEntryCell = cycleEntryCell,
				MySecondaryTextCell = secondaryTextCell,
				Seperator = seperator
				};
			resources.Add("RemoteTemplateSelector", templateSelector);

			var appResources = Application.Current.Resources;

			var pageGrid = new Grid();
			pageGrid.Style = (Style)appResources["BasePageStyle"];
			pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			var bottomBarRow = new RowDefinition();
			bottomBarRow.SetBinding(RowDefinition.HeightProperty, new Binding("ButtonBar.HeightRequest"));
			pageGrid.RowDefinitions.Add(bottomBarRow);

			var contentGrid = new Grid();
			Grid.SetRow(contentGrid, 0);
			contentGrid.Style = (Style)appResources["BasePageFirstRowStyle"];
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
			contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });

			var headlineLabel = new AdjustableLabel();
			Grid.SetRow(headlineLabel, 0);
			headlineLabel.SetBinding(Label.TextProperty, new Binding("MiPuckLabel"));
			headlineLabel.Font = (Font)appResources["InterStateFontBold"];
			headlineLabel.SetDynamicResource(VisualElement.StyleProperty, "AdjustableLabelStyle");
			headlineLabel.FontSize = 100;
			contentGrid.Children.Add(headlineLabel);

			var listView = new ListView();
			listView.StyleId = "RemoteSettingsListView";
			RemoteSettingsListView = listView;
			Grid.SetRow(listView, 1);
			listView.SetBinding(ListView.ItemsSourceProperty, new Binding("ItemList"));
			listView.ItemTemplate = templateSelector;
			listView.ItemTapped += RemoteSettingsListView_ItemTapped;
			listView.IsGroupingEnabled = false;
			listView.HasUnevenRows = true;
			listView.BackgroundColor = (Color)appResources["UserThemBackgroundColor"];
			listView.SeparatorColor = Color.Transparent;
			listView.Footer = "";
			listView.VerticalOptions = LayoutOptions.FillAndExpand;
			listView.SelectionMode = ListViewSelectionMode.None;
			contentGrid.Children.Add(listView);

			pageGrid.Children.Add(contentGrid);

			var bottomBar = new BottomBarView();
			Grid.SetRow(bottomBar, 1);
			bottomBar.SetDynamicResource(VisualElement.StyleProperty, "BottomBarPos");
			pageGrid.Children.Add(bottomBar);

			Content = pageGrid;
			}
		}
	}
