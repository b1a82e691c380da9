/*
 * Detects a rest of at least RestDuration while letting a rest broken by a ferry or train crossing
 * count as one rest. Each activity goes to an IFerryTrainRestBehavior and, unless a ferry train
 * rest was just signaled, to the base rest algorithm. The base algorithm keeps its own copy of the
 * condition dates in saved state, while ConditionStartDate and ConditionEndDate hold what the
 * caller sees. A plain rest is not reported when found. It waits in a one-slot queue and is
 * released at a later rest event, when a ferry train rest is resolved, or at finish, so that a
 * longer ferry train rest can take its place.
 */
using System;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts
{
    /// <summary>
    /// Different standard day breaks scenario:
    /// - drive
    /// - ferry train, rest meet minimal conditions
    /// - (normal situation, drive continued)
    /// - rest
    /// or (with below normal length)
    /// - ferry train
    /// - ferry train, rest doesn't meet minimal conditions
    /// to achieve this there is additional code to be done
    /// in rest and ferry train detecting algorithms
    /// to detect rest-before-ferry-train scenario
    /// </summary>
    public abstract class FerryTrainRestCondition : RestCondition
    {
        private bool _treatAllFerryTrainRestAsRegularDailyRest;
        /// <summary>
        /// Setting the flag also forwards it to the behavior, so the detector and
        /// SignalFerryTrainRestEvent follow the same setting.
        /// </summary>
        public bool TreatAllFerryTrainRestAsRegularDailyRest
        {
            get => _treatAllFerryTrainRestAsRegularDailyRest;
            set
            {
                _treatAllFerryTrainRestAsRegularDailyRest = value;
                _ferryTrainRestBehavior.TreatAllFerryTrainRestAsRegularDailyRest = value;
            }
        }

        /// <summary>
        /// Built once in the constructor and never replaced. It accumulates activities across
        /// calls.
        /// </summary>
        protected readonly IFerryTrainRestBehavior _ferryTrainRestBehavior;

        /// <summary>
        /// Holds one pending plain rest waiting to be reported. default(DateTime), which equals
        /// DateTime.MinValue, means nothing is queued.
        /// </summary>
        private DateTime _conditionStartDateQueued;
        private DateTime _conditionEndDateQueued;

        /// <summary>
        /// Working dates of the base rest algorithm. They are swapped into ConditionStartDate and
        /// ConditionEndDate only while that algorithm runs.
        /// </summary>
        private DateTime _conditionStartDateState;
        private DateTime _conditionEndDateState;

        /// <summary>
        /// Start of a rest still open when the data ends, set in CheckIfOccuredFinish. MinValue
        /// means there is none.
        /// </summary>
        protected DateTime FinishStartDate;

        public bool IsFerryTrainDetected { get; private set; }
        public DateTime? FerryTrainEntryStartTime { get; private set; }
        public DateTime? FerryTrainExitStartTime { get; private set; }
        public TimeSpan FerryTrainEntryDuration { get; private set; }
        public TimeSpan FerryTrainExitDuration { get; private set; }

        protected FerryTrainRestCondition(TimeSpan restDuration, TimeSpan minimalFerryTrainActivityDuration,
            TimeSpan maxMarginalRestDuration)
        {
            _ferryTrainRestBehavior = new FerryTrainBreakPermitRestBehavior(restDuration, minimalFerryTrainActivityDuration, maxMarginalRestDuration);
        }

        public override bool CheckIfOccured(DriverActivity activity)
        {
            // A ferry train rest reported on the previous call is finished with. The base
            // algorithm state and the reported values, ferry details included, both start afresh.
            if (IsFerryTrainDetected)
            {
                ClearSavedAlgoState();
                Clear();
            }

            bool conditionOccurred = false;

            _ferryTrainRestBehavior.Push(activity);

            // A ferry train rest takes precedence, and the base algorithm is skipped for this
            // activity when one is signaled.
            if (_ferryTrainRestBehavior.FerryTrainRestDetected)
            {
                conditionOccurred = SignalFerryTrainRestEvent();
            }

            if (!conditionOccurred && CheckIfOccuredBase(activity))
            {
                conditionOccurred = SignalRestEvent();
            }

            // While the detector is still deciding, a queued rest that does not end where the
            // ferry train rest would begin is released here.
            if (_ferryTrainRestBehavior.FerryTrainRestDetectionInProgress)
            {
                conditionOccurred = CheckRestBeforeFerryTrain(conditionOccurred);
            }
            return conditionOccurred;
        }

        public override bool CheckIfOccuredFinish()
        {
            // Lets the detector close any ferry train rest still open at the end of the data.
            _ferryTrainRestBehavior.DetectionFinish();

            if (_ferryTrainRestBehavior.FerryTrainRestDetected)
            {
                SignalFerryTrainRestEvent();
            }
            else
            {
                // A base rest still running at the end that is already long enough is kept as an
                // open-ended rest from its start.
                if (_conditionStartDateState != DateTime.MinValue && CheckIfRestOccured(_CurrentRestTime))
                {
                    FinishStartDate = _conditionStartDateState; 
                }

                // Any queued plain rest becomes the reported rest.
                PopRestParameters();
            }

            // True when a closed rest or an open-ended rest is available to
            // GetConditionRelatedEvents.
            return ConditionStartDate != default(DateTime) || FinishStartDate != DateTime.MinValue;
        }

        /// <summary>
        /// Extends the base reset with the ferry train details. base.CheckIfOccured also reaches
        /// this override, which is why CheckIfOccuredBase caches those details.
        /// </summary>
        protected override void Clear()
        {
            base.Clear();

            FerryTrainEntryStartTime = null;
            FerryTrainExitStartTime = null;
            FerryTrainEntryDuration = TimeSpan.Zero;
            FerryTrainExitDuration = TimeSpan.Zero;
            IsFerryTrainDetected = false;
        }

        /// <summary>
        /// Rest before ferry looks weird, but this will help with following:
        /// Scenario:
        /// - driving 11 hours
        /// - minimal rest of 7h
        /// - ferry train
        /// - drive 5 hours
        /// - rest
        /// 
        /// in normal case drive time (without Ferry Train break permit) will be 21h
        /// violation should be notified
        /// But according to law we need to check whether the rest before
        /// the ferry train was shorter than 3 hours.
        /// if it is the case (3+ after checking scenario) and whole schedule
        /// also will will be longer than 28 that will result in signaling
        /// violation. otherwise just the rest will be acknowledged.
        /// 
        /// </summary>
        /// <param name="signalRest"></param>
        protected bool CheckRestBeforeFerryTrain(bool signalRest)
        {
            // Only matters when a plain rest is waiting in the queue.
            if (_conditionEndDateQueued != default(DateTime))
            {
                var intervalBefore = _ferryTrainRestBehavior.GetRestEndTimeBeforeFerryTrainRest();
                // If the detector has no rest before the ferry train, or that rest ends elsewhere,
                // the queued rest is not the one the ferry train rest would extend. It is then
                // reported now. Otherwise it stays queued until the detector decides.
                if (intervalBefore == null || intervalBefore.Value != _conditionEndDateQueued)
                {
                    PopRestParameters();
                    return ConditionStartDate != default(DateTime);
                }

            }

            return signalRest;
        }

        /// <summary>
        /// ConditionStartDate and ConditionEndDate do double duty. The base algorithm therefore
        /// runs on its own saved dates, and the reported values are put back afterwards.
        /// </summary>
        protected bool CheckIfOccuredBase(DriverActivity activity)
        {
            var cachedConditionStartDate = ConditionStartDate;
            var cachedConditionEndDate = ConditionEndDate;
            var cacheFerryTrainEntryStartTime = FerryTrainEntryStartTime;
            var cacheFerryTrainExitStartTime = FerryTrainExitStartTime;
            var cachecFerryTrainEntryDuration = FerryTrainEntryDuration;
            var cachecFerryTrainExitDuration = FerryTrainExitDuration;
            var cacheIsFerryTrainDetected = IsFerryTrainDetected;

            // base.CheckIfOccured may call the overridden Clear, which wipes ConditionStartDate
            // and the ferry train details. The cached values above undo that for the reported
            // state.
            RestoreBaseAlgoState();
            var occurred = base.CheckIfOccured(activity);
            SaveBaseAlgoState();

            ConditionStartDate = cachedConditionStartDate;
            ConditionEndDate = cachedConditionEndDate;
            FerryTrainEntryStartTime = cacheFerryTrainEntryStartTime;
            FerryTrainExitStartTime = cacheFerryTrainExitStartTime;
            FerryTrainEntryDuration = cachecFerryTrainEntryDuration;
            FerryTrainExitDuration = cachecFerryTrainExitDuration;
            IsFerryTrainDetected = cacheIsFerryTrainDetected;

            return occurred;
        }

        private void SaveBaseAlgoState()
        {
            _conditionStartDateState = ConditionStartDate;
            _conditionEndDateState = ConditionEndDate;
        }

        protected void RestoreBaseAlgoState()
        {
            ConditionStartDate = _conditionStartDateState;
            ConditionEndDate = _conditionEndDateState;
        }

        /// <summary>
        /// Called after a ferry train rest is reported, so the base algorithm restarts with no rest
        /// in progress.
        /// </summary>
        protected void ClearSavedAlgoState()
        {
            _conditionStartDateState = default(DateTime);
            _conditionEndDateState = default(DateTime);
        }

        protected bool SignalFerryTrainRestEvent()
        {
            // Pops the queued plain rest, so Duration below is that rest's length, or zero when
            // nothing was queued.
            PopRestParameters();

            // Example with a RestDuration of, say, 45h: a ferry train rest of 50h replaces a
            // queued plain rest of 46h. A ferry train rest of 40h does not, and the queued rest is
            // reported instead. With TreatAllFerryTrainRestAsRegularDailyRest set, the ferry train
            // rest always replaces it.
            if((CheckIfRestOccured(_ferryTrainRestBehavior.RestDuration)
                   && Duration < _ferryTrainRestBehavior.RestDuration) 
               || TreatAllFerryTrainRestAsRegularDailyRest)
            {
                IsFerryTrainDetected = true;

                FerryTrainEntryStartTime = _ferryTrainRestBehavior.FerryTrainEntryStartTime;
                FerryTrainExitStartTime = _ferryTrainRestBehavior.FerryTrainExitStartTime;
                FerryTrainEntryDuration = _ferryTrainRestBehavior.FerryTrainEntryDuration;
                FerryTrainExitDuration = _ferryTrainRestBehavior.FerryTrainExitDuration;
                ConditionStartDate = _ferryTrainRestBehavior.ConditionStartDate;
                ConditionEndDate = _ferryTrainRestBehavior.ConditionEndDate;
            }

            // Reports whichever rest ended up in ConditionStartDate. Returns false when no ferry
            // train rest was accepted and nothing was queued.
            return ConditionStartDate != default(DateTime);
        }

        private bool SignalRestEvent()
        {                              
            // Loads the rest the base algorithm has just found.
            RestoreBaseAlgoState();
            var restStart = ConditionStartDate;
            var restEnd = ConditionEndDate;
            var signalRest = false;

            // Outside a ferry train detection, the previously queued rest is reported now and the
            // new rest takes its place, so each plain rest is reported only at a later event.
            // During a detection, the new rest overwrites the queue and nothing is reported.
            if (!_ferryTrainRestBehavior.FerryTrainRestDetectionInProgress)
            {
                PopRestParameters();
                signalRest = ConditionStartDate != default(DateTime);
            }

            PushRestParameters(restStart, restEnd);

            return signalRest;
        }

        private void PushRestParameters(DateTime startDate, DateTime endDate)
        {
            _conditionStartDateQueued = startDate;
            _conditionEndDateQueued = endDate;
        }

        protected void ClearQueuedRestParameters()
        {
            _conditionStartDateQueued = default(DateTime);
            _conditionEndDateQueued = default(DateTime);
        }

        /// <summary>
        /// Moves the queued rest into the reported dates and empties the queue. With nothing
        /// queued, the reported dates become default.
        /// </summary>
        private void PopRestParameters()
        {
            ConditionStartDate = _conditionStartDateQueued;
            ConditionEndDate = _conditionEndDateQueued;
            _conditionStartDateQueued = default(DateTime);
            _conditionEndDateQueued = default(DateTime);
        }
    }
}
