/*
 * Detects a break split into two parts by chaining two stages. Activities go to a first-part
 * condition until it matches. After that they go to a newly created second-part condition, whose
 * match is passed to the final size check. Detection starts only once driving shows in the current
 * or previous activity. After a reported break all state resets, so the next break needs fresh
 * driving first. The emitted activity records where the first part ends and the second begins, and
 * whether either part was a crew break.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class PartialBreak : PartialRestCondition<FirstPartialBreak, SecondPartialBreak>
    {
        /// <summary>
        /// A first part at least this long is a full long break, not a partial one, and is
        /// discarded.
        /// </summary>
        public override TimeSpan MaxAcceptedPartialRestDuration => LongBreakActivity.LongBreakTime;
        /// <summary>
        /// MaxValue leaves the gap between the two parts' start times unlimited.
        /// </summary>
        public override TimeSpan MaxAcceptedDistanceBetweenPartialRestsStartTimes => TimeSpan.MaxValue;

        public override IEnumerable<BaseEvent> GetConditionRelatedEvents()
        {
            yield return new PartialBreakActivity
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
                FirstPartRestEndTime = FirstPartRestEndTime,
                SecondPartBreakStartTime = SecondPartRestStartTime,
                IsCrewBreak = IsCrewRest
            };
        }

        public bool IsCrewRest { get; set; }

        /// <summary>
        /// Nothing here changes it, so processing always waits for driving.
        /// </summary>
        private bool _detectRestOnlyAfterDrivingActivityOccured = true;

        private DriverActivity.ActivityTypes _previewActivityType = DriverActivity.ActivityTypes.None;
        private DriverActivity.ActivityTypes _currentActivityType = DriverActivity.ActivityTypes.None;
        private bool _drivingActivityOccured;

        public override bool CheckIfOccured(DriverActivity activity)
        {
            UpdateActivityTypeHistory(activity.Type);

            // The reset happens once after a reported break. The driving flag is recomputed at
            // once, so driving in this or the previous activity still counts.
            if (_RestOccured)
            {
                _RestOccured = false;
                Clear();
                ClearAndSignalDrivingActivity(activity);
            }

            CheckAndSignalDrivingActivity();

            if (StartProcessingWhenDrivingActivityAlreadyOccured())
            {
                if (_secondPartialRestCondition != null)
                {
                    if (_secondPartialRestCondition.CheckIfOccured(activity))
                    {
                        // The crew flag is ORed in, so either part being a crew break marks the
                        // whole break.
                        IsCrewRest |= _secondPartialRestCondition.IsCrewBreak;
                            return CheckFinalLimitsForSecondPartRestSize();
                    }
                    return false;
                }

                if (_firstPartialRestCondition.CheckIfOccured(activity))
                {
                    if (_firstPartialRestCondition.Duration >= MaxAcceptedPartialRestDuration)
                    {
                        Clear();
                        ClearAndSignalDrivingActivity(activity);
                        return false;
                    }
                    // The recorded end is the first part's start plus its required length, not its
                    // actual end.
                    FirstPartRestEndTime = _firstPartialRestCondition.ConditionStartDate + _firstPartialRestCondition.RestDuration;
                    ConditionStartDate = _firstPartialRestCondition.ConditionStartDate;
                    IsCrewRest = _firstPartialRestCondition.IsCrewBreak;
                    // A new instance starts from clean state, and its presence sends the following
                    // activities past the first stage.
                    _secondPartialRestCondition = new SecondPartialBreak();
                }
            }

            return false;
        }

        private void UpdateActivityTypeHistory(DriverActivity.ActivityTypes type)
        {
            _previewActivityType = _currentActivityType;
            _currentActivityType = type;
        }

        private void ClearAndSignalDrivingActivity(DriverActivity activity)
        {
            _drivingActivityOccured = false;
            CheckAndSignalDrivingActivity();
        }

        public void CheckAndSignalDrivingActivity()
        {
            // Checking the previous type as well means a rest that directly follows driving still
            // counts as coming after driving.
            if (_currentActivityType == DriverActivity.ActivityTypes.Driving || _previewActivityType == DriverActivity.ActivityTypes.Driving)
            {
                _drivingActivityOccured = true;
            }
        }

        private bool StartProcessingWhenDrivingActivityAlreadyOccured()
        {
            return (!_detectRestOnlyAfterDrivingActivityOccured || _drivingActivityOccured);
        }
    }
}
