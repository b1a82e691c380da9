/*
 * Marks a span of time as a BaseEvent with its own event type, plus a settable end time for a rest
 * activity.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations
{
    /// <summary>
    /// Period of time representation
    /// </summary>
    public class PeriodOfTime : BaseEvent
    {
        public override EventType EventType => EventType.PeriodOfTime;

        public DateTime RestActivityEndTime { get; set; }

        public PeriodOfTime()
        {
        }
    }
}
