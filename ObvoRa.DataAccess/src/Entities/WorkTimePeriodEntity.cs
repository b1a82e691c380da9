/*
 * The start and end of a work-time period, with a flag marking it as regular work time.
 */
using System;

namespace ObvoRa.DataAccess.Entities
{
    public class WorkTimePeriodEntity
    {
        public int WorkTimePeriodEntityId { get; set; }

        public DateTime WorkTimeStart { get; set; }

        public DateTime WorkTimeEnd { get; set; }

        public bool IsRegularWorkTime { get; set; }
    }
}
