/*
 * Converts each trip part's amount through its own exchange rate and adds the results, counting a
 * part with no amount currency, or whose converted amount is negative, as zero, and clamping a
 * negative total to zero.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Converters.Currencies;
using ObvoRa.DataModel.Trips;

namespace ObvoRa.DataModel.Trips.TripParts
{
    public class TripPartArithmetic
    {
        public decimal SumTripParts(IList<TripPart> tripParts)
        {
            decimal amount = 0M;
            foreach (TripPart tripPart in tripParts)
            {
                amount += GetPartAmount(tripPart);
            }

            if (amount < 0m)
            {
                amount = 0m;
            }

            return amount;
        }

        public decimal GetPartAmount(TripPart tripPart)
        {
            // A part with no currency adds nothing, and the converter is never called for it.
            if (tripPart.AmountCurrency == null)
            {
                return 0.0M;
            }
            var currencyConverter = new CurrencyConverter();
            var amount = currencyConverter.ConvertCurrency(tripPart.Amount, tripPart.ExchangeRate);

            if (!(amount.Amount >= 0.0m))
            {
                return 0.0m;
            }

            return amount.Amount;
        }
    }
}
