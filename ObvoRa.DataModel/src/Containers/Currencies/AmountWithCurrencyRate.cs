/*
 * Plain holder pairing an amount with an optional exchange rate and the number of its rate table.
 */
namespace ObvoRa.DataModel.Containers.Currencies
{
    public class AmountWithCurrencyRate
    {
        public decimal? ExchangeRate { get; set; }

        public string ExchangeRateTableNumber { get; set; }

        public decimal Amount { get; set; }
    }
}
