/*
 * Shows a configuration page: the constructor passes the page list, device data, unlock flag and
 * channel count to a view model used as binding context, and while the page is shown the view
 * model's static cancel event pops the main page's navigation stack.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Views.MasterDetailPages;
using Save_n_carry.Models.BluetoothLE;
using static Save_n_carry.Models.BluetoothLE.BTKonfiguration;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BTConfigurationPage : ContentPage
    {
        ViewModels.BTConfigurationViewModel ViewModel
        { get; set; }

        public BTConfigurationPage(List<BTKonfigurations> ConfigPages, 
            BLEDeviceStruct deviceToConnectTo, 
            BLEDevice currentBLEDevice, bool IsDeviceUnlocked = false, 
            int NoOfChannels = 1)
        {
            InitializeComponent();

            ViewModel = new ViewModels.BTConfigurationViewModel(ConfigPages, deviceToConnectTo, currentBLEDevice, IsDeviceUnlocked, NoOfChannels);

            // The event is static, so this page stays subscribed until OnDisappearing removes the
            // handler.
            ViewModels.BTConfigurationViewModel.BTConfigurationCancelClicked += UserClickedCancel;

            this.BindingContext = ViewModel;
        }

        async void UserClickedCancel(object sender, EventArgs e)
        {
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing before adding keeps exactly one subscription, even though the constructor
            // already added one before the first appearance.
            ViewModels.BTConfigurationViewModel.BTConfigurationCancelClicked -= UserClickedCancel;
            ViewModels.BTConfigurationViewModel.BTConfigurationCancelClicked += UserClickedCancel;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModels.BTConfigurationViewModel.BTConfigurationCancelClicked -= UserClickedCancel;
        }

        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning false leaves the back press unhandled, so the default back navigation
            // still proceeds.
            return false;
        }
    }
}
