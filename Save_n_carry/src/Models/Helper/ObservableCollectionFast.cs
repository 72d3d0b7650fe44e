using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;

namespace Save_n_carry.Models.Helper
{
    /// <summary>
    /// ObservableCollection that adds many items with a single change notification instead of one
    /// per item.
    /// </summary>
    public class ObservableCollectionFast<T> : ObservableCollection<T>
    {
        //
        // Summary:
        //     Initializes a new instance of the System.Collections.ObjectModel.ObservableCollection`1
        //     class.
        public ObservableCollectionFast()
        {
        }
        //
        // Summary:
        //     Initializes a new instance of the System.Collections.ObjectModel.ObservableCollection`1
        //     class that contains elements copied from the specified collection.
        //
        // Parameters:
        //   collection:
        //     collection: The collection from which the elements are copied.
        //
        // Exceptions:
        //   T:System.ArgumentNullException:
        //     The collection parameter cannot be null.
        public ObservableCollectionFast(IEnumerable<T> collection)
            : base(collection)
        {
        }
        //
        // Summary:
        //     Initializes a new instance of the System.Collections.ObjectModel.ObservableCollection`1
        //     class that contains elements copied from the specified list.
        //
        // Parameters:
        //   list:
        //     The list from which the elements are copied.
        //
        // Exceptions:
        //   T:System.ArgumentNullException:
        //     The list parameter cannot be null.
        public ObservableCollectionFast(List<T> list)
            : base(list)
        {
        }

        /// <summary>
        /// Adding through Items skips the base class's per-item events; the three notifications
        /// below then tell bindings once. Null range throws when enumerated; an empty range still
        /// raises a Reset.
        /// </summary>
        public void AddRange(IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                this.Items.Add(item);
            }
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(this.Count)));
            // Binding.IndexerName tells bindings on the indexer, such as Item[], to refresh.
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // A Reset event carries no item list, so listeners must reread the whole collection.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Reset(IEnumerable<T> range)
        {
            // Clearing through Items raises nothing, so a replace costs one Reset notification in
            // total.
            this.Items.Clear();
            AddRange(range);
        }
    }
}
