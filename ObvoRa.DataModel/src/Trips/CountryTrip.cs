/*
 * Holds a time span and a run date, with no behaviour.
 */
using System;

namespace ObvoRa.DataModel.Trips
{
    public class CountryTrip
    {
        public TimeSpan TimeSpan { get; set; }
        public DateTime RunDate { get; set; }
    }
}
