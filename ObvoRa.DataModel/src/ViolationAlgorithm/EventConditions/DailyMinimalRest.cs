/*
 * Matches a daily rest whose length falls in a band that starts at the minimal reduced rest time
 * and ends just below the daily reduced rest time. A match is reported as one
 * DailyMinimalRestActivity over the condition window.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class DailyMinimalRest : RestCondition
    {
        public override TimeSpan RestDuration => DailyMinimalRestActivity.ReducedRestTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            yield return new DailyMinimalRestActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate
            };
        }

        protected override bool CheckIfRestOccured(TimeSpan currentRestTime)
        {
            // The band is half-open, so a rest of exactly DailyReducedRestTime fails here.
            return currentRestTime >= RestDuration &&
                   currentRestTime < DailyReducedRestActivity.DailyReducedRestTime;
        }
    }
}
