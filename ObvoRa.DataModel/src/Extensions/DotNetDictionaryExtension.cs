using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections.Concurrent;

namespace ObvoRa.DataModel.Extensions
{
 
    #pragma warning disable 1578
    /// <summary>
    /// Contains main <see cref="DictionaryExtension"/> extension class methods
    /// </summary>
        
    public static class DotNetDictionaryExtension
    {
        #pragma warning restore 1578

        /// <summary>
        /// Returns simple string representation of dictionary. For debug purposes
        /// </summary>
        /// <typeparam name="TKey">Dictionary key</typeparam>
        /// <typeparam name="TValue">Dictionary value</typeparam>
        public static string ToDebugString<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            // Keys and values are joined by their ToString output; for {1:"a",2:"b"} the result is
            // {1=a,2=b}.
            return "{" + string.Join(",", dictionary.Select(kv => kv.Key + "=" + kv.Value).ToArray()) + "}";
        }

        /// <summary>
        /// If no value exists for a key in the Dictionary creates object htat value and with <param name="key"/> and adds it to the dictionary
        /// </summary>
        /// <typeparam name="TKey">Dictionary key</typeparam>
        /// <typeparam name="TValue">Dictionary value</typeparam>
        /// <returns>Object with a value existing in this dictionary, either pre-existing or created on-the-fly</returns>
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key) where TValue : new()
        {
            TValue retval;
            // Only a missing key creates a value; an existing key, even one mapped to null, is
            // returned as stored.
            if (!dict.TryGetValue(key, out retval))
            {
                retval = new TValue();
                dict.Add(key, retval);
            }
            return retval;
        }

        /// <summary>
        /// Save method to make forming of a dictionary simpler and to make works even if duplicated keys
        /// </summary>
        /// <typeparam name="TItem">Values type</typeparam>
        /// <typeparam name="TKey">Dictionary key</typeparam>
        /// <typeparam name="TValue">Dictionary value</typeparam>
        /// <param name="items">Random collection</param>
        /// <param name="keySelector">Successor item to specify key from item</param>
        /// <param name="valueSelector">Successor item to specify value from item</param>
        /// <param name="comparer">Optional comparer of keys</param>
        /// <returns></returns>
        public static Dictionary<TKey, TValue> ToDictionarySafe<TItem, TKey, TValue>
            (this List<TItem> items, Func<TItem, TKey> keySelector,
            Func<TItem, TValue> valueSelector, IEqualityComparer<TKey> comparer = null)
        {
            // A null comparer makes the dictionary use the default key equality.
            var result = new Dictionary<TKey, TValue>(comparer);
            foreach (var item in items)
            {
                // On duplicate keys the first item wins and later items are skipped instead of
                // throwing. keySelector runs twice for each new key, so it should return the same
                // key each time.
                if (!result.ContainsKey(keySelector(item)))
                    result.Add(keySelector(item), valueSelector(item));
            }
            return result;
        }
    }
}
