// Written for this repo: the list and row builders that SettingsPage.Layout's code-built InitializeComponent names
// and no piece declares. Rows the pieces hold are taken from them (.TextCell, .CheckBoxCell, .SwitchCell,
// .CycleEntryAndGroupHeader); the operating-mode and secondary-text rows are new. BT_EquipmentSettingsPage
// and IndividualListViewPage take their missing rows from here too.
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class SettingsPage : ContentPage
    {
        private ListView RemoteSettingsListView;

        private object CreateTextCell() => LoadSettingItemTemplate();

        internal static ViewCell CreateRandomCell() => CreateSettingItemCell();

        /// <summary>
        /// The switch row looks its font up in the application's resources.
        /// </summary>
        internal static object CreateSwitchCell() => new SwitchItemTemplate(null).CreateContent();

        internal static ViewCell CreateCycleSwitchCell() => CreateOperatingModeCell();

        internal static object CreateCycleEntryCell() => new gs().LoadDataTemplate();

        private object CreateGroupHeader() => new gt { root = this }.LoadDataTemplate();

        private sealed partial class gs
        {
            internal object[] parentValues;
        }

        /// <summary>
        /// Framed row: the setting's name and a switch bound to IsSwitchToggeld (enabled by IsSwitchEnabled).
        /// </summary>
        internal static ViewCell CreateOperatingModeCell()
        {
            var itemLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center
            };
            itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
            itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");

            var itemSwitch = new Switch
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(itemSwitch, 1);
            itemSwitch.SetBinding(Switch.IsToggledProperty, "IsSwitchToggeld", BindingMode.TwoWay);
            itemSwitch.SetBinding(VisualElement.IsEnabledProperty, "IsSwitchEnabled");

            var itemGrid = new Grid { Margin = new Thickness(5), Padding = new Thickness(1) };
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.Children.Add(itemLabel);
            itemGrid.Children.Add(itemSwitch);

            var itemFrame = new Frame { Content = itemGrid };
            itemFrame.SetDynamicResource(VisualElement.StyleProperty, "OEMFrameItemStyle");

            var itemStack = new StackLayout { Spacing = 0, Margin = new Thickness(5, 5, 5, 0) };
            itemStack.Children.Add(itemFrame);
            return new ViewCell { View = itemStack };
        }

        /// <summary>
        /// Indented row under the one above it (e.g. latitude under the position method): name and value.
        /// </summary>
        internal static ViewCell CreateSecondaryTextCell()
        {
            var itemLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalOptions = LayoutOptions.Center
            };
            itemLabel.SetBinding(Label.TextProperty, "ItemLabel");
            itemLabel.SetBinding(Label.TextColorProperty, "ItemLabelColor");

            var itemValue = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(itemValue, 1);
            itemValue.SetBinding(Label.TextProperty, "ItemValue");
            itemValue.SetDynamicResource(Label.TextColorProperty, "OEMLabelTextColor");

            var itemGrid = new Grid { Margin = new Thickness(5), Padding = new Thickness(1) };
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemGrid.Children.Add(itemLabel);
            itemGrid.Children.Add(itemValue);

            var itemStack = new StackLayout { Spacing = 0, Margin = new Thickness(25, 0, 5, 0) };
            itemStack.Children.Add(itemGrid);
            return new ViewCell { View = itemStack };
        }
    }
}
