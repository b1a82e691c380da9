/*
 * Detects a split daily regular rest by waiting for its second part and then searching backwards
 * through the buffered activities for a first part that fits. Each incoming activity is appended
 * to _activitiesStack and passed to a SecondDailyPartialRegularRest detector. When that detector
 * fires, its start and end are copied into this condition, and a fresh
 * FirstDailyPartialRegularRest detector is fed the earlier activities in reverse order. The pair
 * is accepted only if the first part is shorter than a full daily regular rest and the two parts
 * start no more than 21 hours apart. After a rest has been accepted, the next CheckIfOccured call
 * resets the buffer and both detectors before it takes in the new activity.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class DailyPartialRegularRest : PartialRestCondition<FirstDailyPartialRegularRest, SecondDailyPartialRegularRest>
    {
        public override TimeSpan MaxAcceptedPartialRestDuration => DailyRegularRestActivity.DailyRegularRestTime;
        public override TimeSpan MaxAcceptedDistanceBetweenPartialRestsStartTimes => _maxAcceptedDistanceBetweenPartialRestsStartTimes;

        /// <summary>
        /// Upper bound on the time from the first part's start to the second part's start.
        /// CheckFinalLimits rejects the pair only when the gap is strictly greater, so a first part
        /// at 22:00 and a second part at 19:00 the next day (exactly 21 h) still pass.
        /// </summary>
        private static readonly TimeSpan _maxAcceptedDistanceBetweenPartialRestsStartTimes = TimeSpan.FromHours(21);

        /// <summary>
        /// Every activity pushed since the last reset, in arrival order, kept so the first part can
        /// be searched for once the second part is known; Clear does not empty it.
        /// </summary>
        private readonly List<DriverActivity> _activitiesStack = new List<DriverActivity>();

        private bool _treatAllFerryTrainRestAsRegularDailyRest;
        public bool TreatAllFerryTrainRestAsRegularDailyRest
        {
            get { return _treatAllFerryTrainRestAsRegularDailyRest; }
            // The value is forwarded to the current second-part detector; the constructor and
            // Clear recreate that detector with the current value, so the setting survives resets.
            set
            {
                _treatAllFerryTrainRestAsRegularDailyRest = value;

                if (_secondPartialRestCondition != null)
                {
                    _secondPartialRestCondition.TreatAllFerryTrainRestAsRegularDailyRest = value;
                }
            }
        }

        public DailyPartialRegularRest()
        {
            _firstPartialRestCondition = null;
            _secondPartialRestCondition = new SecondDailyPartialRegularRest()
            {
                TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest
            };
        }


        /// <summary>
        /// When the second part contains a crossing with both entry and exit known, the event is
        /// cut at the crossing exit if two conditions hold: the time from the second part's start
        /// to the exit, less the entry gap, still reaches the second-part rest time, and the time
        /// from the exit to the end, less the exit gap, still reaches the second partial break
        /// time. Otherwise a single event spans the whole condition and carries every crossing
        /// detail.
        /// </summary>
        public override IEnumerable<BaseEvent> GetConditionRelatedEvents()
        {
            if (_secondPartialRestCondition.FerryTrainExitStartTime != null && _secondPartialRestCondition.FerryTrainEntryStartTime != null)
            {
                if ((_secondPartialRestCondition.FerryTrainExitStartTime.Value - SecondPartRestStartTime - _secondPartialRestCondition.FerryTrainEntryDuration
                     >= SecondDailyPartialRegularRestActivity.SecondDailyPartialRegularRestTime )
                    &&
                    (ConditionEndDate - _secondPartialRestCondition.FerryTrainExitStartTime.Value - _secondPartialRestCondition.FerryTrainExitDuration
                     >= SecondPartialBreakActivity.SecondPartialBreakTime))
                {
                    yield return new DailyPartialRegularRestActivity()
                    {
                        StartTime = ConditionStartDate,
                        EndTime = _secondPartialRestCondition.FerryTrainExitStartTime.Value,
                        FirstPartRestEndTime = FirstPartRestEndTime,
                        SecondPartRestStartTime = SecondPartRestStartTime,
                        FerryTrainEntryStartTime = _secondPartialRestCondition.FerryTrainEntryStartTime,
                        FerryTrainExitStartTime = null,
                        FerryTrainEntryDuration = _secondPartialRestCondition.FerryTrainEntryDuration,
                        FerryTrainExitDuration = TimeSpan.Zero
                    };
                    // In the shortened case only that one event is produced.
                    yield break;
                }
            }

            yield return new DailyPartialRegularRestActivity()
            {
                StartTime = ConditionStartDate,
                EndTime = ConditionEndDate,
                FirstPartRestEndTime = FirstPartRestEndTime,
                SecondPartRestStartTime = SecondPartRestStartTime,
                FerryTrainEntryStartTime = _secondPartialRestCondition.FerryTrainEntryStartTime,
                FerryTrainExitStartTime = _secondPartialRestCondition.FerryTrainExitStartTime,
                FerryTrainEntryDuration = _secondPartialRestCondition.FerryTrainEntryDuration,
                FerryTrainExitDuration = _secondPartialRestCondition.FerryTrainExitDuration
            };
        }

        public override bool CheckIfOccured(DriverActivity activity)
        {
            // A rest accepted on the previous call ends that search, so the buffer and both
            // detectors start again before this activity is taken in.
            if (_RestOccured)
            {
                _RestOccured = false;
                _activitiesStack.Clear();
                Clear();
            }

            _activitiesStack.Add(activity);

            if (_secondPartialRestCondition.CheckIfOccured(activity))
            {
                ProcessSecondRestPart();
                return TryToFindRestFirstPart();
            }

            return _RestOccured;
        }

        public override bool CheckIfOccuredFinish()
        {
            var result = false;
            // At end of input, only a second part still pending in its detector is closed; the
            // buffer is emptied whether or not a rest is found.
            if (!_RestOccured && _secondPartialRestCondition.CheckIfOccuredFinish())
            {
                ProcessSecondRestPart();
                result = TryToFindRestFirstPart();
            }
            _activitiesStack.Clear();
            return result;
        }

        /// <summary>
        /// The distance is measured between the two parts' start times, not between the end of the
        /// first part and the start of the second.
        /// </summary>
        protected bool CheckFinalLimits()
        {
            if (((_secondPartialRestCondition.ConditionStartDate - ConditionStartDate) > MaxAcceptedDistanceBetweenPartialRestsStartTimes))
            {
                Clear();
                return false;
            }

            _RestOccured = true;
            return true;
        }

        private void ProcessSecondRestPart()
        {
            SecondPartRestStartTime = _secondPartialRestCondition.ConditionStartDate;
            ConditionEndDate = _secondPartialRestCondition.ConditionEndDate;
            // A new first-part detector is created for every attempt, so the backward search
            // starts from a clean state.
            _firstPartialRestCondition = new FirstDailyPartialRegularRest();
        }

        private bool TryToFindRestFirstPart()
        {
            // Walks the buffer from newest to oldest, so the first-part detector sees activities
            // in reverse time order; activities starting at or after the second part's start are
            // skipped.
            for (int i = _activitiesStack.Count - 1; i >= 0; i--)
            {
                var activity = _activitiesStack[i];

                if (activity.StartTime >= SecondPartRestStartTime)
                {
                    continue;
                }

                var currentResult = _firstPartialRestCondition.CheckIfOccured(activity);

                // If the oldest buffered activity is reached without a result, the detector is
                // finished so that a rest running back to the start of the buffer can still close.
                if (!currentResult && i == 0)
                {
                    currentResult = _firstPartialRestCondition.CheckIfOccuredFinish();
                }

                if (currentResult)
                {
                    // A first part as long as a full daily regular rest makes the pair invalid,
                    // and the whole state is reset.
                    if (_firstPartialRestCondition.Duration >= MaxAcceptedPartialRestDuration)
                    {
                        Clear();
                        return false;
                    }
                    else
                    {
                        // The first part's end is its start plus its counted rest; for example, a
                        // first part starting 12:00 with 3 h of rest ends at 15:00.
                        FirstPartRestEndTime = _firstPartialRestCondition.ConditionStartDate + _firstPartialRestCondition.RestDuration;
                        ConditionStartDate = _firstPartialRestCondition.ConditionStartDate;

                        return CheckFinalLimits();
                    }
                }
            }
            // No first part was found before the second part; false is returned and the
            // second-part detector is left as it is.
            return false;
        }

        protected void Clear()
        {
            // Besides the base reset, this replaces the second-part detector with a fresh one that
            // carries the current crossing setting.
            base.Clear();
            SecondPartRestStartTime = default(DateTime);
            FirstPartRestEndTime = default(DateTime);
            _firstPartialRestCondition = null;
            _secondPartialRestCondition = new SecondDailyPartialRegularRest()
            {
                TreatAllFerryTrainRestAsRegularDailyRest = TreatAllFerryTrainRestAsRegularDailyRest
            };
        }
    }
}
