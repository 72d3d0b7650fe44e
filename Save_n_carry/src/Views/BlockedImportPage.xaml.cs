/*
 * Shows a navigation page listing the blocked SchaltzeitStructClass entries that could not be
 * imported into the current project. The constructor sets the headline, converts each entry into a
 * row item, sizes the list from the item count, pushes the page onto the main page's navigation
 * stack and finally binds the page to itself. The property setters raise this class's own
 * PropertyChanged event. Leaving the page raises CloseBlockedImportPage so the caller can react.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Save_n_carry.Models.Project;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Save_n_carry.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlockedImportPage : ContentPage, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Raised from OnDisappearing with a null sender and empty arguments each time the page
        /// leaves the screen.
        /// </summary>
        public event EventHandler CloseBlockedImportPage;

        string _Headline;
        public string Headline
        {
            get { return _Headline; }
            set
            {
                _Headline = value;
                OnPropertyChanged("Headline");
            }
        }

        string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Set from OEMModel's button text colour string when the object is created, before the
        /// constructor body runs.
        /// </summary>
        Color _ButtonTextColor = OEMModel.GetColorFromString(OEMModel.ButtonTextOEMColor);
        public Color ButtonTextColor
        {
            get { return _ButtonTextColor; }
            set
            {
                _ButtonTextColor = value;
                OnPropertyChanged("ButtonTextColor");
            }
        }

        double _ListViewHeightRequest;
        public double ListViewHeightRequest
        {
            get { return _ListViewHeightRequest; }
            set
            {
                _ListViewHeightRequest = value;
                OnPropertyChanged("ListViewHeightRequest");
            }
        }

        public ObservableCollection<SWTForUIClass> SWTCollection { get; set; } = new ObservableCollection<SWTForUIClass>();
        public int MaxValuesVisibleInListeView { get; set; } = 6;

        /// <summary>
        /// Fixed height of one row used by CalculateListViewHeight; with the default of six visible
        /// rows, the list is capped at 420.
        /// </summary>
        int ItemHeightDefine { get; set; } = 70;

        /// <summary>
        /// Headline is stored before any binding exists, and BindingContext is assigned last, so
        /// bindings read values that Init has already computed.
        /// </summary>
        public BlockedImportPage(string Headline,List<SchaltzeitStructClass> blockedSWTList)
        {
            this.Headline = Headline;

            InitializeComponent();

            Init(blockedSWTList);
            OpenPage();

            this.BindingContext = this;
        }

        void Init(List<SchaltzeitStructClass> blockedSWTList)
        {
            Description = "Folgende Schaltzeiten konnten nicht in das aktuelle Projekt importiert werden:";

            FillCollectionWithListItems(blockedSWTList);
            double RequestedHeight = CalculateListViewHeight(SWTCollection.Count);
            ListViewHeightRequest = RequestedHeight;
        }

        void FillCollectionWithListItems(List<SchaltzeitStructClass> blockedSWTList)
        {
            foreach (var Schaltzeit in blockedSWTList)
            {
                // Each blocked entry becomes one row, and every call passes the same fixed extra
                // arguments.
                SWTCollection.Add(SWTToUIConverter.ConvertSWTForUI(Schaltzeit, 0, false, false));
            }
        }

        /// <summary>
        /// The height grows by ItemHeightDefine per item and is capped at
        /// MaxValuesVisibleInListeView rows: 0 items give 0, 3 give 210, and 10 give 700, which is
        /// capped to 420.
        /// </summary>
        double CalculateListViewHeight(int ItemCount)
        {
            double TotalHeight = 0;
            TotalHeight = ItemCount * ItemHeightDefine;
            if(TotalHeight > (MaxValuesVisibleInListeView*ItemHeightDefine))
            {
                TotalHeight = MaxValuesVisibleInListeView * ItemHeightDefine;
            }

            return TotalHeight;
        }

        /// <summary>
        /// Because this is async void, the constructor does not wait for the push, so construction
        /// continues while navigation runs.
        /// </summary>
        public async void OpenPage()
        {
            await Application.Current.MainPage.Navigation.PushAsync(this, true);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            CloseBlockedImportPage?.Invoke(null, EventArgs.Empty);
        }

        #region disposing
        /// <summary>
        /// Hides the inherited event; because the class lists INotifyPropertyChanged itself,
        /// listeners using that interface get this event, which the setters raise.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers, nothing is raised.
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #region IDisposable Support
        private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Only marks the instance, so later calls find the flag set and do nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
        #endregion
    }
}
