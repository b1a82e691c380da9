/*
 * Adds ForEach loops over any sequence: one passes each item's zero-based position along with the
 * item, the other passes only the item.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.DataModel.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Returns the number of items visited. For three items, action is called with 0, 1 and 2
        /// and the method returns 3.
        /// </summary>
        public static int ForEach<T>(this IEnumerable<T> list, Action<int, T> action)
        {
            if (action == null) throw new ArgumentNullException("action");

            int index = 0;
            foreach (var item in list)
            {
                action(index++, item);
            }

            return index;
        }

        public static void ForEach<T>(this IEnumerable<T> col, Action<T> action)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            foreach (var item in col)
            {
                action(item);
            }
        }
    }
}
