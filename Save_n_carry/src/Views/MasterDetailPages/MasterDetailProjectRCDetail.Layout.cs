using Save_n_carry.Models;
using System.ComponentModel;
using Xamarin.Forms;
using Plugin.CreatePDF;
using ReactiveUI;
using Save_n_carry.Models.CommandParameter;
using System;
using Rg.Plugins.Popup.Services;
using Save_n_carry.Models.Helper;
using Plugin.Permissions;
using Rg.Plugins.Popup.Pages;
using Plugin.Connectivity;
using Save_n_carry.Views.ContentViews;
using Save_n_carry.Views.ContentViews.Remote;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class MasterDetailProjectRCDetail : ContentPage, INotifyPropertyChanged
    {      

        /// <summary> Baut die Oberfläche der Seite auf.
        /// </summary>
        private void InitializeComponent()
        {
            var inverter = new XamlBoolInverter();

            ProjectPage = this;
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            Title = "";
            Resources.Add("inverter", inverter);

            //Hauptraster
            var mainGrid = new Grid();
            mainGrid.SetDynamicResource(VisualElement.StyleProperty, "ProjectViewBaseStyle");
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var debugRow = new RowDefinition();
            debugRow.SetBinding(RowDefinition.HeightProperty, "DebugWindow.DebugGridHeight");
            mainGrid.RowDefinitions.Add(debugRow);

            var contentStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["BackgroundPrimaryColor"],
                Padding = new Thickness(5)
            };
            Grid.SetRow(contentStack, 0);

            //Kopfbereich
            var headerGrid = new Grid();
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var headlineRow = new RowDefinition();
            headlineRow.SetBinding(RowDefinition.HeightProperty, "ProjectHeadline.GridHeight");
            headerGrid.RowDefinitions.Add(headlineRow);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var emvRow = new RowDefinition();
            emvRow.SetBinding(RowDefinition.HeightProperty, "EMV.GridHeight");
            headerGrid.RowDefinitions.Add(emvRow);
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var headlineStack = new StackLayout { Spacing = 0 };
            Grid.SetRow(headlineStack, 0);
            Grid.SetColumn(headlineStack, 0);
            Grid.SetColumnSpan(headlineStack, 3);

            var headlineFrame = new Frame
            {
                Style = (Style)Application.Current.Resources["RemoteCancelSaveFrameStyle"],
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };

            var headlineGrid = new Grid
            {
                Margin = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            headlineGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            headlineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headlineGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var timeProgrammLabel = new Label
            {
                Style = (Style)Application.Current.Resources["RemoteCancelSaveLabelStyle"],
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            timeProgrammLabel.SetBinding(Label.TextProperty, "ProjectHeadline.TimeProgrammHeadline");
            Grid.SetRow(timeProgrammLabel, 0);
            Grid.SetColumn(timeProgrammLabel, 0);
            headlineGrid.Children.Add(timeProgrammLabel);

            var deviceTimeLabel = new Label
            {
                Style = (Style)Application.Current.Resources["RemoteCancelSaveLabelStyle"],
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End
            };
            deviceTimeLabel.SetBinding(Label.TextProperty, "DeviceTime");
            Grid.SetRow(deviceTimeLabel, 0);
            Grid.SetColumn(deviceTimeLabel, 1);
            headlineGrid.Children.Add(deviceTimeLabel);

            headlineFrame.Content = headlineGrid;
            headlineStack.Children.Add(headlineFrame);

            var opModeView = new ProjectOPModeView
            {
                Margin = new Thickness(5, 0, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            opModeView.SetBinding(ProjectOPModeView.ViewDefinitionsProperty, "OPModeBinding");
            headlineStack.Children.Add(opModeView);

            headerGrid.Children.Add(headlineStack);

            var projectNameLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label))
            };
            projectNameLabel.SetBinding(Label.TextProperty, "ProjektName");
            projectNameLabel.SetBinding(Label.TextColorProperty, "OEMButtonTextColor");
            projectNameLabel.SetBinding(VisualElement.IsVisibleProperty, "IsProjectNameVisible");
            var projectNameTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            projectNameTap.SetBinding(TapGestureRecognizer.CommandProperty, "Command_ChangeProjektName");
            projectNameLabel.GestureRecognizers.Add(projectNameTap);
            Grid.SetRow(projectNameLabel, 1);
            Grid.SetColumn(projectNameLabel, 0);
            Grid.SetColumnSpan(projectNameLabel, 3);
            headerGrid.Children.Add(projectNameLabel);

            var emvView = new EMVView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            emvView.SetBinding(EMVView.CustomBindingProperty, "EMV");
            Grid.SetRow(emvView, 2);
            Grid.SetColumn(emvView, 0);
            Grid.SetColumnSpan(emvView, 2);
            headerGrid.Children.Add(emvView);

            var hiddenDeviceTimeLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                IsVisible = false
            };
            hiddenDeviceTimeLabel.SetBinding(Label.TextProperty, "DeviceTime");
            Grid.SetRow(hiddenDeviceTimeLabel, 3);
            Grid.SetColumn(hiddenDeviceTimeLabel, 1);
            headerGrid.Children.Add(hiddenDeviceTimeLabel);

            contentStack.Children.Add(headerGrid);

            //Betriebsart und Schaltzeiten verschieben
            var operationGrid = new Grid();
            operationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            operationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            operationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            operationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            operationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            operationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            operationGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            var topSeparator = new BoxView
            {
                Style = (Style)Application.Current.Resources["BoxViewSeperatorLineHorizontal"]
            };
            Grid.SetRow(topSeparator, 0);
            Grid.SetColumn(topSeparator, 0);
            Grid.SetColumnSpan(topSeparator, 5);
            operationGrid.Children.Add(topSeparator);

            var operationModeGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                ColumnSpacing = 0
            };
            operationModeGrid.SetBinding(VisualElement.IsVisibleProperty, "IsCurrentProjectWithOPMode");
            Grid.SetRow(operationModeGrid, 1);
            Grid.SetColumn(operationModeGrid, 0);
            Grid.SetColumnSpan(operationModeGrid, 2);
            operationModeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            operationModeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            operationModeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            operationModeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var operationModeTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            operationModeTap.Tapped += OperationModeTapped;
            operationModeGrid.GestureRecognizers.Add(operationModeTap);

            Auto_Image = new Image { VerticalOptions = LayoutOptions.Center };
            Auto_Image.SetBinding(Image.SourceProperty, "OpertionMode_Auto_Image");
            Auto_Image.SetBinding(VisualElement.ScaleProperty, "OperationMode_Auto_Scale");
            Grid.SetRow(Auto_Image, 0);
            Grid.SetColumn(Auto_Image, 0);
            operationModeGrid.Children.Add(Auto_Image);

            Manual_Image = new Image { VerticalOptions = LayoutOptions.Center };
            Manual_Image.SetBinding(Image.SourceProperty, "OpertionMode_Manual_Image");
            Manual_Image.SetBinding(VisualElement.ScaleProperty, "OperationMode_Manual_Scale");
            Grid.SetRow(Manual_Image, 0);
            Grid.SetColumn(Manual_Image, 1);
            operationModeGrid.Children.Add(Manual_Image);

            Holiday_Image = new Image { VerticalOptions = LayoutOptions.Center };
            Holiday_Image.SetBinding(Image.SourceProperty, "OpertionMode_Holiday_Image");
            Holiday_Image.SetBinding(VisualElement.ScaleProperty, "OperationMode_Holiday_Scale");
            Grid.SetRow(Holiday_Image, 0);
            Grid.SetColumn(Holiday_Image, 2);
            operationModeGrid.Children.Add(Holiday_Image);

            operationGrid.Children.Add(operationModeGrid);

            var multiUpImage = new Image
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Source = "ic_triangle_hm_blue.png",
                Margin = new Thickness(-30, 0, 0, 0)
            };
            var multiUpTap = new TapGestureRecognizer();
            multiUpTap.Tapped += SWT_MultiUp_Clicked;
            multiUpImage.GestureRecognizers.Add(multiUpTap);
            Grid.SetRow(multiUpImage, 1);
            Grid.SetColumn(multiUpImage, 2);
            operationGrid.Children.Add(multiUpImage);

            var multiDownImage = new Image
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Source = "ic_triangle_hm_blue_down.png",
                Margin = new Thickness(-30, 0, 0, 0)
            };
            var multiDownTap = new TapGestureRecognizer();
            multiDownTap.Tapped += SWT_MultiDown_Clicked;
            multiDownImage.GestureRecognizers.Add(multiDownTap);
            Grid.SetRow(multiDownImage, 1);
            Grid.SetColumn(multiDownImage, 4);
            operationGrid.Children.Add(multiDownImage);

            contentStack.Children.Add(operationGrid);

            var bottomSeparator = new BoxView
            {
                Style = (Style)Application.Current.Resources["BoxViewSeperatorLineHorizontal"]
            };
            contentStack.Children.Add(bottomSeparator);

            //Liste der Schaltzeiten
            SchaltzeitenEinträge = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorColor = Color.Black,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                SelectionMode = ListViewSelectionMode.None,
                BackgroundColor = (Color)Application.Current.Resources["UserThemBackgroundColor"],
                Footer = ""
            };
            SchaltzeitenEinträge.SetBinding(ListView.ItemsSourceProperty, "SWT_List");
            SchaltzeitenEinträge.SetBinding(ListView.SelectedItemProperty, "SelectedRCItem");
            var switchTimeTemplate = new SwitchTimeRowTemplate();
            switchTimeTemplate.root = this;
            SchaltzeitenEinträge.ItemTemplate = new DataTemplate(switchTimeTemplate.LoadDataTemplate);
            contentStack.Children.Add(SchaltzeitenEinträge);

            SWTTimePicker = new TimePicker
            {
                IsVisible = false,
                BackgroundColor = (Color)Application.Current.Resources["UserThemBackgroundColor"]
            };
            contentStack.Children.Add(SWTTimePicker);

            mainGrid.Children.Add(contentStack);

            var clockNameLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label))
            };
            clockNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRemoteProject", converter: inverter));
            clockNameLabel.SetBinding(Label.TextProperty, "UhrenName");
            clockNameLabel.SetBinding(Label.TextColorProperty, "OEMButtonTextColor");
            var clockNameTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            clockNameTap.SetBinding(TapGestureRecognizer.CommandProperty, "Command_ChangeUhrenName");
            clockNameLabel.GestureRecognizers.Add(clockNameTap);
            Grid.SetRow(clockNameLabel, 2);
            mainGrid.Children.Add(clockNameLabel);

            var bottomBar = new BottomBarView
            {
                Style = (Style)Application.Current.Resources["BottomBarPos"]
            };
            bottomBar.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRemoteProject", converter: inverter));
            Grid.SetRow(bottomBar, 3);
            mainGrid.Children.Add(bottomBar);

            var remoteBottomBar = new BottomBar3ButtonView
            {
                VerticalOptions = LayoutOptions.End,
                Style = (Style)Application.Current.Resources["BottomBarPos"]
            };
            remoteBottomBar.SetBinding(VisualElement.IsVisibleProperty, "IsRemoteProject");
            Grid.SetRow(remoteBottomBar, 4);
            mainGrid.Children.Add(remoteBottomBar);

            var debugView = new DebugView();
            Grid.SetRow(debugView, 5);
            mainGrid.Children.Add(debugView);

            var pageStack = new StackLayout();
            pageStack.Children.Add(mainGrid);
            Content = pageStack;
        }
    }
}
