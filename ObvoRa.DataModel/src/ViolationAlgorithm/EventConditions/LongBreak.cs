/*
 * Break condition for an unbroken break of LongBreakTime, the same length PartialBreak uses as the
 * upper limit for a first part. A match yields one LongBreakActivity over the condition window
 * with the crew-break flag.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class LongBreak : BreakCondition
    {
        public override TimeSpan RestDuration => LongBreakActivity.LongBreakTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            yield return new LongBreakActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
                IsCrewBreak = IsCrewBreak
            };
        }
    }
}
