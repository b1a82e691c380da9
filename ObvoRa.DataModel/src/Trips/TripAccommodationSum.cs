/*
 * Totals trip accommodations the same two ways as the generic currency adder.
 * SumTripAccommodations gives per-currency sums of Amount as CurrencyAmount items, and
 * SumPLNTripAccommodations gives one total of AmountPLN across all accommodations.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Trips;

namespace ObvoRa.DataModel.Trips
{
    public class TripAccommodationSum
    {
        public IList<CurrencyAmount> SumTripAccommodations(IList<TripAccommodation> tripAccommodations)
        {
            Dictionary<CurrencyCode, decimal> dictionary = new Dictionary<CurrencyCode, decimal>();
            foreach (var accommodation in tripAccommodations)
            {
                // Accommodations with no currency are left out of the per-currency totals, but
                // SumPLNTripAccommodations still counts their AmountPLN, so the two totals can
                // cover different items.
                if (accommodation.Currency != null)
                {
                    if (dictionary.ContainsKey(accommodation.Currency))
                    {
                        dictionary[accommodation.Currency] += accommodation.Amount;
                    }
                    else
                    {
                        dictionary.Add(accommodation.Currency, accommodation.Amount);
                    }
                }
            }
            // One CurrencyAmount is produced for each distinct currency seen; an empty or
            // all-null-currency list gives an empty list.
            return dictionary.Select(p => new CurrencyAmount
            {
                Amount = p.Value,
                Currency = p.Key
            }).ToList();
        }

        public decimal SumPLNTripAccommodations(IList<TripAccommodation> tripAccommodations)
        {
            return tripAccommodations.Sum(accommodation => accommodation.AmountPLN);
        }
    }
}
