/*
 * A modal popup that shows a title and a list of summary rows, and reports whether the user chose
 * save or cancel. The constructor sets the localized button texts, wires both commands, copies the
 * given rows into a bindable collection, sizes the list, pushes itself onto the popup stack and
 * binds to itself. Neither button closes the popup; each only raises ValueChanged, and the popup
 * stays open until a caller calls ClosePage or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AppLanguages.AppResources;
using Rg.Plugins.Popup.Extensions;
using Save_n_carry.Models;
using Save_n_carry.Models.PopupAnimations;
using Save_n_carry.Models.Project;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views.RCPopUpPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZusammenfassungPopUpPage : Rg.Plugins.Popup.Pages.PopupPage, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// One row of the summary list; every setter raises PropertyChanged, so a bound row updates
        /// in place when the caller changes it after display.
        /// </summary>
        public class OverViewClass : INotifyPropertyChanged
        {
            private string _Icon;
            public string Icon
            {
                get => _Icon;
                set
                {
                    _Icon = value;
                    OnPropertyChanged();
                }
            }

            private string _FirstRowItem;
            public string FirstRowItem
            {
                get => _FirstRowItem;
                set
                {
                    _FirstRowItem = value;
                    OnPropertyChanged();
                }
            }

            private string _SecondRowItem;
            public string SecondRowItem
            {
                get => _SecondRowItem;
                set
                {
                    _SecondRowItem = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// The second row is drawn in black unless the caller assigns another color.
            /// </summary>
            private Color _SecondRowItem_TextColor = Color.Black;
            public Color SecondRowItem_TextColor
            {
                get => _SecondRowItem_TextColor;
                set
                {
                    _SecondRowItem_TextColor = value;
                    OnPropertyChanged();
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                // With no subscriber the change is simply dropped.
                if (PropertyChanged == null) return;
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private string _Titel;
        public string Titel
        {
            get => _Titel;
            set
            {
                _Titel = value;
                OnPropertyChanged();
            }
        }

        private string _Cancel;
        public string Cancel
        {
            get => _Cancel;
            set
            {
                _Cancel = value;
                OnPropertyChanged();
            }
        }

        private string _Save;
        public string Save
        {
            get => _Save;
            set
            {
                _Save = value;
                OnPropertyChanged();
            }
        }

        public RelayCommand Command_CancelClicked { get; set; }
        public RelayCommand Command_SaveClicked { get; set; }

        /// <summary>
        /// Read once at construction and never raised as a change, so a later change to the OEM
        /// color does not reach an open popup.
        /// </summary>
        public Color ButtonTextColor { get; set; } = Models.Project.OEMModel.GetColorFromString(Models.Project.OEMModel.ButtonTextOEMColor);

        public ObservableCollection<OverViewClass> OverViewList { get; set; } = new ObservableCollection<OverViewClass>();
        /// <summary>
        /// Plain property without notification; it is filled by CalcListViewHeight before
        /// BindingContext is assigned, so the binding sees the final value.
        /// </summary>
        public double ListViewHeightRequest { get; set; }

        /// <summary>
        /// Together with ItemHeightDefine this caps the list height at 10 × 55 = 550.
        /// </summary>
        private int MaxValuesVisibleInListeView = 10;
        private int ItemHeightDefine = 55;

        public ZusammenfassungPopUpPage(string Titel, List<OverViewClass> OverViewItems)
        {
            InitializeComponent();

            // Tapping outside does not dismiss the popup, so it only leaves the stack through
            // ClosePage or Dispose.
            CloseWhenBackgroundIsClicked = false;

            this.Titel = Titel;

            Init();

            // With a null list the constructor returns here, so the popup is not sized, pushed,
            // animated or bound.
            if (OverViewItems == null) return;
            foreach (OverViewClass Item in OverViewItems)
            {
                OverViewList.Add(Item);
            }

            CalcListViewHeight();

            OpenPage();
            Animation = MyPopupAnimations.GetMyScaleAnimation();
            BindingContext = this;
        }

        private void Init()
        {
            Save = AppResources.Localization.PopUp_Save;
            Cancel = AppResources.Localization.PopUp_Cancel;

            Command_SaveClicked = new RelayCommand(Save_Clicked);
            Command_CancelClicked = new RelayCommand(Cancel_Clicked);
        }

        private void CalcListViewHeight()
        {
            // For example, 4 rows give 4 × 55 = 220, while 12 rows give 660, which is cut to 550.
            double HeightCalc = OverViewList.Count * ItemHeightDefine;
            if (HeightCalc > MaxValuesVisibleInListeView * ItemHeightDefine)
            {
                HeightCalc = MaxValuesVisibleInListeView * ItemHeightDefine;
            }
            ListViewHeightRequest = HeightCalc;
        }
        
        /// <summary>
        /// Opens the page
        /// </summary>
        public async void OpenPage()
        {
            // Being async void, this call cannot be awaited by the constructor, which goes on to
            // set Animation and BindingContext once the push yields.
            await Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }

        /// <summary>
        /// Closes the page by animation
        /// </summary>
        public async Task<bool> ClosePage()
        {
            try
            {
                // Pops whichever popup is on top of the stack. Any exception is swallowed, so the
                // method returns true even when nothing was popped.
                await Application.Current.MainPage.Navigation.PopPopupAsync();
            }
            catch (Exception)
            {
            }
            return true;
        }

        public delegate void ChangedEventHandler(object sender, EventArgs args);
        public event EventHandler ValueChanged;

        private void Cancel_Clicked()
        {
            // The sender carries the result as a boxed bool, false for cancel and true for save,
            // so handlers read the choice from the sender and not from the args.
            ValueChanged?.Invoke(false, EventArgs.Empty);
        }

        private void Save_Clicked()
        {
            ValueChanged?.Invoke(true, EventArgs.Empty);
        }

        #region IDispose

        // Flag: Has Dispose already been called?
        private bool disposedValue = false;

        // Protected implementation of Dispose pattern.
        protected virtual async void Dispose(bool disposing)
        {
            // After the first call has awaited ClosePage, the flag turns later calls into no-ops.
            if (!disposedValue)
            {
                await ClosePage();

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Returns before the popup is actually popped, because the overload it calls is async
            // void.
            Dispose(true);
        }
        #endregion
    }
}
