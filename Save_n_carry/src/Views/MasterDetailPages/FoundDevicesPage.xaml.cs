// Written for this repo (the page was missing): the scan list of BLEScanViewModel, opened by the remote's plus
// button (BTRemoteViewModel). The view model starts and stops the logo's rotation with the scan.
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.ViewModels;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.MasterDetailPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FoundDevicesPage : ContentPage
    {
        /// <summary>
        /// Static, like the view model's calls: the logo of the page shown last rotates.
        /// </summary>
        public static CancellationTokenSource cancelRotationSource { get; set; } = new CancellationTokenSource();
        private static VisualElement RotatingLogo { get; set; }

        BLEScanViewModel ViewModel;

        public FoundDevicesPage(BLEScanViewModel ViewModel)
        {
            InitializeComponent();

            this.ViewModel = ViewModel;
            BindingContext = ViewModel;
            RotatingLogo = Logo;
        }

        /// <summary>
        /// Rotates the logo until cancelRotationSource is cancelled; a rotation still running is stopped first.
        /// </summary>
        public static async void RunAnimation()
        {
            cancelRotationSource.Cancel();
            cancelRotationSource = new CancellationTokenSource();
            CancellationToken ct = cancelRotationSource.Token;

            while (!ct.IsCancellationRequested)
            {
                await RotatingLogo.RotateTo(360, 800, Easing.Linear);
                await RotatingLogo.RotateTo(0, 0);
                await Task.Delay(1000);
            }
        }

        private void RestartScanButton_Clicked(object sender, EventArgs e)
        {
            CoreBLE.ScanForDevices();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.OnDisappearing();
        }
    }
}
