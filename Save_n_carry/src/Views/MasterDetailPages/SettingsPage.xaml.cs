/*
 * Backs a settings page. The project-taking constructor picks one of two view models by the static
 * BaseClassTest.IsBaseClassTestActive flag and binds it. Taps on the remote settings list become
 * the selected item on whichever model is bound. The view model's SWT list change is relayed
 * outward through SWTListHasToChangeEvent.
 */
using Save_n_carry.Models.BaseClasses.Properties;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.Project;
using Save_n_carry.Models.RemoteSettings;
using Save_n_carry.ViewModels.MasterDetailPages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : ContentPage
    {
        private SettingsViewModel ViewModel { get; set; }
        /// <summary>
        /// Raised only through ChangeSWTListEvent, which is wired only for the non-base-class view
        /// model; sender and args pass through unchanged.
        /// </summary>
        public event EventHandler SWTListHasToChangeEvent;

        #region base class
        /// <summary>
        /// Set only when the test flag is on, in which case ViewModel stays null.
        /// </summary>
        private Models.BaseClasses.ViewModels.SettingsViewModel BaseClassViewModel { get; set; }
        #endregion
        public SettingsPage()
        {
            InitializeComponent();

            ViewModel = new SettingsViewModel();
            BindingContext = ViewModel;
        }

        public SettingsPage(UserProject project, BLEDevice bLEDevice = null, bool IsRemote = false)
        {
            InitializeComponent();
            
            #region base class
            if (BaseClassTest.IsBaseClassTestActive)
            {
                BaseClassViewModel = new Models.BaseClasses.ViewModels.SettingsViewModel(project, bLEDevice, IsRemote);
                BindingContext = BaseClassViewModel;
            }
            else
            {
                ViewModel = new SettingsViewModel(project, bLEDevice, IsRemote);
                ViewModel.SWTListChangeEvent += ChangeSWTListEvent;
                BindingContext = ViewModel;
            }
            #endregion
        }
        private void RemoteSettingsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            RemoteSettingsClass.RemoteSettings item = (RemoteSettingsClass.RemoteSettings)e.Item;

            #region base class
            if (BaseClassTest.IsBaseClassTestActive)
            {
                BaseClassViewModel.SelectedItem = item;
            }
            else
            {
                ViewModel.SelectedItem = item;
            }
            #endregion
            
            ((ListView)sender).SelectedItem = null;
        }
        private void ChangeSWTListEvent(object sender, EventArgs e)
        {
            SWTListHasToChangeEvent?.Invoke(sender, e);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // ViewModel is null when the base-class view model is bound, so OnAppearing is not
            // forwarded in that case.
            if (ViewModel != null)
            {
                ViewModel.OnAppearing();
            }
        }
    }
}
