using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class SecondPartialBreak : BreakCondition
    {
        public override TimeSpan RestDuration => SecondPartialBreakActivity.SecondPartialBreakTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            yield return new SecondPartialBreakActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
                IsCrewBreak = IsCrewBreak
            };
        }
    }
}
