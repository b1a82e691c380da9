/*
 * Detects a regular weekly rest through the ferry train rest handling of its base class. It uses
 * WeeklyRegularRestActivity.WeeklyRegularRestTime as the rest length and turns the results into
 * WeeklyRegularRestActivity events.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class WeeklyRegularRest : FerryTrainRestCondition
    {
        /// <summary>
        /// Base length of the ferry train activity, which the constructor reduces by the tolerance.
        /// A 30 minute tolerance gives 7h30m.
        /// </summary>
        public static readonly TimeSpan MinimalFerryTrainActivityDuration = new TimeSpan(8,0,0);

        public override TimeSpan RestDuration => WeeklyRegularRestActivity.WeeklyRegularRestTime;

        /// <summary>
        /// TimeSpan.MaxValue leaves marginal rest unlimited.
        /// </summary>
        public WeeklyRegularRest(TimeSpan weeklyRestFerryTrainTolerance) : base(WeeklyRegularRestActivity.WeeklyRegularRestTime, MinimalFerryTrainActivityDuration - weeklyRestFerryTrainTolerance, TimeSpan.MaxValue)
        {
        }

        public override IEnumerable<BaseEvent> GetConditionRelatedEvents()
        {
            // The closed rest and the open-ended rest from finish are checked independently, so
            // zero, one or two events can be yielded.
            if (ConditionStartDate != default(DateTime))
            {
                yield return new WeeklyRegularRestActivity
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

            if (FinishStartDate != DateTime.MinValue)
            {
                // The open-ended form uses MaxValue for both end times and carries no ferry train
                // details.
                yield return new WeeklyRegularRestActivity
                {
                    StartTime = FinishStartDate,
                    EndTime = DateTime.MaxValue,
                    RestActivityEndTime = DateTime.MaxValue
                };
            }
        }
    }
}
