/*
 * A mutable start and end pair. The finder merges periods by assigning EndDate on existing
 * instances, so anyone holding the same instance sees that change.
 */
using System;

namespace ObvoRa.DataModel.Models.Events
{
    public class DriverEventsPeriod
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public DriverEventsPeriod()
        {
        }

        public DriverEventsPeriod(DateTime startDate, DateTime endDate)
        {
            StartDate = startDate;
            EndDate = endDate;
        }
    }
}
