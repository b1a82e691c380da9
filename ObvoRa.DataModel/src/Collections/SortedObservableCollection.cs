/*
 * An observable collection that reorders itself in place to match a given sequence, using Move so
 * that bound views get move notifications rather than a reset.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ObvoRa.DataModel.Collections
{
    public class SortedObservableCollection<T> : ObservableCollection<T>
    {
        public SortedObservableCollection()
        { }

        public SortedObservableCollection(List<T> list) : base(list)
        { }

        public SortedObservableCollection(IEnumerable<T> collection) : base(collection)
        { }

        public void Sort(IEnumerable<T> itemsInOrder)
        {
            var list = itemsInOrder.ToList();
            foreach (var item in list)
            {
                // Example: [C,A,B] sorted to [A,B,C] moves A to 0, then B to 1; C is then already
                // last.
                if (IndexOf(item) != list.IndexOf(item))
                {
                    Move(IndexOf(item), list.IndexOf(item));
                }
            }
        }
    }
}
