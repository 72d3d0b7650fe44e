/*
 * A modal popup that asks the user for a text value and reports the result through the
 * InputChanged event. The page binds to itself: the constructor fills the bindable texts, picks
 * the plain-entry or device-name layout, sets BindingContext and pushes itself onto the popup
 * stack at once. The Save and Cancel commands only raise InputChanged; they do not close the
 * popup. Closing happens through Dispose, which pops the topmost popup, so callers are expected to
 * dispose the page from their InputChanged handler.
 */
using AppLanguages;
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;
using Save_n_carry.Models.DisplayActionModel;
using static Save_n_carry.Models.Helper.CustomListClass;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InputPopUp : Rg.Plugins.Popup.Pages.PopupPage, System.ComponentModel.INotifyPropertyChanged, IDisposable
    {
        #region -- Public Change Event Text --

        public delegate void ChangedEventHandler(object sender, EventArgs args);

        /// <summary>
        /// The sender carries the outcome: an Item on save, or null on cancel; the EventArgs are
        /// always empty, so handlers must inspect and cast the sender.
        /// </summary>
        public event EventHandler InputChanged;

        private string _Titel, _Save, _Cancel;
        public RelayCommand Command_SaveClicked { get; set; }
        public RelayCommand Command_CancelClicked { get; set; }
        public string Titel { get { return _Titel; } set { _Titel = value; OnPropertyChanged(); } }
        public string Save { get { return _Save; } set { _Save = value; OnPropertyChanged(); } }
        public string Cancel { get { return _Cancel; } set { _Cancel = value; OnPropertyChanged(); } }

        private string _EntryText;
        public string EntryText { get { return _EntryText; } set { _EntryText = value; OnPropertyChanged(); } }
        private string _PlaceHolder;
        public string PlaceHolder { get { return _PlaceHolder; } set { _PlaceHolder = value; OnPropertyChanged(); } }
        public Color ButtonTextColor { get; set; }

        /// <summary>
        /// Starts as the localized name-entry error text, so the error label has a message before
        /// anything else sets one.
        /// </summary>
        private string _ErrorText = AppResources.Notifications.Localization.EntryError_Name;
        public string ErrorText { get { return _ErrorText; } set { _ErrorText = value; OnPropertyChanged(); } }
        private bool _IsErrorTextVisible;
        public bool IsErrorTextVisible { get { return _IsErrorTextVisible; } set { _IsErrorTextVisible = value; OnPropertyChanged(); } }

        private string _DeviceName;
        public string DeviceName { get { return _DeviceName; } set { _DeviceName = value; OnPropertyChanged(); } }
        /// <summary>
        /// Read by the constructor to choose the device-name layout; changing it afterwards does
        /// not switch the entries' visibility.
        /// </summary>
        public bool UsePrefix { get; set; }
        private bool _IsDeviceNameEntryVisible;
        public bool IsDeviceNameEntryVisible { get { return _IsDeviceNameEntryVisible; } set { _IsDeviceNameEntryVisible = value; OnPropertyChanged(); } }
        private bool _IsStandardEntryVisible = true;
        public bool IsStandardEntryVisible { get { return _IsStandardEntryVisible; } set { _IsStandardEntryVisible = value; OnPropertyChanged(); } }
        private bool _IsSaveButtonVisible = true;
        public bool IsSaveButtonVisible { get { return _IsSaveButtonVisible; } set { _IsSaveButtonVisible = value; OnPropertyChanged(); } }
        private bool _IsNumberEntryValid = false;

        /// <summary>
        /// The setter changes the save button's visibility only in device-name mode: an invalid
        /// number hides Save and a valid one shows it again. In standard mode the button keeps its
        /// current state.
        /// </summary>
        public bool IsNumberEntryValid
        {
            get
            {
                return _IsNumberEntryValid;
            }
            set
            {
                _IsNumberEntryValid = value; OnPropertyChanged();

                if (!value && IsDeviceNameEntryVisible)
                {
                    IsSaveButtonVisible = false;
                }
                else if (value && IsDeviceNameEntryVisible)
                {
                    IsSaveButtonVisible = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// OldLabel becomes the placeholder. With UsePrefix, OldLabel moves to DeviceName and
        /// DeviceNumber becomes both placeholder and entry text. For example, ("Rename", "Pump",
        /// null, true) gives DeviceName "Pump", a null placeholder and entry text "0000".
        /// </summary>
        public InputPopUp(string Titel, string OldLabel, string DeviceNumber, bool UsePrefix = false)
        {
            InitializeComponent();
            Animation = MyPopupAnimations.GetMyScaleAnimation();
            // Together with the two overrides below, this keeps the popup open until the code
            // closes it.
            CloseWhenBackgroundIsClicked = false;
            Save = AppResources.Localization.PopUp_Save;
            Cancel = AppResources.Localization.PopUp_Cancel;
            Command_SaveClicked = new RelayCommand(SpeichernClicked);
            Command_CancelClicked = new RelayCommand(AbbrechenClicked);
            ButtonTextColor = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);
            this.Titel = Titel;
            PlaceHolder = OldLabel;
            this.UsePrefix = UsePrefix;
            if (this.UsePrefix)
            {
                DeviceName = PlaceHolder;
                PlaceHolder = DeviceNumber;
                IsStandardEntryVisible = false;
                IsDeviceNameEntryVisible = true;
                if (DeviceNumber == null)
                {
                    EntryText = "0000";
                }
                else
                {
                    EntryText = DeviceNumber;
                }
            }
            // Set after the properties are filled, so the XAML bindings resolve against this
            // page's own properties.
            BindingContext = this;
            // Fire-and-forget push, so the constructor returns before the popup is actually on
            // screen.
            OpenPage();
        }

        #region -- Buttons Clicked

        /// <summary>
        /// A null sender is how listeners tell cancel apart from save.
        /// </summary>
        private void AbbrechenClicked()
        {
            InputChanged?.Invoke(null, EventArgs.Empty);
        }
        private async void SpeichernClicked()
        {
            // Only null falls back to the placeholder (the old label or device number); an empty
            // string is passed on as it is.
            if (EntryText == null)
            {
                EntryText = PlaceHolder;
            }
            // The duplicate-name check runs only when the title is the project-name title
            // resource.
            if (this.Titel.Equals(AppResources.Localization.PopUp_Titel))
            {
                List<string> Liste = SaveNLoad.GetProjectList().ToList();

                foreach (string s in Liste)
                {
                    // Slashes pairs are removed before comparing, so an entry of "My//Proj"
                    // matches an existing project "MyProj".
                    if (EntryText.Replace("//", "").Equals(s))
                    {
                        List<CustomDisplayActionList> ProjektNameExistiert = new List<CustomDisplayActionList>();
                        ProjektNameExistiert.Add(new CustomDisplayActionList
                        {
                            DisplayText = AppResources.Localization.Ueberschreiben,
                            IntEnum = (int)DisplayActionDefines.DisplayActionEnum.OK
                        });
                        // Asks whether to overwrite. A non-null choice is sent with the entry text
                        // and ends the method. A null choice keeps checking the remaining names
                        // and then falls through to the normal save result.
                        Item Result = await DisplayActionModel.CreateCustomDisplayActionAsync(AppResources.Localization.ProjektNameExistiert, ProjektNameExistiert);
                        if (Result != null)
                        {
                            Result.ItemText = EntryText;
                            InputChanged?.Invoke(Result, EventArgs.Empty);
                            return;
                        }
                    }
                }
            }
            // The default outcome, used when there is no name clash or the overwrite prompt was
            // dismissed.
            Item result = new Item
            {
                en_PopUpResult = DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED,
                ItemText = EntryText
            };
            InputChanged?.Invoke(result, EventArgs.Empty);
        }
        #endregion

        #region Disable Back Buttons
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // Returning true consumes the hardware back press, so the popup stays open.
            return true;
        }

        protected override bool OnBackgroundClicked()
        {
            base.OnBackgroundClicked();
            // Returning false means a tap on the background does not close the popup.
            return false;
        }
        #endregion

        private async void OpenPage()
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }

        private void EntryBehavior_IsInputValidEvent(object sender, EventArgs e)
        {
        }

        #region IDisposable Support
        /// <summary>
        /// Pops whichever popup is topmost on the main page's navigation and swallows any
        /// exception, so the result is always true.
        /// </summary>
        private async Task<bool> ClosePage()
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            }
            catch (Exception) { }
            return true;
        }

        private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

        /// <summary>
        /// The popup is closed the first time this runs; disposedValue is set only once the pop has
        /// finished, and calls after that do nothing.
        /// </summary>
        protected virtual async void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                await ClosePage();

                disposedValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            // This is the only path in this class that closes the popup, so callers must call it
            // after handling InputChanged.
            Dispose(true);
        }

        #endregion
    }
}
