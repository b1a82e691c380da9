/*
 * Multiplies an amount by an exchange rate and rounds the product to two decimal places, with
 * midpoint values rounded away from zero. The result comes back in an AmountWithCurrencyRate
 * together with the rate that was used. ConvertCurrencyToPLN first passes the rate record through
 * GetExchangeRateConverter, which also carries the rate table number. A missing record or a
 * missing rate gives Amount 0 instead of an exception.
 */
using ObvoRa.DataModel.Containers.Currencies;
using System;

namespace ObvoRa.DataModel.Converters.Currencies
{
    public class CurrencyConverter
    {
        public class CurrencyConverterExchangeRate
        {
            public decimal? ExchangeRate { get; set; }
            public string ExchangeRateTableNumber { get; set; }
        }

        public AmountWithCurrencyRate ConvertCurrencyToPLN(decimal amount,
            CurrencyExchangeRate currencyExchangeRates)
        {
            var exchangeRates = GetExchangeRateConverter(currencyExchangeRates);
            // A null record arrives here as a null rate with an empty table number, and the result
            // then has Amount 0.
            if (exchangeRates.ExchangeRate == null)
                return new AmountWithCurrencyRate()
                { Amount = 0, ExchangeRate = exchangeRates.ExchangeRate, ExchangeRateTableNumber = exchangeRates.ExchangeRateTableNumber };
            // AwayFromZero matters at exact halves: 10.005 at rate 1 becomes 10.01, where the
            // default banker's rounding would give 10.00.
            decimal newAmount = Math.Round(amount * exchangeRates.ExchangeRate.Value, 2, MidpointRounding.AwayFromZero);
            return new AmountWithCurrencyRate()
            { Amount = newAmount, ExchangeRate = exchangeRates.ExchangeRate.Value, ExchangeRateTableNumber = exchangeRates.ExchangeRateTableNumber };
        }

        public CurrencyConverterExchangeRate GetExchangeRateConverter(CurrencyExchangeRate exchangeRate)
        {
            if (exchangeRate == null)
            {
                return new CurrencyConverterExchangeRate()
                {
                    ExchangeRate = null,
                    ExchangeRateTableNumber = string.Empty
                };
            }

            return new CurrencyConverterExchangeRate()
            {
                ExchangeRate = exchangeRate.CurrencyRate,
                ExchangeRateTableNumber = exchangeRate.TableNumber
            };
        }

        public AmountWithCurrencyRate ConvertCurrency(decimal amount, decimal? rate)
        {

            // Handles a null rate like ConvertCurrencyToPLN does, but no table number is set.
            if (rate == null)
                return new AmountWithCurrencyRate() { Amount = 0, ExchangeRate = null };
            decimal newAmount = Math.Round(amount * rate.Value, 2, MidpointRounding.AwayFromZero);
            return new AmountWithCurrencyRate() { Amount = newAmount, ExchangeRate = rate };

        }
    }
}
