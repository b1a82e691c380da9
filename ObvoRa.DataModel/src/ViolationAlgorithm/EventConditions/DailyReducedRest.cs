/*
 * Matches a daily reduced rest, using DailyReducedRestTime as the required length, and yields one
 * DailyReducedRestActivity over the condition window. A static helper also builds such an activity
 * from its end time alone.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class DailyReducedRest : RestCondition
    {
        public override TimeSpan RestDuration => DailyReducedRestActivity.DailyReducedRestTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            yield return new DailyReducedRestActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate
            };
        }

        /// <summary>
        /// The start is derived backwards from the given end, so the activity always lasts exactly
        /// DailyReducedRestTime, whatever rest actually came before that end.
        /// </summary>
        public static DailyReducedRestActivity DailyRestActivityEndDateForced(DateTime endDateOfDailyRest)
        {
            return new DailyReducedRestActivity
            {
                StartTime = endDateOfDailyRest - DailyReducedRestActivity.DailyReducedRestTime,
                EndTime = endDateOfDailyRest
            };
        }
    }
}
