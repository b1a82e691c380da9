using System.Collections.Generic;

namespace ObvoRa.TALBEZOFileReader.LINQReplacement
{
    /// <summary>
    /// The few LINQ operators the parser uses, kept here so the file structures need no System.Linq.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static bool SequenceEqual<T>(this T[] first, T[] second)
        {
            if (first == null || second == null || first.Length != second.Length)
            {
                // Two nulls are equal; one null, or two arrays of differing lengths, give false.
                return first == second;
            }

            var comparer = EqualityComparer<T>.Default;
            for (var i = 0; i < first.Length; i++)
            {
                if (!comparer.Equals(first[i], second[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public static T ElementAt<T>(this IEnumerable<T> source, int index)
        {
            foreach (var item in source)
            {
                // Post-decrement means index 2 matches the third item; a negative index never
                // matches and ends in the throw below.
                if (index-- == 0)
                {
                    return item;
                }
            }
            throw new System.ArgumentOutOfRangeException(nameof(index));
        }
    }
}
