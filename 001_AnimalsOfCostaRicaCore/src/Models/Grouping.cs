using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace AnimalsOfCostaRica.Core.Models
{
    /// <summary>
    /// A list group with its header Key. Being observable, removing an item updates the shown
    /// list at once.
    /// </summary>
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public K Key { get; }

        public Grouping(K key, IEnumerable<T> items) : base(items)
        {
            Key = key;
        }
    }
}
