namespace ObvoRa.DataModel.Extensions
{
    using System.Collections.Generic;
    using ObvoRa.DataModel.Interfaces;

    /// <summary>
    /// Extension class to allow simple comparing of content of objects.
    /// </summary>
    public static class ContentComparableExtension
    {
        /// <summary>
        /// Provides an extension method of a iList to allow simple comparison of the contents ofthe lists.
        /// </summary>
        /// <typeparam name="T">Type of the object lists that should be compared.</typeparam>
        /// <param name="firstCollection">First list with objects to be compared.</param>
        /// <param name="secondCollection">Second list with objects to be compared.</param>
        /// <returns>True if the list contains the same content, or the same objects in the same order.</returns>
        public static bool AreEqual<T>(this IList<T> firstCollection, IList<T> secondCollection)
            where T : IContentComparable<T>
        {
            // Lists of different length are never equal, and no item is compared.
            if (firstCollection.Count != secondCollection.Count)
            {
                return false;
            }

            for (int index = 0; index < firstCollection.Count; index++)
            {
                // The comparison goes by position, so the same items in another order do not count
                // as equal.
                if (!firstCollection[index].ContentEquals(secondCollection[index]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
