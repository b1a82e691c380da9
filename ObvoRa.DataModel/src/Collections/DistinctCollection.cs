/*
 * Builds dictionaries from a collection keyed by a selector. Only the first element seen for each
 * key is kept, so duplicate keys are skipped where a plain Add would throw. A null source yields
 * an empty dictionary.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Collections
{
    public static class DistinctCollection
    {
        public static Dictionary<TKey, TSource> ToDistinctDictionary<TSource, TKey>(
            this ICollection<TSource> source, Func<TSource,
            TKey> keySelector)
        {
            var result = new Dictionary<TKey, TSource>();

            if (source != null)
            {
                foreach (TSource element in source)
                {
                    TKey elementKey = keySelector(element);

                    // First occurrence wins: for "ab", "ac", "b" keyed by first character, the
                    // result is { a: "ab", b: "b" }.
                    if (!result.ContainsKey(elementKey))
                    {
                        result.Add(elementKey, element);
                    }
                }
            }

            return result;
        }

        public static Dictionary<TKey, TElement> ToDistinctDictionary<TSource, TKey, TElement>(
            this ICollection<TSource> source, Func<TSource,
            TKey> keySelector, Func<TSource, TElement> elementSelector)
        {
            var result = new Dictionary<TKey, TElement>();

            if (source != null)
            {
                foreach (TSource element in source)
                {
                    TKey elementKey = keySelector(element);
                    // The element selector runs for every element, duplicates included, before the
                    // key check discards the later ones.
                    TElement elementValue = elementSelector(element);

                    if (!result.ContainsKey(elementKey))
                    {
                        result.Add(elementKey, elementValue);
                    }
                }
            }

            return result;
        }
    }
}
