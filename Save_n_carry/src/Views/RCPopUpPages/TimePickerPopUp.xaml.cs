/*
 * Shows a time picker in a popup that starts at the given time and pushes itself onto the popup
 * stack as soon as it is constructed. The page is its own binding context, so the XAML binds to
 * its text properties and its two commands. Save stores the picker's time in newTime, raises
 * SaveButtonClicked and closes the popup. Cancel raises CancelButtonClicked and closes it without
 * changing newTime.
 */
using Save_n_carry.Models;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.Project;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Rg.Plugins.Popup.Animations;
using System.ComponentModel;

namespace Save_n_carry.Views.RCPopUpPages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimePickerPopUp : PopupPage, IDisposable, INotifyPropertyChanged {
        #region -------------Properties-------------
        /// <summary>
        /// Raised only after newTime has been assigned, so handlers can read the chosen time from
        /// the sender.
        /// </summary>
        public event EventHandler SaveButtonClicked;

        public event EventHandler CancelButtonClicked;

        private string _Titel;
        public string Titel {
            get => _Titel;
            set {
                _Titel = value;
                OnPropertyChanged();
            }
        }
        private string _Cancel;
        public string Cancel {
            get => _Cancel;
            set {
                _Cancel = value;
                OnPropertyChanged();
            }
        }
        private string _Save;
        public string Save {
            get => _Save;
            set {
                _Save = value;
                OnPropertyChanged();
            }
        }

        private bool disposedValue;

        /// <summary>
        /// Stays at the default TimeSpan (zero) until Save is clicked, because only Save_Clicked
        /// assigns it.
        /// </summary>
        public TimeSpan newTime { get; private set; }

        public delegate void ChangedEventHandler(object sender, EventArgs args);

        public Models.RelayCommand Command_CancelClicked { get; set; }

        public Models.RelayCommand Command_SaveClicked { get; set; }

        public Color ButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

        #endregion

        public TimePickerPopUp(TimeSpan time) {
            InitializeComponent();

            // A tap on the background does not dismiss the popup.
            CloseWhenBackgroundIsClicked = false;

            SWTTimePicker.Time = time;

            Command_SaveClicked = new RelayCommand(Save_Clicked);
            Command_CancelClicked = new RelayCommand(Cancel_Clicked);

            SetTexts();

            // OpenPage is async void and is not awaited, so the constructor goes on to set
            // Animation and BindingContext without waiting for the push to finish.
            OpenPage();

            Animation = MyPopupAnimations.GetMyScaleAnimation();
            BindingContext = this;
        }

        private void SetTexts() {
            Save = AppLanguages.AppResources.Localization.PopUp_Save;
            Cancel = AppLanguages.AppResources.Localization.PopUp_Cancel;
        }

        #region -------------Events-------------

        #endregion

        #region -------------Methods-------------

        private void Cancel_Clicked() {
            CancelButtonClicked?.Invoke(this, EventArgs.Empty);
            ClosePage();
        }

        private void Save_Clicked() {
            newTime = SWTTimePicker.Time;
            SaveButtonClicked?.Invoke(this, EventArgs.Empty);
            ClosePage();
        }

        private async void OpenPage() {
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
            // Runs only after the push completes, so focus goes to a picker that is already on
            // screen.
            SWTTimePicker.Focus();
        }
        private async void ClosePage() {
            try {
                // Pops whatever popup is on top of the stack, and any exception from the pop is
                // swallowed.
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            } catch { }
        }
        #endregion

        protected virtual void Dispose(bool disposing) {
            if (!disposedValue) {

                disposedValue = true;
            }
        }

        #region IDisposable Support
        public void Dispose() {
            Dispose(true);
        }
        #endregion
    }
}
