/*
 * Formats amounts with the Polish culture's separators, or with invariant ones for CSV when asked,
 * and clamps negative amounts to zero.
 */
using System.Globalization;

namespace ObvoRa.DataModel.Extensions
{
    public static class DecimalExtension
    {
        public static string ToAmountString(this decimal amount)
        {
            // Groups thousands and always shows two decimals; the zero placeholder writes 0.5 as
            // 0,50 rather than ,50.
            return amount.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL"));
        }

        public static string ToRoundedAmountString(this decimal amount)
        {
            return amount.ToString("#,#0", CultureInfo.GetCultureInfo("pl-PL"));
        }
        /// <summary>
        /// Uses no grouping, and the decimal separator is a period under invariant culture or a
        /// comma under the Polish culture.
        /// </summary>
        public static string ToCsvAmountString(this decimal amount, bool invariantCulture = false)
        {
            if (invariantCulture)
            {
                return amount.ToString("0.00", CultureInfo.InvariantCulture);
            }
            return amount.ToString("0.00", CultureInfo.GetCultureInfo("pl-PL"));
        }

        /// <summary>
        /// A null amount becomes an empty string, so it leaves an empty CSV cell rather than a
        /// zero.
        /// </summary>
        public static string ToCsvAmountString(this decimal? amount, bool invariantCulture = false)
        {
            if (!amount.HasValue)
            {
                return string.Empty;
            }
            return ToCsvAmountString(amount.Value, invariantCulture);
        }

        public static decimal GetPositiveValue(this decimal amount)
        {
            if (amount < 0)
            {
                return 0.0M;
            }
            return amount;
        }
    }
}
