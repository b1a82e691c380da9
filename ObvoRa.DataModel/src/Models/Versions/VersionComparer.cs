/*
 * Compares two dotted version strings part by part as integers and reports whether the first is
 * Greater, Lower or Equal relative to the second. Null and empty strings count as equal to each
 * other and as lower than any non-empty version.
 */
using System;

namespace ObvoRa.DataModel.Models.Versions
{
    public class VersionComparer
    {
        public static VersionCompareResult Compare(string first, string second)
        {
            if (string.IsNullOrEmpty(first) && string.IsNullOrEmpty(second))
            {
                return VersionCompareResult.Equal;
            }
            if (!string.IsNullOrEmpty(first) && string.IsNullOrEmpty(second))
            {
                return VersionCompareResult.Greater;
            }
            if (string.IsNullOrEmpty(first) && !string.IsNullOrEmpty(second))
            {
                return VersionCompareResult.Lower;
            }

            // Empty parts are dropped, so "1..2" reads as "1.2".
            string[] firstNumbers = first.Split(new string[] { "." },
                StringSplitOptions.RemoveEmptyEntries);

            string[] secondNumbers = second.Split(new string[] { "." },
                StringSplitOptions.RemoveEmptyEntries);

            // The loop is driven by the parts of first: "1.2" against "1.2.5" gives Lower,
            // while "1.2.5" against "1.2" gives Greater.
            for (int i = 0; i < firstNumbers.Length; i++)
            {
                if (secondNumbers.Length < i + 1)
                {
                    return VersionCompareResult.Greater;
                }

                // Parts compare as numbers, so "1.10" beats "1.9" and "1.02" equals "1.2"; a
                // non-numeric part makes Convert.ToInt32 throw FormatException. Extra parts count
                // even when zero, so "1.2.0" against "1.2" is Greater.
                if (Convert.ToInt32(firstNumbers[i]) > Convert.ToInt32(secondNumbers[i]))
                {
                    return VersionCompareResult.Greater;
                }
                else if (Convert.ToInt32(firstNumbers[i]) < Convert.ToInt32(secondNumbers[i]))
                {
                    return VersionCompareResult.Lower;
                }
            }

            if (secondNumbers.Length > firstNumbers.Length)
            {
                return VersionCompareResult.Lower;
            }

            return VersionCompareResult.Equal;
        }
    }
}
