/*
 * Groups a sequence into a dictionary of lists, with one list per distinct key and source order
 * kept within each list.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Extensions
{
    public static class MultipleDictionaryExtension
    {
        public static Dictionary<TKey, List<TElement>> ToMultipleDictionary<TSource, TKey, TElement>(this System.Collections.Generic.IEnumerable<TSource> source, Func<TSource, TKey> keySelector, Func<TSource, TElement> elementSelector)
        {
            Dictionary<TKey, List<TElement>> retValue = new Dictionary<TKey, List<TElement>>();

            foreach (TSource item in source)
            {

                TKey key = keySelector(item);
                TElement element = elementSelector(item);

                // Keys compare by the default equality of TKey, so for items keyed by first
                // letter, "a1", "a2", "b1" give a: [a1, a2] and b: [b1].
                if (retValue.ContainsKey(key))
                {
                    retValue[key].Add(element);
                }
                else
                {
                    retValue.Add(key, new List<TElement> { element });
                }

            }

            return retValue;
        }
    }
}
