/*
 * A plain data record of a destination country name, start and end times, and a transit flag.
 */
using System;

namespace ObvoRa.DataModel.Containers.Delegations
{
    public class MinimalPaymentForCountry
    {
        public string DestinationCountryName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool IsTransit { get; set; }
    }
}
