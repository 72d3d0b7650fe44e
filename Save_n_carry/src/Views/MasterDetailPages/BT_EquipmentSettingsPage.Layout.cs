/*
 * Builds the settings page in code: it registers cell templates and a template selector as page
 * resources, then lays out a title, a headline, a device-name frame and a grouped list bound to
 * SettingsList above a bottom bar.
 */
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;
using Save_n_carry.Models.CustomElements;
using Save_n_carry.Models.TemplateSelector;
using Save_n_carry.Views.ContentViews;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class BT_EquipmentSettingsPage : ContentPage
    {
        private ListView SettingsListView;

        public BT_EquipmentSettingsPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            var textCellTemplate = new DataTemplate(CreateSettingsItemCell);
            var twoValuesTextCellTemplate = new DataTemplate(CreateItemCell);
            var operatingModeCellTemplate = new DataTemplate(SettingsPage.CreateOperatingModeCell);
            var randomCellTemplate = CreateSettingItemTemplate();
            var switchCellTemplate = LoadDataTemplate();
            var batteryCellTemplate = CreateEquipmentSettingItemTemplate();
            var softwareValuesTextCellTemplate = new DataTemplate(CreateItemCell);

            var pageResources = new ResourceDictionary
            {
                { "myTextCell", textCellTemplate },
                { "myTwoValuesTextCellCell", twoValuesTextCellTemplate },
                { "myOperatingModeCell", operatingModeCellTemplate },
                { "myRandomCell", randomCellTemplate },
                { "mySwitchCell", switchCellTemplate },
                { "myBatteryCell", batteryCellTemplate },
                { "mySoftwareValuesTextCellCell", softwareValuesTextCellTemplate }
            };

            var remoteTemplateSelector = new RemoteSettingsTemplateSelector
            {
                MyTextCellView = textCellTemplate,
                MySwitchCellView = switchCellTemplate,
                MyOperatingModeCell = operatingModeCellTemplate,
                MyRandomCell = randomCellTemplate,
                MyTwoValuesTextCell = twoValuesTextCellTemplate,
                MyBatteryCell = batteryCellTemplate,
                MySoftwareValuesTextCell = softwareValuesTextCellTemplate
            };
            pageResources.Add("RemoteTemplateSelector", remoteTemplateSelector);
            Resources = pageResources;

            var pageGrid = new Grid
            {
                Style = (Style)GetStaticResource("BasePageStyle")
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            var bottomBarRow = new RowDefinition();
            bottomBarRow.SetBinding(RowDefinition.HeightProperty, "ButtonBar.HeightRequest");
            pageGrid.RowDefinitions.Add(bottomBarRow);

            var firstRowGrid = new Grid
            {
                Style = (Style)GetStaticResource("BasePageFirstRowStyle")
            };
            Grid.SetRow(firstRowGrid, 0);
            firstRowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            firstRowGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6, GridUnitType.Star) });

            var titleLabel = new AdjustableLabel();
            Grid.SetRow(titleLabel, 0);
            titleLabel.SetBinding(Label.TextProperty, "MiPuckLabel");
            titleLabel.Font = (Font)GetStaticResource("InterStateFontBold");
            titleLabel.SetDynamicResource(VisualElement.StyleProperty, "AdjustableLabelStyle");
            titleLabel.FontSize = 100;
            firstRowGrid.Children.Add(titleLabel);

            var settingsGrid = new Grid
            {
                Margin = new Thickness(5),
                RowSpacing = 0,
                BackgroundColor = (Color)GetStaticResource("BackgroundPrimaryColor")
            };
            Grid.SetRow(settingsGrid, 1);
            settingsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            settingsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            settingsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var headlineLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Margin = new Thickness(5, 5, 5, 0)
            };
            Grid.SetRow(headlineLayout, 0);

            var headlineLabel = new Label
            {
                FontAttributes = FontAttributes.Bold
            };
            headlineLabel.Font = (Font)GetStaticResource("InterStateFontBold");
            headlineLabel.SetDynamicResource(Label.TextColorProperty, "OEMLabelTextColorStyle");
            headlineLabel.SetBinding(Label.TextProperty, "SettingsPageHeadline");
            headlineLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            headlineLabel.VerticalOptions = LayoutOptions.Center;
            headlineLayout.Children.Add(headlineLabel);
            settingsGrid.Children.Add(headlineLayout);

            var deviceNameFrame = new Frame
            {
                Style = (Style)GetStaticResource("ProjectMenuFrameStyle")
            };
            Grid.SetRow(deviceNameFrame, 1);

            var deviceNameInnerFrame = new Frame
            {
                Style = (Style)GetStaticResource("RemoteDevicesChildFrameStyle")
            };
            deviceNameInnerFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "OEMCustomBackgroundColor");

            var deviceNameLabel = new Label
            {
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
            };
            deviceNameLabel.SetBinding(Label.TextProperty, "DeviceNameHeadline");
            deviceNameLabel.VerticalOptions = LayoutOptions.Center;
            deviceNameLabel.HorizontalOptions = LayoutOptions.Center;
            deviceNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
            deviceNameInnerFrame.Content = deviceNameLabel;
            deviceNameFrame.Content = deviceNameInnerFrame;
            settingsGrid.Children.Add(deviceNameFrame);

            SettingsListView = new ListView();
            SettingsListView.StyleId = "SettingsListView";
            Grid.SetRow(SettingsListView, 2);
            SettingsListView.SetBinding(ListView.ItemsSourceProperty, "SettingsList");
            SettingsListView.ItemTemplate = remoteTemplateSelector;
            SettingsListView.ItemTapped += RemoteSettingsListView_ItemTapped;
            SettingsListView.IsGroupingEnabled = true;
            SettingsListView.HasUnevenRows = true;
            SettingsListView.BackgroundColor = (Color)GetStaticResource("UserThemBackgroundColor");
            SettingsListView.SeparatorColor = Color.Transparent;
            SettingsListView.Footer = "";
            SettingsListView.VerticalOptions = LayoutOptions.FillAndExpand;
            SettingsListView.GroupHeaderTemplate = CreateGroupHeaderTemplate();
            settingsGrid.Children.Add(SettingsListView);

            firstRowGrid.Children.Add(settingsGrid);
            pageGrid.Children.Add(firstRowGrid);

            var bottomBar = new BottomBarView
            {
                Style = (Style)GetStaticResource("BottomBarPos")
            };
            Grid.SetRow(bottomBar, 1);
            pageGrid.Children.Add(bottomBar);

            Content = pageGrid;
        }

        /// <summary>
        /// The page's own Resources are checked first, so the templates registered in
        /// InitializeComponent win; any other key falls back to the application-wide dictionary.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
