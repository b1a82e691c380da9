/*
 * Holds one delegation record for a driver as JSON-mapped properties; every date goes through
 * CustomJsonDateTimeConverter, while the ids and amounts use Newtonsoft's default handling.
 */
using Newtonsoft.Json;
using ObvoRa.IntegrationDataModel.Converters;
using System;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class TmsDelegation : BaseModel
    {
        public int DelegationId { get; set; }
        public int DriverId { get; set; }
        /// <summary>
        /// Created and Modified are nullable, so they can be null; the four dates below are plain
        /// DateTime and, when absent from the JSON, keep default(DateTime), which is
        /// DateTime.MinValue.
        /// </summary>
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime? Created { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime? Modified { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime ExchangeRateDate { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime SettlementDate { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime StartDate { get; set; }
        [JsonConverter(typeof(CustomJsonDateTimeConverter))]
        public DateTime FinishDate { get; set; }
        public decimal DomesticDelegationAmount { get; set; }
        public decimal ForeignDelegationAmount { get; set; }

        public TmsDelegation()
        {
        }
    }
}
