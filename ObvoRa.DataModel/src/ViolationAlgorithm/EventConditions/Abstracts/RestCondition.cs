/*
 * Detects a run of consecutive rest activities, Rest or NoData, whose total duration reaches
 * RestDuration, fed one activity at a time in time order. The run starts at the first rest
 * activity and ends at the start of the first non-rest activity. A shorter run is discarded at
 * that point. A found rest stays reported until the next call, which resets the state first.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts
{
    /// <summary>
    /// shouldn't be inherited directly, use abstract
    /// descendants (except for FerryTrainRestCondition
    /// which is way too specialized to be introduced there)
    /// </summary>
    public abstract class RestCondition : EventCondition
    {
        protected TimeSpan _CurrentRestTime;
        protected bool _RestOccured;
        public abstract TimeSpan RestDuration { get; }

        public override bool CheckIfOccured(DriverActivity activity)
        {
            if (_RestOccured)
            {
                _RestOccured = false;
                Clear();
            }

            // Activities with no start time are ignored and leave the run unchanged.
            if (activity.StartTime == DateTime.MinValue)
                return _RestOccured;

            if (IsRestActivity(activity))
            {
                IncrementCurrentRestTime(activity);

                // ConditionStartDate at MinValue marks that no run is in progress, and Clear puts
                // it back to that value.
                if (ConditionStartDate == DateTime.MinValue)//on first iteration
                    ConditionStartDate = activity.StartTime;
            }
            else
            {
                // Example with a RestDuration of 9h: rests from 22:00 to 02:00 and 02:00 to 07:00,
                // followed by driving at 07:00, total 9h, so the rest runs from 22:00 to 07:00.
                if (CheckIfRestOccured(_CurrentRestTime))
                {
                    ConditionEndDate = activity.StartTime;
                    _RestOccured = true;
                }
                else
                {
                    Clear();
                }
            }

            return _RestOccured;
        }

        public override bool CheckIfOccuredFinish()
        {
            if (!_RestOccured && ConditionStartDate != DateTime.MinValue)
            {
                // A run still open when the data ends is reported whatever its length. It gets an
                // open end, and its rest time is set to RestDuration.
                ConditionEndDate = DateTime.MaxValue;
                _CurrentRestTime = RestDuration;
                _RestOccured = true;
                return true;
            }

            return false;
        }

        public virtual bool IsRestActivity(DriverActivity activity)
        {
            return IsRest(activity);
        }

        public static bool IsRest(DriverActivity activity)
        {
            return activity.Type == DriverActivity.ActivityTypes.Rest || activity.Type == DriverActivity.ActivityTypes.NoData;
        }

        protected virtual bool CheckIfRestOccured(TimeSpan currentRestTime)
        {
            return currentRestTime >= RestDuration;
        }

        protected virtual void Clear()
        {
            _CurrentRestTime = default(TimeSpan);
            ConditionStartDate = DateTime.MinValue;
            ConditionEndDate = default(DateTime);
        }

        protected virtual void IncrementCurrentRestTime(DriverActivity activity)
        {
            _CurrentRestTime += activity.Duration;
        }
    }
}
