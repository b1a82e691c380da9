/*
 * Compares an original list with an edited list by a key the caller chooses, and returns the items
 * split into new, matched and deleted. Matched items are paired with their originals as
 * ModifiedItem values inside a CollectionDifference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataAccess.Extensions
{
    public static class ListExtension
    {
        public static CollectionDifference<T> CalculateDifference<T, TKey>(this IList<T> source,
                                                                           IList<T> modifed,
                                                                           Func<T, TKey> getSynchronizingField)
        {
            var collectionDifference = new CollectionDifference<T>();
            // ToDictionary throws if two original items share a key or if a key is null, so the
            // source list needs unique, non-null keys.
            var originalEntitiesDictionary = source.ToDictionary(getSynchronizingField);
            collectionDifference.NewItems = modifed.Where(entity => !originalEntitiesDictionary.ContainsKey(getSynchronizingField(entity))).ToList();
            collectionDifference.ModifiedItems = new List<ModifiedItem<T>>();
            foreach (var modifiedItem in modifed.Where(entity => originalEntitiesDictionary.ContainsKey(getSynchronizingField(entity))))
            {
                collectionDifference.ModifiedItems.Add(new ModifiedItem<T>
                {
                    Source = originalEntitiesDictionary[getSynchronizingField(modifiedItem)],
                    Modified = modifiedItem
                });
                // Removing each matched key leaves only unmatched originals, which become the
                // deleted items. Example: source keys {1,2} and edited keys {2,3} give new [3],
                // modified [(2,2)] and deleted [1]. A key that repeats in the edited list is added
                // only once, because the later copy no longer passes the lazy filter.
                originalEntitiesDictionary.Remove(getSynchronizingField(modifiedItem));
            }

            collectionDifference.DeletedItems = originalEntitiesDictionary.Values.ToList();
            return collectionDifference;
        }
    }

    public struct CollectionDifference<T>
    {
        public List<T> NewItems { get; set; }

        public List<ModifiedItem<T>> ModifiedItems { get; set; }

        public List<T> DeletedItems { get; set; }
    }

    public struct ModifiedItem<T>
    {
        public T Source { get; set; }

        public T Modified { get; set; }
    }
}
