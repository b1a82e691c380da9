/*
 * Describes one accommodation entry: its period and country, a rate with its currency, a counter
 * held as a double, and an exchange rate with its date.
 */
using System;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class ObvoRaDelegationAccommodation
    {
        public DateTime AccommodationStartDate { get; set; }
        public DateTime AccommodationEndDate { get; set; }
        public string AccommodationCountry { get; set; }
        public decimal AccommodationRate { get; set; }
        public double AccomodationCounter { get; set; }
        public string AccommodationCurrency  { get; set; }
        public decimal ExchangeRate { get; set; }
        public DateTime ExchangeRateDate { get; set; }

    }
}
