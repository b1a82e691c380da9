/*
 * Finds a rest interrupted by a ferry or train crossing in a stream of driver activities and works
 * out which nearby rests belong to it. Push buffers each activity. Once a valid crossing rest has
 * been seen, the rest counts as detected when a non-rest activity arrives and more than one hour
 * of activities has passed since the last crossing. SetRestParameters then combines the crossing
 * with the best rest before and after it, and DetectionFinish does the same at end of input. The
 * resulting bounds, total rest and entry/exit gaps remain readable until the next Push after
 * detection, which clears the buffer and all state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Breaks;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions
{
    public class FerryTrainBreakPermitRestBehavior : IFerryTrainRestBehavior
    {
        /// <summary>
        /// Work allowed between the crossing and the rests around it; it is also the amount of
        /// activity after a crossing that ends detection.
        /// </summary>
        public static readonly TimeSpan MaxWorkDurationBetweenRest = TimeSpan.FromHours(1);
        private readonly TimeSpan _minimalFerryTrainActivityDuration;
        private readonly TimeSpan _expectedFerryTrainRestDuration;
        /// <summary>
        /// Cap used by GetBestMatch: among rests before the crossing, longer candidates are
        /// preferred only while they stay under this value.
        /// </summary>
        private readonly TimeSpan _maxMarginalRestDuration;

        private FerryTrainRestDetectionState _ferryTrainRestDetectionState;
        private List<DriverActivity> _activities = new List<DriverActivity>();

        public FerryTrainBreakPermitRestBehavior(TimeSpan ferryTrainRestDuration, TimeSpan minimalFerryTrainActivityDuration, TimeSpan maxMarginalRestDuration)
        {
            _expectedFerryTrainRestDuration = ferryTrainRestDuration;
            _minimalFerryTrainActivityDuration = minimalFerryTrainActivityDuration;
            _maxMarginalRestDuration = maxMarginalRestDuration;
        }

        public DateTime ConditionStartDate { get; protected set; }
        public DateTime ConditionEndDate { get; protected set; }
        public TimeSpan RestDuration { get; protected set; }
        public DateTime? FerryTrainEntryStartTime { get; private set; }
        public DateTime? FerryTrainExitStartTime { get; private set; }
        public TimeSpan FerryTrainEntryDuration { get; private set; }
        public TimeSpan FerryTrainExitDuration { get; private set; }
        /// <summary>
        /// IsValidFerryTrain reads this on every index lookup, so changing it affects activities
        /// that are already buffered.
        /// </summary>
        public bool TreatAllFerryTrainRestAsRegularDailyRest { get; set; }

        public bool FerryTrainRestDetected { get; private set; }

        /// <summary>
        /// True from the first valid crossing until Clear; nothing else returns the state to
        /// waiting.
        /// </summary>
        public bool FerryTrainRestDetectionInProgress => _ferryTrainRestDetectionState != FerryTrainRestDetectionState.WaitingForSignal;

        public void Push(DriverActivity activity)
        {
            // A rest that was already reported is dropped, together with the whole buffer, before
            // the new activity is taken in.
            if (FerryTrainRestDetected)
            {
                Clear();
            }

            _activities.Add(activity);

            if (_ferryTrainRestDetectionState == FerryTrainRestDetectionState.FerryTrainRestOccured)
            {
                // The sum includes the activity just added and any rests after the crossing. For
                // example, a crossing followed by 40 min of work and then 30 min of driving gives
                // 70 min at the driving push, so detection fires; a rest arriving can never fire
                // it.
                if (!RestCondition.IsRest(activity) && GetAllActivitiesDurationSinceFerryTrainRest() > MaxWorkDurationBetweenRest)
                {
                    FerryTrainRestDetected = true;
                    SetRestParameters();
                }
            }

            // This runs after the detection test, so the crossing activity itself cannot end a
            // detection; a later crossing moves the reference point for the duration sum.
            if (IsValidFerryTrain(activity))
            {
                _ferryTrainRestDetectionState = FerryTrainRestDetectionState.FerryTrainRestOccured;
            }
        }

        public void DetectionFinish()
        {
            // The bounds are saved and compared after the recompute. Changed non-default bounds
            // set the flag, equal bounds clear it, and bounds still at default leave it untouched.
            var startTime = ConditionStartDate;
            var endTime = ConditionEndDate;
            SetRestParameters();

            if (ConditionStartDate != default(DateTime) && ConditionEndDate != default(DateTime))
            {
                if (startTime != ConditionStartDate || endTime != ConditionEndDate)
                {
                    FerryTrainRestDetected = true;
                }
                else
                {
                    FerryTrainRestDetected = false;
                }
            }
        }

        public DateTime? GetRestEndTimeBeforeFerryTrainRest()
        {
            // Needs a valid crossing in the buffer; with none, the run index is -1 and the list
            // access in GetRestBeforeFerryTrain throws ArgumentOutOfRangeException.
            var restBefore = GetRestBeforeFerryTrain(MaxWorkDurationBetweenRest);
            return restBefore?.EndTime;
        }

        /// <summary>
        /// Returns all activities duration sum since last ferry train rest.
        /// </summary>
        public TimeSpan GetAllActivitiesDurationSinceFerryTrainRest()
        {
            var lastFerryTrainRestIndex = GetLastFerryTrainRestIndex();

            if (lastFerryTrainRestIndex >= 0)
            {
                // Everything after the last valid crossing is summed by ticks, rests included.
                return new TimeSpan(_activities.Skip(lastFerryTrainRestIndex + 1)
                    .Sum(i => i.Duration.Ticks));
            }

            return TimeSpan.Zero;
        }

        /// <summary>
        /// One candidate combination of the crossing plus an optional rest on either side. The
        /// durations add the three parts and ignore the work gaps between them, and
        /// FerryTrainActivity must not be null.
        /// </summary>
        protected class RestConfiguration
        {
            public DriverActivity RestBeforeFerryTrain { get; set; }
            public DriverActivity RestAfterFerryTrain { get; set; }

            public DriverActivity FerryTrainActivity { get; set; }

            public TimeSpan RestBeforeFerryTrainDuration => RestBeforeFerryTrain?.Duration ?? TimeSpan.Zero;
            public TimeSpan RestAfterFerryTrainDuration => RestAfterFerryTrain?.Duration ?? TimeSpan.Zero;

            public TimeSpan Duration => FerryTrainActivity.Duration + (RestBeforeFerryTrain?.Duration ?? TimeSpan.Zero) +
                                        (RestAfterFerryTrain?.Duration ?? TimeSpan.Zero);

            public DateTime StartTime => RestBeforeFerryTrain?.StartTime ?? FerryTrainActivity.StartTime;

            public DateTime EndTime => RestAfterFerryTrain?.EndTime ?? FerryTrainActivity.EndTime;
        }

        private bool IsValidFerryTrain(DriverActivity activity)
        {
            // A valid crossing must be flagged as a crossing and also be a rest. When all crossing
            // rest is treated as regular daily rest the minimum length is waived; otherwise the
            // activity must last at least the configured minimum.
            if (!activity.FerryTrainCrossing || !RestCondition.IsRest(activity))
            {
                return false;
            }

            if (TreatAllFerryTrainRestAsRegularDailyRest)
            {
                return true;
            }

            return activity.Duration >= _minimalFerryTrainActivityDuration;
        }


        private void SetRestParameters()
        {
            // The crossing span runs from the start of the unbroken run of rests that ends at the
            // last valid crossing to that crossing's end.
            var ferryTrainActivityAndRestBetweenIndex = GetLastFerryTrainActivity();

            // Entry and exit are reset before the early return, but if no crossing is found the
            // bounds and RestDuration keep their previous values.
            FerryTrainEntryStartTime = null;
            FerryTrainExitStartTime = null;
            FerryTrainEntryDuration = TimeSpan.Zero;
            FerryTrainExitDuration = TimeSpan.Zero;
            if (ferryTrainActivityAndRestBetweenIndex == null)
            {
                return;
            }


            // Two passes are made, and the gap on one side shrinks the window searched on the
            // other. A rest ending 20 min before the crossing leaves 40 min to find the rest after
            // it. In the second pass, a rest after the crossing starting 15 min after its end
            // leaves 45 min for the search before it.
            TimeSpan maxDistanceBetweenRestAndFerryTrainRest = MaxWorkDurationBetweenRest;
            var restBeforeFerryTrain = GetRestBeforeFerryTrain(maxDistanceBetweenRestAndFerryTrainRest);
            if (restBeforeFerryTrain != null)
            {
                /// Musi być uwzględniony czas pomiędzy RestBeforeFerryTrain, a ferryTrainActivity.
                var distanceBetweenRestFerryTrainRest = ferryTrainActivityAndRestBetweenIndex.StartTime - restBeforeFerryTrain.EndTime;
                maxDistanceBetweenRestAndFerryTrainRest = MaxWorkDurationBetweenRest - distanceBetweenRestFerryTrainRest;
            }

            var restAfterFerryTrainFirst = GetRestAfterFerryTrain(maxDistanceBetweenRestAndFerryTrainRest);
            maxDistanceBetweenRestAndFerryTrainRest = MaxWorkDurationBetweenRest;
            // If no rest after the crossing is found in the full window, the window stays at one
            // hour and the second search before the crossing repeats the first.
            var restAfterFerryTrainSecond = GetRestAfterFerryTrain(maxDistanceBetweenRestAndFerryTrainRest);
            if (restAfterFerryTrainSecond != null)
            {
                /// Musi być uwzględniony czas pomiędzy ferryTrainActivity, a RestAfterFerryTrain
                var distanceBetweenRestFerryTrainRest = restAfterFerryTrainSecond.StartTime - ferryTrainActivityAndRestBetweenIndex.EndTime;
                maxDistanceBetweenRestAndFerryTrainRest = MaxWorkDurationBetweenRest - distanceBetweenRestFerryTrainRest;
            }

            var restBeforeFerryTrain2 = GetRestBeforeFerryTrain(maxDistanceBetweenRestAndFerryTrainRest);

            // Exactly two configurations are built, so First() in GetBestMatchConfiguration always
            // has an element.
            var restConfigurations = CreateRestConfigurations(restBeforeFerryTrain, ferryTrainActivityAndRestBetweenIndex, restAfterFerryTrainFirst).ToList();
            restConfigurations.AddRange(CreateRestConfigurations(restBeforeFerryTrain2, ferryTrainActivityAndRestBetweenIndex, restAfterFerryTrainSecond));

            var bestConfiguration = GetBestMatchConfiguration(restConfigurations);

            SetFerryTrainRest(bestConfiguration.RestBeforeFerryTrain, bestConfiguration.FerryTrainActivity, bestConfiguration.RestAfterFerryTrain);
        }

        private IEnumerable<RestConfiguration> CreateRestConfigurations(DriverActivity restBeforeFerryTrain,
            DriverActivity ferryTrainActivity,
            DriverActivity restAfterFerryTrain
            )
        {
            yield return new RestConfiguration()
            {
                RestBeforeFerryTrain = restBeforeFerryTrain,
                RestAfterFerryTrain = restAfterFerryTrain,
                FerryTrainActivity = ferryTrainActivity
            };
        }

        /// <summary>
        /// Takes the earliest candidate whose side rests are each shorter than a reduced daily rest
        /// and whose total reaches the expected crossing rest; if none qualifies, it takes the
        /// candidate with the longest total. The method is virtual, so a derived class can change
        /// the choice.
        /// </summary>
        protected virtual RestConfiguration GetBestMatchConfiguration(List<RestConfiguration> restConfigurations)
        {
            //Najpierw sprawdzany konfigurację rest before + rest after + ile jest liczony czas poniżej 9h
            var firstMatch = restConfigurations.Where(x =>
                x.RestBeforeFerryTrainDuration < DailyReducedRestActivity.DailyReducedRestTime &&
                x.RestAfterFerryTrainDuration < DailyReducedRestActivity.DailyReducedRestTime &&
                x.Duration >= _expectedFerryTrainRestDuration).OrderBy(x => x.StartTime).FirstOrDefault();

            if (firstMatch != null)
            {
                return firstMatch;
            }

            return restConfigurations.OrderByDescending(x => x.Duration).First();
        }

        /// <summary>
        /// Example: a rest before 20:00–22:00, a crossing 22:30–04:00 and a rest after 04:45–06:00
        /// give bounds 20:00–06:00 and RestDuration 8 h 45 min (gaps not counted), with entry at
        /// 22:00 lasting 30 min and exit at 04:00 lasting 45 min.
        /// </summary>
        private void SetFerryTrainRest(DriverActivity restBeforeFerryTrain, DriverActivity ferryTrainActivity,
            DriverActivity restAfterFerryTrain)
        {
            RestDuration = ferryTrainActivity.Duration;
            ConditionStartDate = ferryTrainActivity.StartTime;
            ConditionEndDate = ferryTrainActivity.EndTime;

            if (restBeforeFerryTrain != null)
            {
                ConditionStartDate = restBeforeFerryTrain.StartTime;
                RestDuration += restBeforeFerryTrain.Duration;

                FerryTrainEntryStartTime = restBeforeFerryTrain.EndTime;
                FerryTrainEntryDuration = ferryTrainActivity.StartTime - restBeforeFerryTrain.EndTime;
            }

            if (restAfterFerryTrain != null)
            {
                ConditionEndDate = restAfterFerryTrain.EndTime;
                RestDuration += restAfterFerryTrain.Duration;

                FerryTrainExitStartTime = ferryTrainActivity.EndTime;
                FerryTrainExitDuration = restAfterFerryTrain.StartTime - ferryTrainActivity.EndTime;
            }
        }

        /// Nowy rest bez wliczonego FERRY TRAIN'a

        public DriverActivity GetRestBeforeFerryTrainAndAfterDailyRest(DateTime dailyRestEndTime)
        {
            // Uses the same backward walk as GetRestBeforeFerryTrain, but it is bounded by the
            // given daily rest end rather than a work window. With no crossing in the buffer the
            // loop never runs and the result is null.
            var beforeLastFerryTrainRestIndex = GetBeforeLastFerryTrainRestIndex();
            DriverActivity bestMatch = null;
            DriverActivity currentActivity = null;

            bool isPreviousRest = false;
            for (var index = beforeLastFerryTrainRestIndex - 1; index >= 0; index--)
            {
                var activity = _activities[index];
                if (activity.StartTime <= dailyRestEndTime)
                {
                    break;
                }

                if (RestCondition.IsRest(activity))
                {
                    if (currentActivity == null)
                    {
                        currentActivity = new DriverActivity();
                    }

                    if (isPreviousRest)
                    {
                        currentActivity.StartTime = activity.StartTime;
                        bestMatch = GetBestMatch(currentActivity, bestMatch);
                    }
                    else
                    {
                        currentActivity.StartTime = activity.StartTime;
                        currentActivity.EndTime = activity.EndTime;
                        bestMatch = GetBestMatch(currentActivity, bestMatch);
                    }
                }

                isPreviousRest = RestCondition.IsRest(activity);//Był problem gdy rest before ferry train był w dwóch interwałach. To tak wygląda rozwiązanie
            }

            if (bestMatch != null)
            {
                if (bestMatch.StartTime == default(DateTime))
                {
                    return null;
                }
            }

            return bestMatch;
        }

        /// <summary>
        /// Walks back from the activity just before the crossing's rest run, so the rest found is
        /// always separated from the crossing by at least one non-rest activity. Rests keep being
        /// considered until a non-rest activity is met that starts more than the window before the
        /// run.
        /// </summary>
        private DriverActivity GetRestBeforeFerryTrain(TimeSpan maxDistanceBetweenRestAndFerryTrainRest)
        {
            var beforeLastFerryTrainRestIndex = GetBeforeLastFerryTrainRestIndex();

            var ferryTrainActivityStartTime = _activities[beforeLastFerryTrainRestIndex].StartTime;

            DriverActivity bestMatch = null;
            DriverActivity currentActivity = null;

            bool isPreviousRest = false;
            for (var index = beforeLastFerryTrainRestIndex - 1; index >= 0; index--)
            {
                var activity = _activities[index];

                if (RestCondition.IsRest(activity))
                {
                    if (currentActivity == null)
                    {
                        currentActivity = new DriverActivity();
                    }
                    // Walking backwards, the previous loop step is the later activity, so
                    // consecutive rests merge by moving the candidate's start back. For example,
                    // rests 10:00–10:20 and 10:20–10:50 are compared first as 10:20–10:50 and then
                    // as 10:00–10:50. GetBestMatch returns a copy, so this reused object can
                    // change without altering the stored best.
                    if (isPreviousRest)
                    {
                        currentActivity.StartTime = activity.StartTime;
                        bestMatch = GetBestMatch(currentActivity, bestMatch);
                    }
                    else
                    {
                        currentActivity.StartTime = activity.StartTime;
                        currentActivity.EndTime = activity.EndTime;
                        bestMatch = GetBestMatch(currentActivity, bestMatch);
                    }
                }
                else if (ferryTrainActivityStartTime - activity.StartTime > maxDistanceBetweenRestAndFerryTrainRest)
                {
                    break;
                }

                isPreviousRest = RestCondition.IsRest(activity); //Był problem gdy rest before ferry train był w dwóch interwałach. To tak wygląda rozwiązanie
            }

            if (bestMatch != null)
            {
                // A candidate with an unset start is reported as no rest.
                if (bestMatch.StartTime == default(DateTime))
                {
                    return null;
                }
            }

            return bestMatch;
        }

        /// <summary>
        /// A new candidate wins when there is no best yet, when it is longer than the current best
        /// and still under the marginal cap, or when the current best is over the cap. With a 3 h
        /// cap, 1 h then 2 h keeps 2 h, and a later 4 h does not replace it; if 4 h came first, the
        /// next candidate replaces it.
        /// </summary>
        private DriverActivity GetBestMatch(DriverActivity newMatch, DriverActivity currentBestMatch)
        {
            if (currentBestMatch == null ||
                (currentBestMatch.Duration < newMatch.Duration && newMatch.Duration < _maxMarginalRestDuration) ||
                currentBestMatch.Duration > _maxMarginalRestDuration)
            {
                return new DriverActivity() {StartTime = newMatch.StartTime, EndTime = newMatch.EndTime};
            }

            return currentBestMatch;
        }

        /// <summary>
        /// Walks forward from the last valid crossing, merging consecutive rests into new
        /// intervals, and stops at the first non-rest activity ending more than the window after
        /// the crossing. It returns the longest interval, with no marginal cap, or null. For
        /// example, with a 40 min window and a crossing ending 06:00, work ending 06:30 is passed,
        /// the rest 06:30–07:00 is kept, and work ending 07:20 stops the walk.
        /// </summary>
        private DriverActivity GetRestAfterFerryTrain(TimeSpan maxDistanceBetweenFerryTrainRestAndRest)
        {
            var lastFerryTrainRestIndex = GetLastFerryTrainRestIndex();

            var ferryTrainActivityEndTime = _activities[lastFerryTrainRestIndex].EndTime;

            DriverActivity currentRest = null;
            var previousActivityIsRest = false;

            var restCollection = new List<DriverActivity>();
            for (var index = lastFerryTrainRestIndex + 1; index < _activities.Count; index++)
            {
                var activity = _activities[index];
                if (RestCondition.IsRest(activity))
                {
                    if (previousActivityIsRest && currentRest != null)
                    {
                        currentRest.EndTime = activity.EndTime;
                    }
                    else
                    {
                        currentRest = new DriverActivity() {StartTime = activity.StartTime, EndTime = activity.EndTime};
                        restCollection.Add(currentRest);
                    }
                }
                else if (activity.EndTime - ferryTrainActivityEndTime > maxDistanceBetweenFerryTrainRestAndRest)
                {
                    break;
                }
                previousActivityIsRest = RestCondition.IsRest(activity); //Był problem gdy rest before ferry train był w dwóch interwałach. To tak wygląda rozwiązanie
            }

            return restCollection.OrderByDescending(x => x.Duration).FirstOrDefault();
        }

        /// <summary>
        /// Full reset, including the activity buffer and the detection state; Push calls it once a
        /// detected rest is followed by a new activity.
        /// </summary>
        public void Clear()
        {
            ConditionStartDate = default(DateTime);
            ConditionEndDate = default(DateTime);
            RestDuration = default(TimeSpan);
            FerryTrainEntryStartTime = null;
            FerryTrainExitStartTime = null;
            FerryTrainEntryDuration = TimeSpan.Zero;
            FerryTrainExitDuration = TimeSpan.Zero;
            FerryTrainRestDetected = false;
            _ferryTrainRestDetectionState = FerryTrainRestDetectionState.WaitingForSignal;
            _activities.Clear();
        }

        private int GetLastFerryTrainRestIndex()
        {
            // -1 when no buffered activity is a valid crossing.
            var lastFerryTrainRestIndex = _activities.FindLastIndex(IsValidFerryTrain);
            return lastFerryTrainRestIndex;
        }

        /// <summary>
        /// Earliest index of the unbroken run of rests ending at the last valid crossing; for
        /// example, work, rest, rest, crossing gives 1, and with no crossing the result is -1.
        /// </summary>
        private int GetBeforeLastFerryTrainRestIndex()
        {
            var lastFerryTrainRestIndex = GetLastFerryTrainRestIndex();

            var beforeLastFerryTrainRestIndex = lastFerryTrainRestIndex;

            for (var index = lastFerryTrainRestIndex; index >= 0; index--)
            {
                if (!RestCondition.IsRest(_activities[index]))
                {
                    break;
                }
                beforeLastFerryTrainRestIndex = index;
            }

            return beforeLastFerryTrainRestIndex;
        }

        private DriverActivity GetLastFerryTrainActivity()
        {
            var lastFerryTrainRestIndex = GetLastFerryTrainRestIndex();
            var beforeLastFerryTrainRestIndex = GetBeforeLastFerryTrainRestIndex();

            if (lastFerryTrainRestIndex > -1)
            {
                return new DriverActivity()
                {
                    StartTime = _activities[beforeLastFerryTrainRestIndex].StartTime,
                    EndTime = _activities[lastFerryTrainRestIndex].EndTime
                };
            }
            return null;
        }

        private enum FerryTrainRestDetectionState
        {
            WaitingForSignal,
            FerryTrainRestOccured,
        }
    }
}
