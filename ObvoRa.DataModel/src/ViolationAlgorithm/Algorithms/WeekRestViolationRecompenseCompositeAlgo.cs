/*
 * Computes weekly-rest violations, daily-rest violations and weekly-rest compensation results for
 * one driver by running three sub-algorithms in a fixed order over the same activities, then
 * merging their events and violations. Processs takes work places and week starts from the
 * caller's ordered events, builds a separate event list for each sub-algorithm from its
 * conditions, and works out a baseline of daily rests. RunAlgorithms chains weekly rest, daily
 * rest and compensation processing, so each step sees the events of the ones before it. With cost
 * optimization on, that chain is rerun with a growing set of weekly rests to ignore. Finally,
 * weekly rests are expanded and the compensation algorithm's replacements are applied to the
 * merged result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aladdin.HASP.Envelope;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.DailyRest;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.DataRepresentations;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    /// <summary>
    /// Both results, Violations and AlgorithmEvents, are null until Processs has run, and each call
    /// to Processs replaces them.
    /// </summary>
    public class WeekRestViolationRecompenseCompositeAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo
    {
        private readonly IWeekRestViolationChecker _weekRestViolationChecker;
        /// <summary>
        /// One daily-rest instance is shared with both sub-algorithms and is also run directly
        /// several times, so its AlgorithmEvents always hold the results of its most recent run.
        /// </summary>
        private readonly DailyRestViolationAlgo _dailyRestViolationAlgo;
        private readonly WeekRestRecompenseFinderAlgo _weekRestRecompenseFinderAlgo;
        private readonly TimeSpan _weeklyRestFerryTrainTolerance;
        private readonly bool _forceRegularRestInMobilityPackage;
        private readonly bool _checkCountryOnMobilityPackageViolation;
        private readonly bool _mobilityPackageWeeklyRestsAllowActivityStartTime;
        private readonly bool _recompenseWeekRestInFirstFreeSpace;
        private readonly bool _violationsCostOptimalization;
        private readonly bool _combinePenalties;
        private readonly Driver _driver;
        /// <summary>
        /// Must be set before Processs, because RunAlgorithms and GetInitialDailyRestActivities
        /// copy it with the List constructor, which throws on null.
        /// </summary>
        private List<BaseEvent> _postAlgorithmEventsOrdered;


        private List<IDriverViolation> _violation;
        private List<BaseEvent> _algorithmEvents;
        private readonly WeekRestViolationAlgo _weekRestViolationAlgo;
        private readonly WeekRestRecompenseAlgo _weekRestRecompenseAlgo;
        /// <summary>
        /// Built once per Processs call from the raw activities and reused on every rerun;
        /// weekly-rest and compensation events are cloned per run, daily-rest events are not.
        /// </summary>
        private List<BaseEvent> _weekRestEvents;
        private List<BaseEvent> _recompenseEvents;
        private List<BaseEvent> _dailyRestEvents;
        /// <summary>
        /// Daily rests found before any weekly-rest processing, with every weekly-rest candidate
        /// treated as a weekly rest; each run feeds them to the weekly-rest algorithm.
        /// </summary>
        private List<BaseEvent> _initialDailyRests;

        public WeekRestViolationRecompenseCompositeAlgo(IWeekRestViolationChecker weekRestViolationChecker, WeekRestRecompenseFinderAlgo weekRestRecompenseFinderAlgo, DailyRestViolationAlgo dailyRestViolationAlgo, TimeSpan weeklyRestFerryTrainTolerance, bool forceRegularRestInMobilityPackage, bool checkCountryOnMobilityPackageViolation, bool mobilityPackageWeeklyRestsAllowActivityStartTime, bool recompenseWeekRestInFirstFreeSpace, bool violationsCostOptimalization, bool combinePenalties, Driver driver)
        {
            _weekRestViolationChecker = weekRestViolationChecker;
            _dailyRestViolationAlgo = dailyRestViolationAlgo;
            _forceRegularRestInMobilityPackage = forceRegularRestInMobilityPackage;
            _weekRestRecompenseFinderAlgo = weekRestRecompenseFinderAlgo;
            _recompenseWeekRestInFirstFreeSpace = recompenseWeekRestInFirstFreeSpace;
            _mobilityPackageWeeklyRestsAllowActivityStartTime = mobilityPackageWeeklyRestsAllowActivityStartTime;
            _violationsCostOptimalization = violationsCostOptimalization;
            _combinePenalties = combinePenalties;
            // The weekly-rest and compensation algorithms are built here with the same checker,
            // finder and daily-rest instance passed in, so they are not separate inputs.
            _weekRestViolationAlgo = new WeekRestViolationAlgo(weekRestViolationChecker, weekRestRecompenseFinderAlgo, dailyRestViolationAlgo, weeklyRestFerryTrainTolerance, forceRegularRestInMobilityPackage, checkCountryOnMobilityPackageViolation, mobilityPackageWeeklyRestsAllowActivityStartTime, recompenseWeekRestInFirstFreeSpace, violationsCostOptimalization, combinePenalties, driver);
            _weekRestRecompenseAlgo = new WeekRestRecompenseAlgo(weekRestViolationChecker, weekRestRecompenseFinderAlgo, _dailyRestViolationAlgo, recompenseWeekRestInFirstFreeSpace, combinePenalties);
            _weeklyRestFerryTrainTolerance = weeklyRestFerryTrainTolerance;
            _checkCountryOnMobilityPackageViolation = checkCountryOnMobilityPackageViolation;
            _driver = driver;
        }

        public IEnumerable<EventCondition> AlgorithmConditions
        {
            // Lazy iterator: a new DriverWorkPlace is yielded first on every enumeration, then the
            // weekly-rest conditions, then the compensation ones. The daily-rest algorithm's
            // conditions are not included.
            get
            {
                yield return new DriverWorkPlace();
                foreach (EventCondition eventCondition in _weekRestViolationAlgo.AlgorithmConditions)
                    yield return eventCondition;

                foreach (EventCondition eventCondition in _weekRestRecompenseAlgo.AlgorithmConditions)
                    yield return eventCondition;
            }
        }

        public List<BaseEvent> PostAlgorithmEventsOrdered
        {
            get => _postAlgorithmEventsOrdered;
            // The value is also forwarded to the weekly-rest algorithm, but RunAlgorithms
            // overwrites that copy with the initial daily rests on every run.
            set
            {
                _postAlgorithmEventsOrdered = value;
                _weekRestViolationAlgo.PostAlgorithmEventsOrdered = value;
            }
        }

        public List<IDriverViolation> PostAlgorithmViolations { get; set; }


        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => _algorithmEvents;

        /// <summary>
        /// The type check includes subclasses of DriverPlace, while week starts must be exactly
        /// StartOfWeekActivity. Both lists are sorted by start time before the sub-algorithms use
        /// them.
        /// </summary>
        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0)]
        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            _algorithmEvents = new List<BaseEvent>();
            List<DriverPlace> driverWorkPlaces = algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(DriverPlace) || i.GetType().IsSubclassOf(typeof(DriverPlace))).Cast<DriverPlace>().OrderBy(i => i.StartTime).ToList();
            List<StartOfWeekActivity> startOfWeeksOrdered = algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(StartOfWeekActivity)).Cast<StartOfWeekActivity>().OrderBy(i => i.StartTime).ToList();
            // Each sub-algorithm gets its own event list, filtered from a fresh copy of the
            // activity list by that algorithm's own conditions.
            DivingEventsFinder weekRestConditionsEventFinder = new DivingEventsFinder(_weekRestViolationAlgo.AlgorithmConditions.ToList());
            _weekRestEvents = weekRestConditionsEventFinder.GetEvents(driverActivities.ToList());
            DivingEventsFinder dailyRestConditionsEventFinder = new DivingEventsFinder(_dailyRestViolationAlgo.AlgorithmConditions.ToList());
            _dailyRestEvents = dailyRestConditionsEventFinder.GetEvents(driverActivities.ToList());
            DivingEventsFinder recompenseConditionsEventFinder = new DivingEventsFinder(_weekRestRecompenseAlgo.AlgorithmConditions.ToList());
            _recompenseEvents = recompenseConditionsEventFinder.GetEvents(driverActivities.ToList());
            _initialDailyRests = GetInitialDailyRestActivities(driverActivities);
            _weekRestViolationAlgo.DriverWorkPlacesOrdered = driverWorkPlaces;
            RunAlgorithms(driverActivities, new List<WeeklyRestActivity>(), null, startOfWeeksOrdered);
            // The reducer keeps references to the live sub-algorithms, so building it before the
            // reruns still lets it see their final state. It is created even without cost
            // optimization, because its result properties are read at the end.
            WeekRestRecompensePostProcessReducerAlgo postProcessReducer = new WeekRestRecompensePostProcessReducerAlgo(_weekRestViolationAlgo, _weekRestRecompenseAlgo, startOfWeeksOrdered, _weekRestViolationChecker, _initialDailyRests.Cast<DailyRestActivity>().ToList(), _dailyRestViolationAlgo, _combinePenalties);
            List<WeeklyRestActivity> eventsToRemove = new List<WeeklyRestActivity>();
            List<WeeklyRestActivity> eventsRemoved = new List<WeeklyRestActivity>();
            List<IDriverViolation> removedViolations = new List<IDriverViolation>();
            List<IDriverViolation> remainingViolations = new List<IDriverViolation>();
            if (_violationsCostOptimalization)
            {
                WeekRestRecompenseReducerAlgo driverViolatoinAlgo = new WeekRestRecompenseReducerAlgo(_dailyRestViolationAlgo, _weekRestViolationAlgo, _weekRestRecompenseAlgo, _weekRestViolationChecker, _weekRestRecompenseFinderAlgo, PostAlgorithmEventsOrdered, _weekRestEvents, _recompenseEvents, _dailyRestEvents, driverWorkPlaces, _weeklyRestFerryTrainTolerance, _forceRegularRestInMobilityPackage, _checkCountryOnMobilityPackageViolation, _mobilityPackageWeeklyRestsAllowActivityStartTime, _recompenseWeekRestInFirstFreeSpace, _violationsCostOptimalization, _combinePenalties, _driver);
                eventsToRemove = driverViolatoinAlgo.GetEventToChangeToClearViolation(driverActivities);
                // Keeps compensation violations that start after the first charge-change date and
                // that no rest chosen for removal matches exactly by start and end. For example, a
                // violation from 10:00 to 20:00 is dropped when a rest to remove also spans 10:00
                // to 20:00.
                remainingViolations = _weekRestRecompenseAlgo.Violations.Where(x => x.ViolationStartTime > ViolationAmountsChangesHistory.FirstAmountsChangeDate && !eventsToRemove.Any(y => y.StartTime == x.ViolationStartTime && y.EndTime == x.ViolationEndTime)).ToList();

                // A rerun happens only when there is something to ignore. The lists accumulate, so
                // the second rerun ignores the rests from both reductions.
                if (eventsToRemove.Any() || remainingViolations.Any())
                {
                    eventsRemoved.AddRange(eventsToRemove);
                    removedViolations.AddRange(remainingViolations);
                    RunAlgorithms(driverActivities, eventsRemoved, removedViolations, startOfWeeksOrdered);
                }

                eventsToRemove = postProcessReducer.GetRestToRemoveToFitRecompense();
                if (eventsToRemove.Any())
                {
                    eventsRemoved.AddRange(eventsToRemove);
                    RunAlgorithms(driverActivities, eventsRemoved, removedViolations, startOfWeeksOrdered);
                }

                postProcessReducer.TryToReduceViolation();
            }

            // Expansion runs once, after the last rerun, so the weekly rests it changes are the
            // ones collected below.
            WeekRestExpandPostProcess expandPostProcess = new WeekRestExpandPostProcess(_weekRestViolationChecker, _combinePenalties, _weekRestViolationAlgo, startOfWeeksOrdered);
            expandPostProcess.ExpandWeekRests();
            List<BaseEvent> violationAlgoEvents = ReplaceWeeklyRest(_weekRestViolationAlgo.AlgorithmEvents, _weekRestRecompenseAlgo.WeeklyRestReplacement);

            // Daily-rest results are added first and ReplaceDailyRest runs before the weekly and
            // compensation events are added. Its start-time match can therefore remove only
            // daily-rest entries.
            _algorithmEvents.AddRange(_dailyRestViolationAlgo.AlgorithmEvents);
            _violation.AddRange(_dailyRestViolationAlgo.Violations);

            ReplaceDailyRest(_weekRestRecompenseAlgo.DailyRestReplacement);

            _algorithmEvents.AddRange(violationAlgoEvents);
            _algorithmEvents.AddRange(_weekRestRecompenseAlgo.AlgorithmEvents);
            _algorithmEvents.RemoveAll(x => postProcessReducer.RestsToRemove.Contains(x));
            // When the reducer offers no replacement list (null), the weekly-rest algorithm's own
            // violations are used.
            _violation.AddRange(postProcessReducer.WeekRestViolationsToReplace ?? _weekRestViolationAlgo.Violations);
            _violation.AddRange(_weekRestRecompenseAlgo.Violations);
            _violation.RemoveAll(x => postProcessReducer.RecompenseViolationsToRemove.Contains(x));
        }

        /// <summary>
        /// The order matters: weekly rests are found first, then daily rests between them, then
        /// compensation on top of both. A revert post-process runs at the end of each run.
        /// </summary>
        private void RunAlgorithms(List<DriverActivity> driverActivities, List<WeeklyRestActivity> eventsToRemove, List<IDriverViolation> remainingViolations, List<StartOfWeekActivity> startOfWeeksOrdered)
        {
            // ToList gives the weekly-rest algorithm its own copy, so it cannot change the
            // baseline list shared by every rerun.
            _weekRestViolationAlgo.PostAlgorithmEventsOrdered = _initialDailyRests.ToList();
            _weekRestViolationAlgo.NoWeekRestRecompenseViolations = remainingViolations;
            _weekRestViolationAlgo.RestsToIgnore = eventsToRemove.ToList();
            // Cloning per run means each rerun works on new event objects rather than ones an
            // earlier run received.
            _weekRestViolationAlgo.Processs(driverActivities, _weekRestEvents.Select(x => (BaseEvent) x.Clone()).ToList());

            // The daily-rest algorithm sees the caller's events plus this run's weekly rests,
            // sorted by start time. The compensation algorithm then also sees the daily rests.
            List<BaseEvent> violationAlgoEvents = new List<BaseEvent>(PostAlgorithmEventsOrdered);
            violationAlgoEvents.AddRange(_weekRestViolationAlgo.AlgorithmEvents);
            _dailyRestViolationAlgo.PostAlgorithmEventsOrdered = violationAlgoEvents.OrderBy(i => i.StartTime).ToList();
            _dailyRestViolationAlgo.Processs(driverActivities, _dailyRestEvents);
            violationAlgoEvents.AddRange(_dailyRestViolationAlgo.AlgorithmEvents);
            _weekRestRecompenseAlgo.PostAlgorithmEventsOrdered = violationAlgoEvents.OrderBy(i => i.StartTime).ToList();
            _weekRestRecompenseAlgo.Processs(driverActivities, _recompenseEvents.Select(x => (BaseEvent) x.Clone()).ToList());
            WeekRestRevertPostProcess revertPostProcess = new WeekRestRevertPostProcess(_weekRestViolationChecker, _combinePenalties, _weekRestViolationAlgo, startOfWeeksOrdered);
            revertPostProcess.RevertWeekRests();
        }

        /// <summary>
        /// Runs the shared daily-rest algorithm once with every cloned weekly-rest candidate in
        /// place, and keeps only the DailyRestActivity results it produces.
        /// </summary>
        private List<BaseEvent> GetInitialDailyRestActivities(List<DriverActivity> driverActivities)
        {
            List<BaseEvent> violationAlgoEvents = new List<BaseEvent>(PostAlgorithmEventsOrdered);
            violationAlgoEvents.AddRange(_weekRestEvents.Where(x => x is WeeklyRestActivity).Select(x => (BaseEvent) x.Clone()).ToList());
            _dailyRestViolationAlgo.PostAlgorithmEventsOrdered = violationAlgoEvents.OrderBy(i => i.StartTime).ToList();
            _dailyRestViolationAlgo.Processs(driverActivities, _dailyRestEvents);
            return _dailyRestViolationAlgo.AlgorithmEvents.Where(x => x is DailyRestActivity).ToList();
        }

        /// <summary>
        /// Works on a copy of the events. Remove drops only the first equal element, and the
        /// replacement is added even when no match is found. An optional extra regular rest is
        /// appended for each replacement that has one.
        /// </summary>
        private List<BaseEvent> ReplaceWeeklyRest(IEnumerable<BaseEvent> algorithmEvents, List<WeeklyRestReplace> weeklyRestReplacement)
        {
            List<BaseEvent> resultAlgorithmEvents = algorithmEvents.ToList();
            foreach (WeeklyRestReplace replace in weeklyRestReplacement)
            {
                resultAlgorithmEvents.Remove(replace.ToReplaceWeeklyRest);
                resultAlgorithmEvents.Add(replace.ReplaceWithWeeklyRest);

                if (replace.AddedRedundandRegularRest != null)
                    resultAlgorithmEvents.Add(replace.AddedRedundandRegularRest);
            }

            return resultAlgorithmEvents;
        }

        /// <summary>
        /// Events are matched for removal by start time alone, of any type, while violations must
        /// match both start and end. For each replacement, removal runs before its additions, so
        /// events it adds are not removed by its own entries.
        /// </summary>
        private void ReplaceDailyRest(List<DailyRestReplace> dailyRestReplacement)
        {
            foreach (DailyRestReplace replacement in dailyRestReplacement)
            {
                _algorithmEvents.RemoveAll(x => replacement.DailyRestsToRemove.Any(y => y.StartTime == x.StartTime));
                _algorithmEvents.AddRange(replacement.DailyRestsToAdd);

                _violation.RemoveAll(x => replacement.ViolationsToRemove.Any(y => y.ViolationStartTime == x.ViolationStartTime && y.ViolationEndTime == x.ViolationEndTime));
                _violation.AddRange(replacement.ViolationsToAdd);
            }
        }
    }
}
