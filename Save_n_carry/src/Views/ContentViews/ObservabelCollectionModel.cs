/*
 * Forwards selection changes in a collection of climate rows to subscribers of
 * CollectionChangedEvent. A selection arrives either through the SelectionChanged command built in
 * the constructor or through PassCollectionChangedToCollectionModel, which first drops rows
 * labelled "Error". Both paths end in SelectionHasBeenChanged, which raises the event only while
 * ClimateModel.IsCollectionViewVisible is true. SelectItem and SelectionChanged raise
 * PropertyChanged for bindings.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Save_n_carry.Annotations;
using Save_n_carry.Models.ClimateHelper;
using Xamarin.Forms;

namespace Save_n_carry.Views.ContentViews
{
    public class ObservabelCollectionModel : INotifyPropertyChanged
    {
        private ICommand _SelectionChanged;
        private ClimateCollectionModel _SelectItem;

        public event EventHandler CollectionChangedEvent;

        public ICommand SelectionChanged
        {
            get { return _SelectionChanged; }
            set
            {
                _SelectionChanged = value;
                OnPropertyChanged(nameof(SelectionChanged));
            }
        }

        public ClimateCollectionModel SelectItem
        {
            get { return _SelectItem; }
            set
            {
                // A null assignment is ignored, so SelectItem keeps its last non-null row and
                // raises no notification.
                if (value == null)
                    return;
                _SelectItem = value;
                OnPropertyChanged(nameof(SelectItem));
            }
        }

        public ObservableCollection<ClimateCollectionModel> Collection { get; set; } = new ObservableCollection<ClimateCollectionModel>();

        public ObservabelCollectionModel()
        {
            // Assigned through the property so that PropertyChanged fires for bindings.
            SelectionChanged = new Command(SelectionHasBeenChanged);
        }

        public void PassCollectionChangedToCollectionModel(object currentSelection)
        {
            if (CheckIfFireEvent(currentSelection))
            {
                SelectionHasBeenChanged(currentSelection);
            }
        }

        private bool CheckIfFireEvent(object currentSelection)
        {
            var selectedRow = currentSelection as ClimateCollectionModel;
            // The comparison is case-sensitive, so only a Label of exactly "Error" suppresses the
            // event.
            if (selectedRow.Label.Equals("Error"))
            {
                return false;
            }
            return true;
        }

        private void SelectionHasBeenChanged(object obj)
        {
            if (ClimateModel.IsCollectionViewVisible)
            {
                // The selected object, not this model, is passed as the sender, so handlers read
                // the row from that argument.
                CollectionChangedEvent?.Invoke(obj, EventArgs.Empty);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
