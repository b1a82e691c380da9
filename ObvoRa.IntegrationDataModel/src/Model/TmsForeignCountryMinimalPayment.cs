/*
 * Holds one record linking a driver to a foreign country, an exchange rate, a month span and an
 * amount to pay, mapped to JSON with Newtonsoft, with every date passed through
 * CustomJsonDateTimeConverter.
 */
using Newtonsoft.Json;
using ObvoRa.IntegrationDataModel.Converters;
using System;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class TmsForeignCountryMinimalPayment : BaseModel
    {
        public long ForeignCountryMinimalPaymentId { get; set; }
        public int DriverId { get; set; }
        public string ForeignCountry { get; set; }
        /// <summary>
        /// The rate and AmountToPay are decimal, so they keep exact base-ten digits instead of
        /// binary floating-point rounding.
        /// </summary>
        public decimal ForeignCountryCurrencyExchangeRate { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime? Created { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime? Modified { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime MonthFirstDay { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime MonthLastDay { get; set; }
        public decimal AmountToPay { get; set; }

        public TmsForeignCountryMinimalPayment()
        {
        }
    }
}
