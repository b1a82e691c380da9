/*
 * Detects a reduced weekly rest through the ferry train rest handling of its base class.
 * WeeklyReducedRestActivity.WeeklyReducedRestTime serves as both the rest length and the ferry
 * train rest length, and the result is turned into a WeeklyReducedRestActivity.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class WeeklyReducedRest : FerryTrainRestCondition
    {
        public override TimeSpan RestDuration
        {
            get { return WeeklyReducedRestActivity.WeeklyReducedRestTime; }
        }

        /// <summary>
        /// The minimal ferry train activity is DailyRegularRest.MinimalFerryTrainActivityDuration
        /// less the tolerance, and TimeSpan.MaxValue places no limit on marginal rest.
        /// </summary>
        public WeeklyReducedRest(TimeSpan weeklyRestFerryTrainTolerance) : base(WeeklyReducedRestActivity.WeeklyReducedRestTime, DailyRegularRest.MinimalFerryTrainActivityDuration - weeklyRestFerryTrainTolerance, TimeSpan.MaxValue)
        {
        }

        public override IEnumerable<BaseEvent> GetConditionRelatedEvents()
        {
            // The open-ended rest found at finish is used only when no closed rest start is set.
            // Exactly one event is yielded either way, so the type list from
            // GetConditionRelatedEventTypes, which resets the dates first, always holds one
            // WeeklyReducedRestActivity.
            if (ConditionStartDate == DateTime.MinValue && FinishStartDate != DateTime.MinValue)
            {
                // The open-ended form uses MaxValue for both end times and carries no ferry train
                // details.
                yield return
                    new WeeklyReducedRestActivity()
                    {
                        StartTime = FinishStartDate,
                        EndTime = DateTime.MaxValue,
                        RestActivityEndTime = DateTime.MaxValue
                    };
            }
            else
            {
                yield return
                    new WeeklyReducedRestActivity()
                    {
                        StartTime = ConditionStartDate,
                        EndTime = ConditionEndDate,
                        RestActivityEndTime = ConditionEndDate,
                        FerryTrainEntryStartTime = FerryTrainEntryStartTime,
                        FerryTrainExitStartTime = FerryTrainExitStartTime,
                        FerryTrainEntryDuration = FerryTrainEntryDuration,
                        FerryTrainExitDuration = FerryTrainExitDuration
                    };
            }
        }
    }
}
