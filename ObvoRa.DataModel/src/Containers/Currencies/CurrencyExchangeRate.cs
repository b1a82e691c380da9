/*
 * Exchange rate of one currency on a date, as entered manually or taken from a source type.
 * StoredCurrencyRate holds the rate for Converter units, and CurrencyRate divides it back to the
 * rate for a single unit.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Containers.Currencies
{
    public class CurrencyExchangeRate: IEquatable<CurrencyExchangeRate>
    {
        public CurrencyExchangeRate()
        {
            // Converter starts at 1, so CurrencyRate equals StoredCurrencyRate until a unit
            // multiplier is set.
            Converter = 1;
        }
        public int Id { get; set; }
        public string CurrencyName { get; set; }
        public string TableNumber { get; set; }

        public int Converter { get; set; }

        public decimal StoredCurrencyRate { get; set; }

        public CurrencyCode Currency { get; set; }

        public string CurrencyCodeString { get; set; }

        public decimal CurrencyRate
        {
            // For example, StoredCurrencyRate 4.5 with Converter 100 gives 0.045 per unit; a
            // Converter of 0 throws DivideByZeroException on read.
            get { return StoredCurrencyRate/Converter; }
        }

        public DateTime CurrencyDate { get; set; }

        public bool AddedManually { get; set; }

        public CurrencyExchangeRateSourceType ExchangeRateSource { get; set; }

        public bool Equals(CurrencyExchangeRate other)
        {
            // Id, TableNumber, Currency and AddedManually play no part in equality; static
            // object.Equals lets two null code strings count as equal.
            return CurrencyName == other.CurrencyName
                && Converter == other.Converter
                && Equals(CurrencyCodeString, other.CurrencyCodeString)
                && StoredCurrencyRate == other.StoredCurrencyRate
                && CurrencyDate == other.CurrencyDate
                && ExchangeRateSource == other.ExchangeRateSource;
        }
    }
}
