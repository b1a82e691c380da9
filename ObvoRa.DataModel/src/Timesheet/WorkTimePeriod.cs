/*
 * A work time span with a regular-time flag. Duration is end minus start, and it is negative if
 * the end comes first.
 */
using System;

namespace ObvoRa.DataModel.Timesheet
{
    public class WorkTimePeriod
    {
        public DateTime WorkTimeStart { get; set; }

        public DateTime WorkTimeEnd { get; set; }

        public TimeSpan Duration => WorkTimeEnd - WorkTimeStart;

        public bool IsRegularWorkTime { get; set; }    
    }
}
