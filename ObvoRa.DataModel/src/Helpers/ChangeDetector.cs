/*
 * Reports whether two lists differ. A count mismatch, or any position whose items are not
 * ContentEquals, counts as changed, so the same items in a different order are also reported as
 * changed.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Helpers
{
    public class ChangeDetector
    {
        public static bool AreChanged<T>(IList<T> oldCollection, IList<T> newCollection) where T : IContentComparable<T>
        {
            if (oldCollection.Count != newCollection.Count)
            {
                return true;
            }

            for (int i = 0; i < oldCollection.Count; i++)
            {
                T oldItem = oldCollection[i];
                T newItem = newCollection[i];

                if (!oldItem.ContentEquals(newItem))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
