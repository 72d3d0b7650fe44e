/*
 * An observable collection tagged with a key, Name, and filled once at construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Save_n_carry.Views.MasterDetailPages
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public K Name { get; private set; }
        public Grouping(K name, IEnumerable<T> items)
        {
            Name = name;
            // Fills the inner list directly, so no change events fire.
            foreach (T item in items)
                Items.Add(item);
        }
    }
}
