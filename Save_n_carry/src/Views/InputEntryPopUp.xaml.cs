/*
 * Shows a popup that asks for one line of text and reports the result through the InputChanged
 * event. The constructor sets the localized button texts, wires both relay commands, binds the
 * page to itself and pushes itself onto the popup stack, so creating an instance already displays
 * it. Save raises the event with an Item carrying SAVE_CLICKED and the text, unless validation has
 * flagged the entry. Cancel raises it with a null sender. Disposing pops the topmost popup.
 */
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;
using Save_n_carry.Models.DisplayActionModel;
using Save_n_carry.Models.Project;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InputEntryPopUp : Rg.Plugins.Popup.Pages.PopupPage, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
    {
        public delegate void ChangedEventHandler(object sender, EventArgs args);

        private String _Save;
        private String _Cancel;
        private String _Titel;
        private String _Description;
        private String _PlaceHolder;
        private String _EntryValue;

        private String _ErrorText = AppLanguages.AppResources.Notifications.Localization.EntryError_Text;
        public String ErrorText
        {
            get { return _ErrorText; }
            set { _ErrorText = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Set only by PincodeBehavior_IsEntryValid. While true, SpeichernClicked raises no event
        /// and the popup stays open.
        /// </summary>
        private Boolean _IsErrorTextVisible = false;
        public Boolean IsErrorTextVisible
        {
            get { return _IsErrorTextVisible; }
            set { _IsErrorTextVisible = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Handlers tell the outcome apart by sender: null means cancel, and an Item means save.
        /// </summary>
        public event EventHandler InputChanged;

        public RelayCommand Command_SaveClicked { get; set; }
        public RelayCommand Command_CancelClicked { get; set; }
        public Color ButtonTextColor { get; set; } = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);


        public String Save { get => _Save; set { _Save = value; OnPropertyChanged(); } }
        public String Cancel { get => _Cancel; set { _Cancel = value; OnPropertyChanged(); } }
        public String Titel { get => _Titel; set { _Titel = value; OnPropertyChanged(); } }
        public String Description { get => _Description; set { _Description = value; OnPropertyChanged(); } }
        public String PlaceHolder { get => _PlaceHolder; set { _PlaceHolder = value; OnPropertyChanged(); } }
        public String EntryValue { get => _EntryValue; set { _EntryValue = value; OnPropertyChanged(); } }

        public InputEntryPopUp(String titel, String placeholder)
        {
            InitializeComponent();

            // Animation einstellen
            this.Animation = Models.PopupAnimations.MyPopupAnimations.GetMyScaleAnimation();

            // Together with the two overrides below, this leaves ClosePage or Dispose as the only
            // ways to close the page.
            this.CloseWhenBackgroundIsClicked = false;
            this.Save = AppLanguages.AppResources.Localization.PopUp_Save;
            this.Cancel = AppLanguages.AppResources.Localization.PopUp_Cancel;

            this.Command_SaveClicked = new RelayCommand(SpeichernClicked);
            this.Command_CancelClicked = new RelayCommand(AbbrechenClicked);

            // Assigned before BindingContext because ButtonTextColor raises no change
            // notification, so a later assignment would not reach bound views.
            this.ButtonTextColor = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

            this.Titel = titel;
            this.PlaceHolder = placeholder;

            // Binding the page to itself lets the XAML bind directly to the properties declared
            // here.
            this.BindingContext = this;
            // OpenPage is async void and not awaited, so the constructor returns before the push
            // has finished.
            OpenPage();
        }



        /// <summary>
        /// Öffnet die Popup Seite einmal 
        /// </summary>
        private async void OpenPage()
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }
        /// <summary>
        /// Schließt die Popup Seite, wenn sie gerade geöffnet ist
        /// </summary>
        public async Task<Boolean> ClosePage()
        {
            // Any exception from PopPopupAsync is swallowed, so callers always receive true
            // whether or not anything was popped.
            try
            {
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            }
            catch (Exception)
            {
            }
            return true;
        }
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Return true because I don't want to close the popup page when the back button is pressed
            return true;
        }
        protected override bool OnBackgroundClicked()
        {
            base.OnBackgroundClicked();
            // Return false if you don't want to close the popup page when the background
            // of the popup page is clicked

            return false;
        }

        private void AbbrechenClicked()
        {
            InputChanged?.Invoke(null, EventArgs.Empty);
        }

        private void SpeichernClicked()
        {
            // If the user never typed, the placeholder becomes the saved value. For example, a
            // null EntryValue with placeholder "Name" saves "Name". Text the user typed and then
            // cleared stays an empty string.
            if (EntryValue == null)
                EntryValue = PlaceHolder;

            // Clicks while the error text is shown are ignored entirely, with no event raised.
            if (IsErrorTextVisible == false)
                InputChanged?.Invoke(new Item() { en_PopUpResult = DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED, ItemText = this.EntryValue }, EventArgs.Empty);
        }

        /// <summary>
        /// Because this is async void, the public Dispose() returns before the popup has actually
        /// been popped.
        /// </summary>
        protected virtual async void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    await ClosePage();

                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposedValue = false;

        /// <summary>
        /// The sender is expected to be a boxed bool, not the sending object: true hides the error
        /// text and false shows it. A null sender changes nothing, and any non-bool value throws
        /// InvalidCastException at the cast.
        /// </summary>
        private void PincodeBehavior_IsEntryValid(object sender, EventArgs e)
        {
            if (sender == null)
                return;

            if ((bool)sender)
            {
                this.IsErrorTextVisible = false;
            }
            else
            {
                this.IsErrorTextVisible = true;
            }
        }

    }
}
