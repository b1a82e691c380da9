/*
 * Pairs a currency code with an amount; two instances are equal only when both the currency and
 * the amount match.
 */
using System;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Containers.Currencies
{
    public class CurrencyAmount: IEquatable<CurrencyAmount>
    {
        public CurrencyCode Currency { get; set; }
        public Decimal Amount { get; set; }

        public bool Equals(CurrencyAmount other)
        {
            // Decimal equality compares numeric value, so 5.0 and 5.00 in the same currency are
            // equal.
            if (Currency.Equals(other.Currency))
                return Amount.Equals(other.Amount);
            return false;
        }
    }
}
