// Written for this repo: the list field, tap handler and row builders that IndividualListViewPage's code-built
// InitializeComponent names and no piece declares. Text and separator rows come from .TextAndSeparatorCells, the
// two-values rows from .TwoValuesTextCell, the other rows from SettingsPage; the centered headline is new. (The page has no constructor and
// no caller in the repo.)
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.ViewModels;
using Xamarin.Forms;

namespace Save_n_carry.Views.MasterDetailPages
{
    public partial class IndividualListViewPage : ContentPage
    {
        private ListView RemoteSettingsListView;

        private object CreateTextCell() => CreateItemValueTemplate().CreateContent();

        private object CreateTwoValuesTextCell() => LoadDataTemplate();

        private object CreateSoftwareValuesTextCell() => LoadDataTemplate();

        private object CreateSeperator() => CreateSeparatorTemplate().CreateContent();

        private static ViewCell CreateOperatingModeCell() => SettingsPage.CreateOperatingModeCell();

        private static ViewCell CreateRandomCell() => SettingsPage.CreateRandomCell();

        private static object CreateSwitchCell() => SettingsPage.CreateSwitchCell();

        private static ViewCell CreateCycleSwitchCell() => SettingsPage.CreateCycleSwitchCell();

        private static object CreateCycleEntryCell() => SettingsPage.CreateCycleEntryCell();

        private static ViewCell CreateSecondaryTextCell() => SettingsPage.CreateSecondaryTextCell();

        /// <summary>
        /// A bold, centered headline row (ItemLabel).
        /// </summary>
        private static ViewCell CreateCenteredHeadline()
        {
            var headline = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(5, 10, 5, 0)
            };
            headline.SetBinding(Label.TextProperty, "ItemLabel");
            headline.SetBinding(Label.TextColorProperty, "ItemLabelColor");
            return new ViewCell { View = headline };
        }

        private void RemoteSettingsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((BaseViewModel)BindingContext).SelectedItem = (RemoteSettingsClass.RemoteSettings)e.Item;
        }
    }
}
