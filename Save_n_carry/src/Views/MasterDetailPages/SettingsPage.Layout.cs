/*
 * Builds the settings page in code: a grouped list whose cells a template selector picks, above a
 * bottom bar and a bound-height debug row.
 */
using Save_n_carry.Models;
using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.ViewModels;
using Save_n_carry.Views.ContentViews;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class SettingsPage : ContentPage
    {
               

        /// <summary>
        /// The secondary text template fills both the secondary text and entry slots of the
        /// selector.
        /// </summary>
        private void InitializeComponent()
        {
            var textCellTemplate = new DataTemplate(CreateTextCell);
            var operatingModeCellTemplate = new DataTemplate(CreateOperatingModeCell);
            var randomCellTemplate = new DataTemplate(CreateRandomCell);
            var switchCellTemplate = new DataTemplate(CreateSwitchCell);
            var secondaryTextCellTemplate = new DataTemplate(CreateSecondaryTextCell);
            var cycleSwitchCellTemplate = new DataTemplate(CreateCycleSwitchCell);
            var cycleEntryCellTemplate = new DataTemplate(CreateCycleEntryCell);

            Resources = new ResourceDictionary();
            Resources.Add("myTextCell", textCellTemplate);
            Resources.Add("myOperatingModeCell", operatingModeCellTemplate);
            Resources.Add("myRandomCell", randomCellTemplate);
            Resources.Add("mySwitchCell", switchCellTemplate);
            Resources.Add("mySecondaryTextCell", secondaryTextCellTemplate);
            Resources.Add("myCycleSwitchCell", cycleSwitchCellTemplate);
            Resources.Add("myCycleEntryCell", cycleEntryCellTemplate);

            var remoteTemplateSelector = new RemoteSettingsTemplateSelector
            {
                MyTextCellView = textCellTemplate,
                MySwitchCellView = switchCellTemplate,
                MyOperatingModeCell = operatingModeCellTemplate,
                MyRandomCell = randomCellTemplate,
                MySecondaryTextCell = secondaryTextCellTemplate,
                MySecondardEntryCell = secondaryTextCellTemplate,
                MyCycleSwitchCell = cycleSwitchCellTemplate,
                MyCycleEntryCell = cycleEntryCellTemplate
            };
            Resources.Add("RemoteTemplateSelector", remoteTemplateSelector);

            var mainGrid = new Grid();
            mainGrid.SetDynamicResource(VisualElement.StyleProperty, "ProjectViewBaseStyle");
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var debugRow = new RowDefinition();
            debugRow.SetBinding(RowDefinition.HeightProperty, "DebugWindow.DebugGridHeight");
            mainGrid.RowDefinitions.Add(debugRow);

            var scrollView = new ScrollView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scrollView, 0);

            var stackLayout = new StackLayout
            {
                BackgroundColor = (Color)Application.Current.Resources["BackgroundPrimaryColor"],
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var listGrid = new Grid
            {
                Margin = new Thickness(5),
                RowSpacing = 0,
                BackgroundColor = (Color)Application.Current.Resources["BackgroundPrimaryColor"],
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            listGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var listView = new ListView
            {
                StyleId = "RemoteSettingsListView",
                ItemTemplate = remoteTemplateSelector,
                IsGroupingEnabled = true,
                HasUnevenRows = true,
                BackgroundColor = (Color)Application.Current.Resources["UserThemBackgroundColor"],
                SeparatorColor = Color.Transparent,
                Footer = "",
                VerticalOptions = LayoutOptions.FillAndExpand,
                GroupHeaderTemplate = new DataTemplate(CreateGroupHeader)
            };
            Grid.SetRow(listView, 0);
            listView.SetBinding(ListView.ItemsSourceProperty, "SettingsList");
            listView.ItemTapped += RemoteSettingsListView_ItemTapped;
            RemoteSettingsListView = listView;

            listGrid.Children.Add(listView);
            stackLayout.Children.Add(listGrid);
            scrollView.Content = stackLayout;
            mainGrid.Children.Add(scrollView);

            var bottomBar = new BottomBarView
            {
                Style = (Style)Application.Current.Resources["BottomBarPos"]
            };
            Grid.SetRow(bottomBar, 1);
            mainGrid.Children.Add(bottomBar);

            var debugView = new DebugView();
            Grid.SetRow(debugView, 2);
            mainGrid.Children.Add(debugView);

            Content = mainGrid;
        }
	}
}
