/*
 * Shows a popup that describes an NFC transfer and binds to itself to expose its description text,
 * progress-bar width and cancel state. The constructor sizes the progress bar from the main page
 * width and, by default, pushes the popup from a background task. A cancel tap runs the
 * RelayCommand, which raises CancelClickEvent, while setting CancelChanged to a new value raises
 * CancelNFCTransferChanged. GetPositionOfCancelElement adds the close image's offsets up its
 * parent chain and scales the sum with the pixel factors.
 */
using static Plugin.NFCDataTransfer.Shared.NFCData;
using static Save_n_carry.Models.ScreenSize.ScreenSize;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;
using Save_n_carry.Models;

namespace Save_n_carry.Views.NFCViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NFCDescriptionPage : PopupPage, INotifyPropertyChanged, IDisposable
    {
        string _NFCDescriptionText;
        public string Transfer
        {
            get { return _Transfer; }
            set { _Transfer = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Starts from the localized resource and falls back to an empty string when that resource
        /// is null.
        /// </summary>
        string _Transfer = AppLanguages.AppResources.Localization.Transfer ?? "";
        public string NFCDescriptionText
        {
            get { return _NFCDescriptionText; }
            set { _NFCDescriptionText = value; OnPropertyChanged(); }
        }


        double _ProgressWidth;
        public double ProgressWidth
        {
            get { return _ProgressWidth; }
            set { _ProgressWidth = value; OnPropertyChanged(); }
        }

        bool _ProgressIsVisible;
        public bool ProgressIsVisible
        {
            get { return _ProgressIsVisible; }
            set { _ProgressIsVisible = value; }
        }

        bool _CancelChanged = false;

        public bool CancelChanged
        {
            get { return _CancelChanged; }
            set 
            { 
                // Fires only on a real change, and before the field is stored, so a handler that
                // reads CancelChanged still sees the old value.
                if(_CancelChanged != value)
                {
                    CancelNFCTransferChanged?.Invoke();
                    _CancelChanged = value;
                }
            }
        }

        private bool CloseInFrontOfOpen { get; set; }

        public NFCDescriptionPage(bool OpenPopUpAtstart = true)
        {
            InitializeComponent();

            ProgressIsVisible = false;
            NFCDescriptionText = AppLanguages.AppResources.Notifications.NFC.NFCDialog.Descr_Dialog_Transceive;

            double width = Application.Current.MainPage.Width;
            // For example, a width of 350 gives 250 and a width of 800 gives 400. A width of 200
            // or less leaves ProgressWidth at 0.
            if (width > 200)
            {
                if (width < 500)
                {
                    ProgressWidth = width - 100;
                }
                else
                { ProgressWidth = 400; }
            }
            CancelClicked = new RelayCommand(new Action(OnCancelClicked));

            BindingContext = this;
            // The constructor returns without waiting, so the popup may not be shown yet when the
            // caller continues.
            if (OpenPopUpAtstart) Task.Factory.StartNew(() => OpenPage());
        }

        private void OnCancelClicked()
        {
            CancelClickEvent?.Invoke(null, EventArgs.Empty);
        }

        public RelayCommand CancelClicked { get; set; }

        public event EventHandler CancelClickEvent;
        public delegate void ChangedEventHandler();
        public event ChangedEventHandler CancelNFCTransferChanged;

        public async Task OpenPage(bool Animate = true)
        {
            // Pushes only when this page is not already in the main page's navigation stack.
            if (!Application.Current.MainPage.Navigation.NavigationStack.Contains(this))
            {
                await Application.Current.MainPage.Navigation.PushPopupAsync(this, Animate);
            }
        }

        public async Task ClosePage(bool Animate = true)
        {
            try
            {
                // Any exception from the pop is ignored, so the caller never sees a failed close.
                await Application.Current.MainPage.Navigation.PopPopupAsync(Animate);
            }
            catch
            {

            }
        }

        public TouchStruct GetPositionOfCancelElement()
        {
            TouchStruct position = new TouchStruct();

            VisualElement ve = CloseImage;
            // Convert.ToInt16 rounds to the nearest whole number, with halves going to even, and
            // throws OverflowException outside the short range.
            position.TouchedXPosition = Convert.ToInt16(ve.X);
            position.TouchedYPosition = Convert.ToInt16(ve.Y);

            // When the image sits directly under App, the raw local position is returned without
            // scaling.
            if (ve.Parent.GetType() != typeof(App))
            {
                VisualElement parent = (VisualElement)ve.Parent;
                // Adds each ancestor's offset and stops at the ancestor whose parent is App. For
                // example, an image at X 10 inside a layout at X 20 gives 30 before scaling.
                while (parent != null)
                {
                    position.TouchedXPosition += Convert.ToInt16(parent.X);
                    position.TouchedYPosition += Convert.ToInt16(parent.Y);

                    if (parent.Parent.GetType() == typeof(App))
                    {
                        parent = null;
                    }
                    else
                    {
                        parent = (VisualElement)parent.Parent;
                    }
                }

                // The total is cast back to int, so the fractional part is dropped.
                position.TouchedXPosition = (int)(position.TouchedXPosition * PixelToDPIFactor_Width);
                position.TouchedYPosition = (int)(position.TouchedYPosition * PixelToDPIFactor_Height);
            }
            return position;
        }

        #region IDisposable Support
        private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

        protected virtual void Dispose(bool disposing)
        {
            // Disposing only sets the flag, so repeated calls do nothing and no resources are
            // released.
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in Dispose(bool disposing) weiter oben ein.
            Dispose(true);
        }
        #endregion
    }
}
