/*
 * Break condition whose required rest is the work break time; it yields one WorkBreakActivity over
 * the detected period and carries the crew-break flag.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class WorkBreak : BreakCondition
    {
        public override TimeSpan RestDuration => WorkBreakActivity.WorkBreakTime;

        public override IEnumerable<BaseEvent> GetConditionRelatedEvents()
        {
            yield return new WorkBreakActivity() { StartTime = ConditionStartDate, EndTime = ConditionEndDate, IsCrewBreak = IsCrewBreak};
        }
    }
}
