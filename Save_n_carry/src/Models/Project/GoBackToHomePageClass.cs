// Written for this repo (the class was missing): the home button of the pages pushed over the master page.
using Save_n_carry.Views.MasterDetailPages;
using Xamarin.Forms;

namespace Save_n_carry.Models.Project
{
    public static class GoBackToHomePageClass
    {
        /// <summary>
        /// Closes the pushed pages and their Bluetooth connection (MDPage.CloseBLEConnectionChanged) and shows the home page.
        /// </summary>
        public static async void GoBackToHomePage()
        {
            MDPage.currentMDPage.CreateDisconnect();
            await Application.Current.MainPage.Navigation.PopToRootAsync();
            MDPage.currentMDPage.StartseiteClicked();
        }

        /// <summary>
        /// Closes the pushed pages and shows the remote page.
        /// </summary>
        public static async void GoBackToRemotePage()
        {
            await Application.Current.MainPage.Navigation.PopToRootAsync();
            MDPage.currentMDPage.ShowStaticNavigationPage(MDPage.en_Navigations.BT_REMOTE);
        }
    }
}
