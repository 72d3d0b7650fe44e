/*
 * Shows a popup that reports the status of a Bluetooth or NFC transfer, binding its labels,
 * colors, progress bar and error text to its own properties. A shared static rotation task spins
 * an icon until a result string is assigned. The constructor chooses the headline and image, sizes
 * the progress bar and can push the popup at once. Callers then close it either immediately or
 * after a delay through a cancelable timer. IsPageClosed and CloseInFrontOfOpen let a close that
 * is requested before the open finishes still remove the popup once it has been pushed.
 */
using Save_n_carry.Models;
using Save_n_carry.Models.Helper;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.ScreenSize;
using Plugin.NFCDataTransfer.Shared;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppLanguages;
using static Plugin.NFCDataTransfer.Shared.NFCData;
using Rg.Plugins.Popup.Extensions;

namespace Save_n_carry.Views.BluetoothLE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BLETransceivePopUpPageV2 : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        /// <summary>
        /// Headline text; in Bluetooth mode it is the NFC dialog headline with "NFC" replaced by
        /// "Bluetooth".
        /// </summary>
        private string _SchreibenViaBLE;
        /// <summary>
        /// Both events are raised with a null sender, so handlers cannot tell which popup instance
        /// fired them.
        /// </summary>
        public event EventHandler CancelEvent;
        public event EventHandler CloseEvent;

        private Double _ProgressValue;
        public RelayCommand CancelClicked { get; set; }

        /// <summary>
        /// Set when a close is requested while this page is not found in the navigation stack, so
        /// OpenPage pops the popup right after pushing it.
        /// </summary>
        private bool CloseInFrontOfOpen { get; set; }

        /// <summary>
        /// Ensures the timer's elapsed handler is attached only once, even if ClosePageAfter is
        /// called with a delay several times.
        /// </summary>
        private bool CloseTimerHandlerAdded { get; set; }

        /// <summary>
        /// Animation flag read by the single timer handler, so the most recent ClosePageAfter call
        /// decides whether the delayed close animates.
        /// </summary>
        private bool CloseTimerAnimate { get; set; } = true;

        public string SchreibenViaBLE
        {
            get => _SchreibenViaBLE;
            set
            {
                _SchreibenViaBLE = value;
                OnPropertyChanged();
            }
        }


        private string _BLEConnected = AppResources.Localization.Connected;
        public string BLEConnected
        {
            get => _BLEConnected;
            set
            {
                _BLEConnected = value;
                OnPropertyChanged();
            }
        }

        private string _BLEResult = "";
        public string BLEResult
        {
            get => _BLEResult;
            set
            {
                _BLEResult = value;
                OnPropertyChanged();
                // Any non-null assignment, including an empty string, stops the shared icon
                // rotation. The field initializer does not run this setter, so the spinner keeps
                // turning at startup.
                if (_BLEResult != null)
                {
                    cancelRotationSource.Cancel(); 
                }
            }
        }

      
        private string _ErrorDescription = "";
        public string ErrorDescription
        {
            get => _ErrorDescription;
            set
            {
                _ErrorDescription = value;
                OnPropertyChanged();
            }
        }

        private bool _ActivityIndicatorIsRunning = true;
        public bool ActivityIndicatorIsRunning
        {
            get => _ActivityIndicatorIsRunning;
            set
            {
                _ActivityIndicatorIsRunning = value;
                OnPropertyChanged();
            }
        }


        private Color _BLEConnectedTextColor = Color.Black;
        public Color BLEConnectedTextColor
        {
            get => _BLEConnectedTextColor;
            set
            {
                _BLEConnectedTextColor = value;
                OnPropertyChanged();
            }
        }

        private Color _BLEResultTextColor = Color.Gray;
        public Color BLEResultTextColor
        {
            get => _BLEResultTextColor;
            set
            {
                _BLEResultTextColor = value;
                OnPropertyChanged();
            }
        }

        private Color _ErrorTextColor = Color.Red;
        public Color ErrorTextColor
        {
            get => _ErrorTextColor;
            set
            {
                _ErrorTextColor = value;
                OnPropertyChanged();
            }
        }


        private Double _ProgressWidth;

        public Double ProgressValue
        {
            get => _ProgressValue;
            set
            {
                _ProgressValue = value;
                OnPropertyChanged();
            }
        }


        public Double ProgressWidth
        {
            get => _ProgressWidth;
            set
            {
                _ProgressWidth = value;
                OnPropertyChanged();
            }
        }

        private bool _ProgressIsVisible = false;
        public bool ProgressIsVisible
        {
            get => _ProgressIsVisible;
            set
            {
                _ProgressIsVisible = value;
                OnPropertyChanged();
            }
        }

        private bool _IsErrorVisible = false;
        public bool IsErrorVisible
        {
            get => _IsErrorVisible;
            set
            {
                _IsErrorVisible = value;
                OnPropertyChanged();
            }
        }


        private bool disposedValue;

        /// <summary>
        /// Starts as true so the first OpenPage call pushes the popup; OpenPage clears it and
        /// ClosePage sets it again.
        /// </summary>
        public bool IsPageClosed { get; set; } = true;

        CancelableTimer ClosePageTimer = new CancelableTimer();


        public BLETransceivePopUpPageV2(bool IsBLEPopUp = true, bool OpenPopUpAtStart = true, bool ShowBackbutton = true)
        {

            InitializeComponent();

            this.Animation = MyPopupAnimations.GetMyScaleAnimation();


            // The rotating element is static, so the latest instance's icon becomes the target for
            // any rotation task started afterwards.
            visualElement = RotatingIcon;
            RunAnimation();

            CloseWhenBackgroundIsClicked = false;
            CloseImage.IsVisible = ShowBackbutton;


            CancelClicked =
                new RelayCommand(OnCancelClicked);

            if (IsBLEPopUp)
            {
                SchreibenViaBLE = AppResources.Notifications.NFC.NFCDialog.Transfer_Dialog_Headline.Replace("NFC", "Bluetooth");
                TransferImage.Source = "ic_bluetooth.png";
            }
            else
            {
                SchreibenViaBLE = AppResources.Notifications.NFC.NFCDialog.Transfer_Dialog_Headline;
                TransferImage.Source = "nfc_neu.png";
                TransferImage.Scale = 0.8;


            }

            // Progress bar width follows the main page width: 360 gives 360 - 100 = 260, 800 is
            // capped at 400, and 200 or less leaves it at 0.
            Double width = Application.Current.MainPage.Width;

            if (width > 200)
            {
                if (width < 500)
                {
                    ProgressWidth = width - 100;
                }
                else
                {
                    ProgressWidth = 400;
                }
            }



            // When opening here, the push happens before BindingContext is set on the line below,
            // because OpenPage is async void and is not awaited.
            if (OpenPopUpAtStart)
            {
                OpenPage(true);
            }

            this.BindingContext = this;

        }



        /// <summary>
        /// Notifies listeners first, then closes without delay; the timer is stopped again in case
        /// a delayed close was pending.
        /// </summary>
        private async void OnCancelClicked()
        {
            CancelEvent?.Invoke(null, EventArgs.Empty);

            await ClosePageAfter(0, true);
            ClosePageTimer.Stop();
        }

        /// <summary>
        /// Static, so every popup instance shares one rotation token; cancelling it through
        /// BLEResult stops the animation for all of them.
        /// </summary>
        public static CancellationTokenSource cancelRotationSource { get; set; } = new CancellationTokenSource();
        static Task RotationTask { get; set; }
        /// <summary>
        /// Starts a rotation task only when none exists or the current one is not in the Running
        /// state. In the second case, the old token is cancelled and replaced before the new task
        /// starts.
        /// </summary>
        public static void RunAnimation()
        {
            if (RotationTask == null)
            {
                RotationTask = Task.Factory.StartNew(() => RotateElement(visualElement, cancelRotationSource.Token));
            }
            else if (RotationTask.Status != TaskStatus.Running)
            {
                cancelRotationSource.Cancel();
                cancelRotationSource.Dispose();
                cancelRotationSource = new CancellationTokenSource();

                RotationTask = Task.Factory.StartNew(() => RotateElement(visualElement, cancelRotationSource.Token));
            }


        }



        private static VisualElement visualElement { get; set; }



        /// <summary>
        /// Each cycle spins to 360 degrees over 800 ms, snaps back to 0 without animation and waits
        /// one second. Cancellation is checked only at the top of the loop, so a cycle already
        /// under way finishes.
        /// </summary>
        static async Task RotateElement(VisualElement element, CancellationToken ct)
        {
            while (!ct.IsCancellationRequested)
            {

                await Task.WhenAll(
                    element.RotateTo(360, 800, Easing.Linear));
                await element.RotateTo(0, 0, null);
                await Task.Delay(1000);

            }
        }



        /// <summary>
        /// With Seconds &gt; 0 the method returns as soon as the timer starts, so it returns false
        /// and the handler's later result is not seen. With 0 or less it closes at once and returns
        /// ClosePage's result, or false if that throws.
        /// </summary>
        public async Task<bool> ClosePageAfter(int Seconds, bool Animate = true)
        {

            bool result = false;

            if (!Application.Current.MainPage.Navigation.NavigationStack.Contains(this))
            {
                CloseInFrontOfOpen = true;
            }

            if (Seconds > 0)
            {
                ClosePageTimer.timespan = TimeSpan.FromSeconds(Seconds);
                CloseTimerAnimate = Animate;
                if (!CloseTimerHandlerAdded)
                {
                    CloseTimerHandlerAdded = true;
                    ClosePageTimer.TimerElapsedEvent += async (s, e) =>
                    {
                        result = await ClosePage(CloseTimerAnimate);
                        CloseEvent?.Invoke(null, EventArgs.Empty);

                    };
                }
                ClosePageTimer.Start(false);

            }
            else
            {
                try
                {
                    bool b = await ClosePage(Animate);
                    result = b;

                }
                catch (Exception)
                {

                }


            }

            return result;
        }

        /// <summary>
        /// Pushes the popup only if it is not in the navigation stack and is marked closed. If a
        /// close was requested earlier, it pops again without animation straight after the push.
        /// </summary>
        public async void OpenPage(bool Animate = true)
        {

            if (!Application.Current.MainPage.Navigation.NavigationStack.Contains(this))
            {
                if (IsPageClosed)
                {

                    IsPageClosed = false;

                    await Application.Current.MainPage.Navigation.PushPopupAsync(this, Animate);



                }

                if (CloseInFrontOfOpen)
                {
                    await ClosePage(false);
                }

            }
        }



        /// <summary>
        /// Pops the topmost popup from the main page and stops any pending delayed close. Any
        /// exception from the navigation call is turned into a false return, and IsPageClosed then
        /// stays unchanged.
        /// </summary>
        public async Task<bool> ClosePage(bool Animate = true)
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopPopupAsync(Animate);
                IsPageClosed = true;

                ClosePageTimer.Stop();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Adds the X and Y of the close image and of each ancestor until a parent of type App is
        /// reached, then scales the sums by the screen factors. For example, offsets 10 + 20 + 0
        /// with a width factor of 2.0 give 60. When the image's direct parent is App, the raw
        /// unscaled offsets are returned.
        /// </summary>
        public TouchStruct GetPositionOfCancelElement()
        {
            var res = new TouchStruct();
            VisualElement element = CloseImage;

            // Convert.ToInt16 rounds each double coordinate and throws for values outside the
            // short range.
            res.TouchedXPosition = Convert.ToInt16(element.X);
            res.TouchedYPosition = Convert.ToInt16(element.Y);

            if (element.Parent.GetType() != typeof(App))
            {
                VisualElement elementX = (VisualElement)element.Parent;
                while (elementX != null)
                {
                    res.TouchedXPosition = res.TouchedXPosition + Convert.ToInt16(elementX.X);
                    res.TouchedYPosition = res.TouchedYPosition + Convert.ToInt16(elementX.Y);
                    if (elementX.Parent.GetType() == typeof(App))
                    {
                        elementX = null;
                    }
                    else
                    {
                        elementX = (VisualElement)elementX.Parent;
                    }
                }

                res.TouchedXPosition = (int)(res.TouchedXPosition * ScreenSize.PixelToDPIFactor_Width);
                res.TouchedYPosition = (int)(res.TouchedYPosition * ScreenSize.PixelToDPIFactor_Height);
            }
            return res;
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the back button does not close the
        /// popup.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            return true;
        }

        /// <summary>
        /// Returning false keeps the popup open on outside taps, matching
        /// CloseWhenBackgroundIsClicked being false.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            base.OnBackgroundClicked();
            return false;
        }

        /// <summary>
        /// Disposal only records that it happened. It does not cancel the static rotation token or
        /// stop the close timer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
