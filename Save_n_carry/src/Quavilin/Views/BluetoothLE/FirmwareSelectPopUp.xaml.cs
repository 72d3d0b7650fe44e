/*
 * Shows a popup listing firmware names, lets the user highlight one entry and reports the choice
 * through an event. The constructor turns the given strings into list items, sizes the list,
 * pushes the page onto the popup stack and then binds the page to itself. Tapping a row clears
 * every highlight, highlights that entry and records its name. Save raises FirmwareSelectedChanged
 * with that name still in SelectedItemToSave, while Cancel clears it to null first, and both then
 * close the top popup. Handlers should read SelectedItemToSave inside the event, where null means
 * cancelled or nothing tapped.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Save_n_carry.Models;
using Save_n_carry.Models.BluetoothLE;
using Save_n_carry.Models.PopupAnimations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Quavilin.Views.BluetoothLE
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmwareSelectPopUp : PopupPage, INotifyPropertyChanged, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Caps how many rows are used when sizing the list, so longer lists scroll instead of
        /// growing the popup.
        /// </summary>
        private int MaxValuesVisibleInListeView = 10;
        /// <summary>
        /// Height per row used to compute ListViewHeightRequest; it should match the row height the
        /// XAML template uses.
        /// </summary>
        private int ItemHeightDefine = 80;
        private string _Titel;
        private double _ListViewHeightRequest;
        private Color _ItemHighlieghtColor;
        private string _Cancel;
        private string _Save;
        private Color _ButtonTextColor;
        private bool disposedValue;
        #endregion

        #region Public Properties
        public string Titel
        {
            get
            {
                return _Titel;
            }
            set
            {
                _Titel = value;
                // Passing null tells bindings that all properties may have changed, so every
                // setter here refreshes every bound value.
                OnPropertyChanged(null);
            }
        }
        public double ListViewHeightRequest
        {
            get
            {
                return _ListViewHeightRequest;
            }
            set
            {
                _ListViewHeightRequest = value;
                OnPropertyChanged(null);
            }
        }
        public Color ItemHighLightColor
        {
            get
            {
                return _ItemHighlieghtColor;
            }
            set
            {
                _ItemHighlieghtColor = value;
                OnPropertyChanged(null);
            }
        }
        public string Cancel
        {
            get
            {
                return _Cancel;
            }
            set
            {
                _Cancel = value;
                OnPropertyChanged(null);
            }
        }
        public string Save
        {
            get
            {
                return _Save;
            }
            set
            {
                _Save = value;
                OnPropertyChanged(null);
            }
        }
        public Color ButtonTextColor
        {
            get
            {
                return _ButtonTextColor;
            }
            set
            {
                _ButtonTextColor = value;
                OnPropertyChanged(null);
            }
        }
        public ObservableCollection<FirmwareItemClass> FirmwareList { get; set; } = new ObservableCollection<FirmwareItemClass>();
        /// <summary>
        /// Holds the text of the last tapped entry; only item selection sets it and Cancel resets
        /// it to null.
        /// </summary>
        public string SelectedItemToSave { get; private set; }

        public RelayCommand Command_CancelClicked { get; set; }
        public RelayCommand Command_SaveClicked { get; set; }

        #region Public Events
        public delegate void ChangedEventHandler(object sender, EventArgs args);
        /// <summary>
        /// Raised by both Save and Cancel, so a subscriber tells them apart only by
        /// SelectedItemToSave.
        /// </summary>
        public event ChangedEventHandler FirmwareSelectedChanged;
        #endregion

        #endregion
        #region Constructor
        public FirmwareSelectPopUp(List<string> FirmwareItems)
        {
            InitializeComponent();

            this.Animation = MyPopupAnimations.GetMyScaleAnimation();

            Init(FirmwareItems);

            // OpenPage is not awaited, so the constructor carries on and sets the binding context
            // while the push is running; bindings update once the context is assigned.
            OpenPage();

            BindingContext = this;
        }

        private void ListViewEinträge_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            FirmwareItemClass SelectedFunction = (FirmwareItemClass)e.SelectedItem;

            foreach (FirmwareItemClass item in FirmwareList)
            {
                // Every entry is reset first, so at most one row stays highlighted after the loop.
                item.ItemHighlightColor = Color.Transparent;
            }

            // The entry is matched by its text, so if two firmware names are equal, the first
            // matching entry gets the highlight and supplies the saved name.
            FirmwareItemClass SelectetPassEntrie = FirmwareList.FirstOrDefault(x => x.Item.Equals(SelectedFunction.Item));
            if (SelectetPassEntrie is null)
                return;
            else
            {
                SelectetPassEntrie.ItemHighlightColor = Color.LightBlue;
                SelectedItemToSave = SelectetPassEntrie.Item;
            }

        }

        private void Init(List<string> FirmwareItems)
        {
            Command_SaveClicked = new RelayCommand(Save_Clicked);
            Command_CancelClicked = new RelayCommand(Cancel_Clicked);

            foreach (string item in FirmwareItems)
            {
                FirmwareList.Add(new FirmwareItemClass
                {
                    Item = item,
                    ItemHighlightColor = Color.Transparent,
                });
            }

            // Example with 80 per row and a cap of 10 rows: 4 items give 320; 15 items give 1200,
            // which is cut to 800.
            double LayoutHeight = FirmwareList.Count * ItemHeightDefine;

            if (LayoutHeight > MaxValuesVisibleInListeView * ItemHeightDefine)
                LayoutHeight = MaxValuesVisibleInListeView * ItemHeightDefine;

            ListViewHeightRequest = LayoutHeight;

            ListViewEinträge.ItemsSource = FirmwareList;
            // Removing the handler before adding it keeps exactly one subscription even if Init
            // runs more than once.
            ListViewEinträge.ItemSelected -= ListViewEinträge_ItemSelected;
            ListViewEinträge.ItemSelected += ListViewEinträge_ItemSelected;
        }

        private void Cancel_Clicked()
        {
            // The choice is cleared before the event is raised, so listeners see null for a
            // cancel.
            SelectedItemToSave = null;
            FirmwareSelectedChanged?.Invoke(this, EventArgs.Empty);
            ClosePage();
        }

        private void Save_Clicked()
        {
            FirmwareSelectedChanged?.Invoke(this, EventArgs.Empty);

            ClosePage();
        }

        private async void OpenPage()
        {
            await Xamarin.Forms.Application.Current.MainPage.Navigation.PushPopupAsync(this);
        }

        /// <summary>
        /// Pops whatever popup is on top of the stack, with animation, and discards any exception
        /// the pop throws.
        /// </summary>
        private async void ClosePage()
        {
            try
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopPopupAsync(true);
            }
            catch
            {
            }
        }
        #endregion
        #region IDisposable Support
        /// <summary>
        /// Only records that disposal happened; later calls find the flag set and do nothing.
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
            Dispose(true);
        }
        #endregion
    }
}
