/*
 * A modal alert popup that pushes itself onto the main page's popup stack from its constructor and
 * binds its XAML to its own properties. Pressing a button does not close it. Instead, each command
 * raises InputChanged with an Item whose en_PopUpResult is SAVE_CLICKED or CANCEL_CLICKED. The
 * caller then calls Dispose, which pops the popup. Back presses and background taps are swallowed,
 * so a button press is the only way out.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Save_n_carry.Models;
using Save_n_carry.Models.Project;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Save_n_carry.Models.DisplayActionModel;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertPopUpPage : PopupPage, INotifyPropertyChanged, IDisposable
    {
        public delegate void ChangedEventHandler(object sender, EventArgs args);

        /// <summary>
        /// The result travels in sender, not in args. Args are always EventArgs.Empty, so handlers
        /// must cast sender to Item to read en_PopUpResult.
        /// </summary>
        public event EventHandler InputChanged;


        /// <summary>
        /// Bound to the Ok button and wired to SpeichernClicked by the constructor.
        /// </summary>
        public RelayCommand Command_SaveClicked
        {
            get; set;
        }



        /// <summary>
        /// Bound to the Cancel button and wired to AbbrechenClicked by the constructor.
        /// </summary>
        public RelayCommand Command_CancelClicked
        {
            get; set;
        }



        private string _Titel;
        public string Titel
        {
            get
            {
                return _Titel;
            }
            set
            {
                _Titel = value;
                OnPropertyChanged();
            }
        }

        private string _Save;
        public string Save
        {
            get
            {
                return _Save;
            }
            set
            {
                _Save = value;
                OnPropertyChanged();
            }
        }

        private string _Cancel;
        public string Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
                OnPropertyChanged();
            }
        }

        private string _AlertMessage;
        public string AlertMessage
        {
            get
            {
                return _AlertMessage;
            }
            set
            {
                _AlertMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This property raises no change notification. It is set in the constructor before
        /// BindingContext is assigned, so the initial value is picked up, but later assignments
        /// would not reach the view.
        /// </summary>
        public Color ButtonTextColor { get; set; }

        private Color _AlertMessageColor = Color.Black;
        public Color AlertMessageColor
        {
            get
            {
                return _AlertMessageColor;
            }
            set
            {
                _AlertMessageColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The Cancel column starts collapsed at width 0. The constructor widens it to 1* when
        /// IsCancelVisible is true, and the Ok and Cancel columns then split the width evenly.
        /// </summary>
        private GridLength _CancelWidthBinding = new GridLength(0, GridUnitType.Absolute);
        public GridLength CancelWidthBinding
        {
            get
            {
                return _CancelWidthBinding;
            }
            set
            {
                _CancelWidthBinding = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The Ok column gets the full width by default and collapses to 0 when IsOkVisible is
        /// false. If both flags hide their buttons, neither column is visible.
        /// </summary>
        private GridLength _OkWidthBinding = new GridLength(1, GridUnitType.Star);
        public GridLength OkWidthBinding
        {
            get
            {
                return _OkWidthBinding;
            }
            set
            {
                _OkWidthBinding = value;
                OnPropertyChanged();
            }
        }

        private GridLength _SpaceBinding = new GridLength(0, GridUnitType.Absolute);
        public GridLength SpaceBinding
        {
            get
            {
                return _SpaceBinding;
            }
            set
            {
                _SpaceBinding = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Every bound property is filled before BindingContext is set, and OpenPage runs last.
        /// Because OpenPage is async void, the constructor returns before the push finishes.
        /// </summary>
        public AlertPopUpPage(string Headline, string AlertMessage, bool IsCancelVisible = false, bool IsOkVisible = true)
        {
            InitializeComponent();
            CloseWhenBackgroundIsClicked = false;

            // The Ok label is a fixed literal, while the Cancel label comes from the localized
            // resources.
            Save = "Ok";
            if (IsCancelVisible)
            {
                CancelWidthBinding = new GridLength(1, GridUnitType.Star);
            }

            if (!IsOkVisible)
            {
                OkWidthBinding = new GridLength(0, GridUnitType.Absolute);
            }

            Cancel = AppLanguages.AppResources.Localization.PopUp_Cancel;

            Command_SaveClicked = new RelayCommand(SpeichernClicked);
            Command_CancelClicked = new RelayCommand(AbbrechenClicked);

            ButtonTextColor = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);

            // A null headline becomes an empty title, but AlertMessage is passed through
            // unchanged.
            Titel = Headline ?? string.Empty;
            // The this qualifier is needed because the constructor parameter shadows the property
            // of the same name.
            this.AlertMessage = AlertMessage;

            Animation = Models.PopupAnimations.MyPopupAnimations.GetMyScaleAnimation();

            BindingContext = this;


            OpenPage();
        }

        private void AbbrechenClicked()
        {
            Item tmpItem = new Item()
            {
                en_PopUpResult = Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.CANCEL_CLICKED
            };

            InputChanged?.Invoke(tmpItem, EventArgs.Empty);
        }


        private void SpeichernClicked()
        {
            Item tmpItem = new Item()
            {
                en_PopUpResult = Models.DisplayActionModel.DisplayActionDefines.DisplayActionEnum.SAVE_CLICKED
            };

            InputChanged?.Invoke(tmpItem, EventArgs.Empty);
        }


        /// <summary>
        /// Returning true marks the back press as handled, so the hardware back button does not
        /// dismiss the popup.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            return true;
        }

        /// <summary>
        /// Returning false keeps the popup open when the user taps outside it, matching
        /// CloseWhenBackgroundIsClicked being false.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            base.OnBackgroundClicked();

            return false;
        }

        private async void OpenPage()
        {
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }

        /// <summary>
        /// Pops whichever popup is currently on top of the main page's stack. Any exception is
        /// swallowed, and the method returns true either way.
        /// </summary>
        private async Task<Boolean> ClosePage()
        {
            try
            {
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            }
            catch (Exception)
            {
            }
            return true;
        }

        #region IDisposable Support
        /// <summary>
        /// Once the first close has finished, later Dispose calls do nothing instead of popping
        /// further popups.
        /// </summary>
        private bool disposedValue = false; // So ermitteln Sie überflüssige Aufrufe

        /// <summary>
        /// Because this is async void, Dispose returns before the pop completes. The disposing flag
        /// is not read.
        /// </summary>
        protected virtual async void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                await ClosePage();
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
