/*
 * Detects a daily regular rest that a ferry or train crossing may split. It is built on the shared
 * ferry/train base with three values: the regular rest length, a 2h30 minimum crossing activity
 * and the weekly reduced rest length. When the condition fires, the event generator uses the
 * recorded entry and exit times and durations to decide whether the crossing divided the rest into
 * two valid parts. It then yields one or two rest activities. It adds an open-ended rest when a
 * finish start was recorded, and an empty activity when no date was recorded.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class DailyRegularRest : FerryTrainRestCondition
    {
        /// <summary>
        /// Two hours thirty minutes. SecondDailyPartialRegularRest passes this same field to its
        /// base, so a change here alters both conditions.
        /// </summary>
        public static TimeSpan MinimalFerryTrainActivityDuration = new TimeSpan(2,30,0);
        public DailyRegularRest() : base(DailyRegularRestActivity.DailyRegularRestTime, MinimalFerryTrainActivityDuration, WeeklyReducedRestActivity.WeeklyReducedRestTime)
        {
        }

        public override TimeSpan RestDuration => DailyRegularRestActivity.DailyRegularRestTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            //special case for ferryTrain:
            // when Rest occured: and ferrytrain is not detected or it is but did not split the rest
            // when Rest did not occured: only when ConditionEndDate was set
            if (FerryTrainEntryStartTime!=null
                && CheckIfRestOccured(FerryTrainEntryStartTime.Value - ConditionStartDate)
                && CheckIfRestOccured(ConditionEndDate- FerryTrainEntryStartTime.Value - FerryTrainExitDuration - FerryTrainEntryDuration))
            {
                // First case: two parts each pass the rest check, so the rest is split into two
                // regular rests at the entry start. One part runs before the entry; the other is
                // the end minus the entry start and both durations.
                yield return new DailyRegularRestActivity
                {
                    StartTime = ConditionStartDate,
                    EndTime = FerryTrainEntryStartTime.Value
                };

                // If a rest is found before the crossing and after the daily rest, the second part
                // starts at that rest and the entry moves to the rest's end, which shortens the
                // entry duration. For example, an entry at 10:00 lasting 1h, with that rest ending
                // at 10:30, leaves 0:30. Otherwise the second part begins when the entry period
                // ends, and the entry duration is zero.
                var restCondition = _ferryTrainRestBehavior.GetRestBeforeFerryTrainAndAfterDailyRest(FerryTrainEntryStartTime.Value);
                yield return new DailyRegularRestActivity
                {
                    StartTime = restCondition?.StartTime ?? FerryTrainEntryStartTime.Value + FerryTrainEntryDuration,
                    FerryTrainEntryStartTime = restCondition?.EndTime,
                    FerryTrainEntryDuration= restCondition != null ? FerryTrainEntryStartTime.Value + FerryTrainEntryDuration - restCondition.EndTime : TimeSpan.Zero,
                    EndTime = ConditionEndDate,
                    FerryTrainExitStartTime = FerryTrainExitStartTime,
                    FerryTrainExitDuration = FerryTrainExitDuration,
                    IsFerryTrainRest = IsFerryTrainDetected
                };
            }
            else if (FerryTrainExitStartTime != null &&
                CheckIfRestOccured(ConditionEndDate - FerryTrainExitStartTime.Value - FerryTrainExitDuration) &&
                CheckIfRestOccured(FerryTrainExitStartTime.Value - ConditionStartDate - FerryTrainEntryDuration))
            {
                // Second case: the part after the exit period and the part before the exit (less
                // the entry duration) both pass, so the split is at the exit start. The entry data
                // stays with the first part.
                yield return new DailyRegularRestActivity
                {
                    StartTime = ConditionStartDate,
                    EndTime = FerryTrainExitStartTime.Value,
                    FerryTrainEntryStartTime = FerryTrainEntryStartTime,
                    FerryTrainEntryDuration = FerryTrainEntryDuration,
                    IsFerryTrainRest = IsFerryTrainDetected
                };

                yield return new DailyRegularRestActivity
                {
                    StartTime = FerryTrainExitStartTime.Value + FerryTrainExitDuration,
                    EndTime = ConditionEndDate
                };
            }
            else if (FerryTrainEntryStartTime != null && (FerryTrainEntryStartTime.Value - ConditionStartDate >= DailyReducedRestActivity.DailyReducedRestTime) && //this check should always pass, but only if DailyReducedRest is only valid rest
                CheckIfRestOccured(ConditionEndDate - FerryTrainEntryStartTime.Value - FerryTrainEntryDuration-FerryTrainExitDuration))
            {
                {
                    // Third case: the part before the entry only has to reach
                    // DailyReducedRestTime, so it is emitted as a reduced rest. The rest after the
                    // crossing is built as in the first case.
                    yield return new DailyReducedRestActivity
                    {
                        StartTime = ConditionStartDate,
                        EndTime = FerryTrainEntryStartTime.Value
                    };

                    var restCondition = _ferryTrainRestBehavior.GetRestBeforeFerryTrainAndAfterDailyRest(FerryTrainEntryStartTime.Value);
                    yield return new DailyRegularRestActivity
                    {
                        StartTime = restCondition?.StartTime ?? FerryTrainEntryStartTime.Value + FerryTrainEntryDuration,
                        FerryTrainEntryStartTime = restCondition?.EndTime,
                        FerryTrainEntryDuration = restCondition != null ? FerryTrainEntryStartTime.Value + FerryTrainEntryDuration - restCondition.EndTime : TimeSpan.Zero,
                        EndTime = ConditionEndDate,
                        FerryTrainExitStartTime = FerryTrainExitStartTime,
                        FerryTrainExitDuration = FerryTrainExitDuration,
                        IsFerryTrainRest = IsFerryTrainDetected
                    };
                }
            }
            else if(ConditionStartDate != DateTime.MinValue)
            {
                // No valid split: when a start was recorded, the whole window is one regular rest
                // that carries all the ferry/train data.
                yield return new DailyRegularRestActivity
                {
                    StartTime = ConditionStartDate,
                    EndTime = ConditionEndDate,
                    FerryTrainEntryStartTime = FerryTrainEntryStartTime,
                    FerryTrainExitStartTime = FerryTrainExitStartTime,
                    FerryTrainEntryDuration = FerryTrainEntryDuration,
                    FerryTrainExitDuration = FerryTrainExitDuration,
                    IsFerryTrainRest = IsFerryTrainDetected
                };
            }

            // This is checked separately from the cases above, so a finish start adds a further
            // rest left open up to DateTime.MaxValue.
            if (FinishStartDate != DateTime.MinValue)
            {
                yield return new DailyRegularRestActivity
                {
                    StartTime = FinishStartDate,
                    EndTime = DateTime.MaxValue
                };
            }

            //in case of corrupted data
            if (ConditionStartDate == DateTime.MinValue && FinishStartDate == DateTime.MinValue)
            {
                // With neither date recorded an empty activity is still yielded, so the caller
                // always receives at least one activity.
                yield return new DailyRegularRestActivity();
            }
        }
    }
}
