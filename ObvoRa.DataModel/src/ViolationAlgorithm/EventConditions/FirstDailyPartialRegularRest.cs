/*
 * Describes the first part of a split daily regular rest on the reversed rest-condition base, with
 * FirstDailyPartialRegularRestTime as the required length. A match yields one
 * FirstDailyPartialRegularRestActivity over the condition's start and end dates.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class FirstDailyPartialRegularRest : ReversedRestCondition
    {
        public override TimeSpan RestDuration => FirstDailyPartialRegularRestActivity.FirstDailyPartialRegularRestTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            yield return new FirstDailyPartialRegularRestActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
            };
        }
    }
}
