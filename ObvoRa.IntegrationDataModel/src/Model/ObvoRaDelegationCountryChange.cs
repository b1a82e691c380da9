/*
 * Records one change of country at a given moment for a vehicle, flagged when marked as transit.
 */
using System;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class ObvoRaDelegationCountryChange
    {
        public string Country { get; set; }
        public DateTime ChangeDate { get; set; }
        public int VehicleId { get; set; }
        public bool IsTransit { get; set; }
    }
}
