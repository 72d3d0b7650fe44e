/*
 * Shows a modal popup that tracks a download's progress. DownloadProgressHasChanged only stores
 * the latest percentage, and a repeating timer started by the constructor copies it into
 * ProgressValue and the percent label. At 100 % that timer stops and, if ActivateCloseTimer is
 * set, a one-second countdown closes the page. Cancel and Dispose both stop the updates and close
 * the page, and cancel raises CancelDownload first.
 */
using Save_n_carry.Models;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using Save_n_carry.Models.PopupAnimations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace Save_n_carry.Views.BluetoothLE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownUploadPage : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        #region Fields
        public double UpdateIntervallInSeconds { get; set; } = 1;
        string _PopUpHeadline = "Download";

        string _DownloadFileName;
        double _ProgressValue;
        double _ProgressWidth;
        Color _DownloadItemLabelTextColor;
        string _DownloadResultLabel;
        Color _DownloadResultLabelTextColor;

        /// <summary>
        /// Cleared when progress reaches 100 %, on cancel or on dispose, so the next tick of the
        /// update timer returns false and ends it.
        /// </summary>
        bool UpdateTimerActive = true;
        bool CloseTimerActive = true;
        /// <summary>
        /// Starting at 5 and decremented after each one-second tick, this reaches 0 on the sixth
        /// tick, so the page closes about six seconds after completion.
        /// </summary>
        int ClosePageAfterxSecondes = 5;

        double _ProgressChangedValue;
        /// <summary>
        /// When false, reaching 100 % only stops the updates and leaves the popup open for the
        /// caller to close.
        /// </summary>
        public bool ActivateCloseTimer = true;

        #endregion

        #region -------------- Constructor ---------------

        public DownUploadPage(double UpdateIntervallInSeconds = 1)
        {
            InitializeComponent();

            this.Animation = MyPopupAnimations.GetMyScaleAnimation();

            this.CloseWhenBackgroundIsClicked = false;

            this.UpdateIntervallInSeconds = UpdateIntervallInSeconds;

            OpenPage();


            // Set Screen Size dependend
            double width = Xamarin.Forms.Application.Current.MainPage.Width;
            // A width of 360 gives a bar of 260 and 800 gives 400; at 200 or less ProgressWidth
            // stays 0.
            if (width > 200)
            {
                if (width < 500)
                    ProgressWidth = width - 100;
                else //width >= 500
                    ProgressWidth = 400;
            }

            DownloadItemLabelTextColor = Color.Black;
            DownloadResultLabelTextColor = Color.Black;

            MinPercentLabel.Text = "0 %";
            MaxPercentLabel.Text = "100 %";

            CancelClicked = new RelayCommand(OnCancelClicked);

            BindingContext = this;

            UpdateTimer();
        }
        #endregion

        #region ------------------ Properties ------------

        // Headline of the popup window
        public string PopUpHeadline { get => _PopUpHeadline; set { _PopUpHeadline = value; OnPropertyChanged(null); } }
        /// <summary>
        /// Passing null to OnPropertyChanged marks every property as changed, so each of these
        /// setters refreshes all bindings on the page.
        /// </summary>
        public string DownloadFileName { get => _DownloadFileName; set { _DownloadFileName = value; OnPropertyChanged(null); } }

        public double ProgressValue { get => _ProgressValue; set { _ProgressValue = value; OnPropertyChanged(null); } }

        public double ProgressWidth { get => _ProgressWidth; set { _ProgressWidth = value; OnPropertyChanged(null); } }

        public Color DownloadItemLabelTextColor { get => _DownloadItemLabelTextColor; set => _DownloadItemLabelTextColor = value; }
        public string DownloadResultLabel { get => _DownloadResultLabel; set =>_DownloadResultLabel = value; }
        public Color DownloadResultLabelTextColor { get => _DownloadResultLabelTextColor; set => _DownloadResultLabelTextColor = value; }

        public RelayCommand CancelClicked { get; set; }

        public double ProgressChangedValue
        {
            get => _ProgressChangedValue;
            set
            {
                _ProgressChangedValue = value;
                OnPropertyChanged(null);
            }
        }

        #endregion

        #region ------- Events ------------------
        public delegate void CancelEventHandler(object sender, EventArgs args);
        public event CancelEventHandler CancelDownload;

        #endregion

        private void UpdateTimer()
        {
            Device.StartTimer(TimeSpan.FromSeconds(UpdateIntervallInSeconds), () =>
            {
                if (!UpdateTimerActive)
                    return false;

                // The handler stores a 0 to 100 percentage while the bar needs 0 to 1, so 42
                // becomes 0.42.
                double newValue = _ProgressChangedValue / 100;

                if (newValue != ProgressValue)
                {
                    CurrentPercentLabel.Text = (newValue * 100).ToString();

                    if (!PercentageLabel.IsVisible)
                    {
                        PercentageLabel.IsVisible = true;
                    }

                    ProgressValue = newValue;
                }

                if (newValue >= 1)
                {
                    UpdateTimerActive = false;

                    if (ActivateCloseTimer)
                        CloseTimer();
                }
                // Returning false tells Device.StartTimer not to schedule another tick.
                return UpdateTimerActive;
            });
        }

        private void CloseTimer()
        {
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (ClosePageAfterxSecondes <= 0)
                {
                    CloseTimerActive = false;
                    ClosePage();
                }
                ClosePageAfterxSecondes--;
                return CloseTimerActive;
            });
        }

        /// <summary>
        /// The constructor does not await this, so the rest of construction runs while the push is
        /// still pending.
        /// </summary>
        private async void OpenPage()
        {
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }

        public async void ClosePage()
        {
            try
            {
                // Pops the topmost popup only when the popup stack holds one; any exception from
                // the pop is discarded.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync();
                }
            }
            catch { }

        }

        // Stop the download
        private void OnCancelClicked()
        {
            // Subscribers hear of the cancel before the updates stop and the page closes.
            CancelDownload?.Invoke(this, EventArgs.Empty);

            UpdateTimerActive = false;

            ClosePage();
        }

        public void DownloadProgressHasChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // Writes the field rather than the property, so no binding refresh happens here; the
            // update timer picks the value up on its next tick.
            _ProgressChangedValue = e.ProgressPercentage;
        }

        #region ---- Clean up ------

        bool disposedValue = false;
        /// <summary>
        /// disposedValue makes repeat calls do nothing, so this path closes the page at most once;
        /// the disposing argument is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                
                disposedValue = true;

                UpdateTimerActive = false;

                ClosePage();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

    }
}
