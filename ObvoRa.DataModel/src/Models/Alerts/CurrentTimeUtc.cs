/*
 * Gives ICurrentTime callers the present UTC time as their clock.
 */
using System;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Alerts
{
    public class CurrentTimeUtc : ICurrentTime
    {
        public DateTime GetCurrentTime()
        {
            return DateTime.UtcNow;
        }
    }
}
