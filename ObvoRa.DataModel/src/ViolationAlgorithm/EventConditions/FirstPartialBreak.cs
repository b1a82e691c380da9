/*
 * Break condition for the first part of a split break, needing FirstPartialBreakTime. PartialBreak
 * runs it as its first stage, and a match yields one FirstPartialBreakActivity over the condition
 * window with the crew-break flag.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class FirstPartialBreak : BreakCondition
    {
        public override TimeSpan RestDuration => FirstPartialBreakActivity.FirstPartialBreakTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            yield return new FirstPartialBreakActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
                IsCrewBreak = IsCrewBreak
            };
        }
    }
}
