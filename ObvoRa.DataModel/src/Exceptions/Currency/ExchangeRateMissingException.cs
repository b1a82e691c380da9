/*
 * Exception carrying a currency code and a date, both set once in the constructor and read-only
 * outside it; no message is passed to Exception.
 */
using System;
using ObvoRa.DataModel.Containers.Dictionaries;

namespace ObvoRa.DataModel.Exceptions.Currency
{
    public class ExchangeRateMissingException : Exception
    {
        public ExchangeRateMissingException(CurrencyCode currency, DateTime exchangeRateDate)
        {
            this.Currency = currency;
            ExchangeRateDate = exchangeRateDate;
        }
        public CurrencyCode Currency { get; private set; }
        public DateTime ExchangeRateDate { get; private set; }
    }
}
