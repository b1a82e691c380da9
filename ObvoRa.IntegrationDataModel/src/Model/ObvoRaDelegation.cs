/*
 * Holds one delegation: its ids, an optional driver, destination, four dates, and lists of country
 * changes, allowances and accommodations. The company identifier comes from BaseModel. Nothing
 * here initializes the three lists, so they stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class ObvoRaDelegation : BaseModel
    {
        public int DelegationId { get; set; }
        public int DelegationIdFromTms { get; set; }
        public int? DriverId { get; set; }
        public string DelegationNumber { get; set; }
        public string DestinationCountry { get; set; }
        public DateTime ExchangeRateDate { get; set; }
        public DateTime SettlementDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public List<ObvoRaDelegationCountryChange> CountryChanges { get; set; }
        public List<ObvoRaDelegationAllowance> Allowances { get; set; }
        public List<ObvoRaDelegationAccommodation> Accommodations { get; set; }
    }
}
