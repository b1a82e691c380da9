using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Extensions
{
    using Caliburn.Micro;

    /// <summary>
    /// Provides an extension class to allow re-setting content of BindableCollection.
    /// </summary>
    public static class BindableCollectionResetExtension
    {
        /// <summary>
        /// Extension method that allows to rest the content of BindableCollection by one method call using an IEnumerable.
        /// </summary>
        /// <remarks>
        /// This method will update the UI element only once, which is very useful in case of
        /// huge QC screens.
        /// </remarks>
        /// <typeparam name="T">Type of the objects in the Bindable collection.</typeparam>
        /// <param name="collection">The collection on which the reset extension will be called.</param>
        /// <param name="range">Enumerable of objects to be filled in to the collection.</param>
        public static void Reset<T>(this BindableCollection<T> collection, IEnumerable<T> range)
        {
            // Clearing with notifications off avoids sending an event for the empty state.
            collection.IsNotifying = false;
            collection.Clear();
            collection.IsNotifying = true;
            // AddRange sends one notification for the whole range, so the UI refreshes once.
            collection.AddRange(range);
        }
    }
}
