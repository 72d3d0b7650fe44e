/*
 * Shows a popup that the background tap cannot close while a Bluetooth connection is made, with a
 * spinning icon and a progress bar sized from the main page width. The constructor starts a
 * rotation loop whose task and cancellation source are static, so all instances share one loop.
 * ClosePage cancels that loop and pops the popup, and OpenPage pushes it. Tapping cancel raises
 * CancelConnection and asks the master-detail page to disconnect.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Save_n_carry.Models.PopupAnimations;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.BluetoothLE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectingPage : PopupPage, IDisposable
    {
        public ConnectingPage()
        {
            InitializeComponent();

            //Animation
            this.Animation = MyPopupAnimations.GetMyScaleAnimation();

            //Rotation of wheel
            visualElement = RotatingIcon;
            RunAnimation();

            CloseWhenBackgroundIsClicked = false;

            //Set ProgressBar width
            double mainPageWidth = Application.Current.MainPage.Width;
            // Widths of 200 or less leave ProgressWidth at 0. A width of 300 gives 200, and 600 is
            // capped at 400.
            if(mainPageWidth  > 200)
            {
                if(mainPageWidth < 500)
                {
                    ProgressWidth = mainPageWidth -100;
                }
                else
                {
                    ProgressWidth = 400;
                }                
            }

            ConnectingLabel.Text = AppLanguages.AppResources.Localization.Connecting;
            // The page is its own binding source, so the property setters below notify its XAML
            // bindings.
            BindingContext = this;
        }

        //Progresswidth, for Miniconnecting in ProgressBars
        private double _ProgressWidth;
        public double ProgressWidth
        {
            get   { return _ProgressWidth; }
            set   { _ProgressWidth = value; OnPropertyChanged();     }
        }

        /// <summary>
        /// Reuses the NFC transfer headline, with the text "NFC" replaced by "BLE".
        /// </summary>
        private string _TransferViaBluetooth = AppLanguages.AppResources.Notifications.NFC.NFCDialog.Transfer_Dialog_Headline.Replace("NFC", "BLE") ?? "";
        public string TransferViaBluetooth
        {
            get  { return _TransferViaBluetooth; }
            set  { _TransferViaBluetooth = value; OnPropertyChanged();  }
        }

        //Open Dialog
        public async void OpenPage()
        {
            await App.Current.MainPage.Navigation.PushPopupAsync(this);
        }

        //Close Dialog
        public async void ClosePage()
        {
            try
            {               
                // Cancelling only stops the loop at its next check, so a rotation that has already
                // begun still completes.
                cancelRotationSource.Cancel();
                await App.Current.MainPage.Navigation.PopPopupAsync(true);
            }
            catch { }            
        }

        #region Rotation of wheel

        //Handle animation
        public static CancellationTokenSource cancelRotationSource { get; set; } = new CancellationTokenSource();
        private static Task RotationTask { get; set; }
        private static VisualElement visualElement { get; set; }
        public static void RunAnimation()
        {
            if (RotationTask == null)
            {
                RotationTask = Task.Factory.StartNew(() => { return RotateElement(visualElement, cancelRotationSource.Token); });
            }
            else
            {
                // A loop counts as running only in the Running state. In any other state the old
                // source is disposed and a fresh token starts a new loop.
                if (RotationTask.Status != TaskStatus.Running)
                {
                    cancelRotationSource.Dispose();
                    cancelRotationSource = new CancellationTokenSource();
                    RotationTask = Task.Factory.StartNew(() => { return RotateElement(visualElement, cancelRotationSource.Token); });
                }
            }
        }

        //Animation
        private static async Task RotateElement(VisualElement element, CancellationToken ct)
        {
            while (!ct.IsCancellationRequested)
            {
                // Each cycle turns 360 degrees linearly over 800 ms, snaps back to 0 at once, then
                // waits 1000 ms, which is about 1.8 s per cycle.
                await element.RotateTo(360, 800, Easing.Linear);
                await element.RotateTo(0, 0);
                await Task.Delay(1000);
            }
        }
        #endregion

        #region Dispose - Cancel, close late 


        private void CancelConnectionTapped(object sender, EventArgs e)
        {
            // Subscribers receive a null sender.
            this.CancelConnection?.Invoke(null, EventArgs.Empty);
            Save_n_carry.Views.MasterDetailPages.MDPage.currentMDPage.CreateDisconnect();

        }

        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            // Only sets the flag once, and later calls do nothing more.
            if (!disposedValue)
            {

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public event EventHandler CancelConnection;
        #endregion
    }
}
