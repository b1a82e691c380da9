/*
 * Detects the second part of a split daily regular rest, which a ferry or train crossing may
 * interrupt. It uses the shared ferry/train base with the second-part length, the 2h30 minimum
 * crossing and the weekly reduced rest length. Each activity goes through the base detection
 * first. Only when that does not fire is the activity pushed into the ferry/train behaviour, which
 * can then raise its own rest event. The emitted activity carries the condition window and all the
 * entry and exit data.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class SecondDailyPartialRegularRest : FerryTrainRestCondition
    {
        public SecondDailyPartialRegularRest() 
            : base(SecondDailyPartialRegularRestActivity.SecondDailyPartialRegularRestTime, DailyRegularRest.MinimalFerryTrainActivityDuration, WeeklyReducedRestActivity.WeeklyReducedRestTime)
        {
        }

        public override TimeSpan RestDuration => SecondDailyPartialRegularRestActivity.SecondDailyPartialRegularRestTime;

        public override IEnumerable<Containers.DriverActivity.Abstracts.BaseEvent> GetConditionRelatedEvents()
        {
            yield return new SecondDailyPartialRegularRestActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
                FerryTrainEntryStartTime = FerryTrainEntryStartTime,
                FerryTrainExitStartTime = FerryTrainExitStartTime,
                FerryTrainEntryDuration = FerryTrainEntryDuration,
                FerryTrainExitDuration = FerryTrainExitDuration
            };
        }

        public override bool CheckIfOccured(Containers.DriverActivity.DriverActivity activity)
        {
            // if ferryTrain was already handle within base class (clear state) we want clear history
            if (IsFerryTrainDetected)
            {
                ClearSavedAlgoState();
                Clear();
            }

            if (CheckIfOccuredBase(activity))
            {
                // On a plain rest the saved base state is restored, and the queued, saved and
                // ferry/train state are all cleared, so the next rest starts fresh.
                RestoreBaseAlgoState();
                ClearQueuedRestParameters();
                ClearSavedAlgoState();
                _ferryTrainRestBehavior.Clear();
                return true;
            }
            _ferryTrainRestBehavior.Push(activity);
            if (_ferryTrainRestBehavior.FerryTrainRestDetected && SignalFerryTrainRestEvent())
            {
                return true;
            }

            return false;
        }

        public override bool CheckIfOccuredFinish()
        {
            // The behaviour is told that detection has finished before its FerryTrainRestDetected
            // flag is read.
            _ferryTrainRestBehavior.DetectionFinish();

            if (_ferryTrainRestBehavior.FerryTrainRestDetected)
            {
                SignalFerryTrainRestEvent();
            }
            else
            {
                if (CheckIfRestOccured(_CurrentRestTime))
                {
                    RestoreBaseAlgoState();
                    // A rest still running at the end of the data is left open up to
                    // DateTime.MaxValue. It counts only if a start was recorded.
                    ConditionEndDate = DateTime.MaxValue;
                    return ConditionStartDate != default(DateTime);
                }
                return false;
            }
            // After a crossing event, success needs either a recorded start or a finish start
            // date.
            return ConditionStartDate != default(DateTime) || FinishStartDate != DateTime.MinValue;
        }
    }
}
