/*
 * Runs a set of driver violation algorithms over one driver's activities and gathers their
 * violations and events. Analize sorts the activities and detects events once, using the merged
 * conditions of all algorithms. It then merges in places and chart violations and gives each
 * algorithm only the event types its conditions name. Regular algorithms run first;
 * post-processing algorithms run afterwards on the combined, sorted results. Violations, Events
 * and Activities stay null until Analize has run.
 */
using Aladdin.HASP.Envelope;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.TachographChartImport;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm
{
    public class DrivingAnalizator : IDrivingAnalizator
    {
        /// <summary>
        /// Recomputed on every read from the local clock, as midnight of today's date plus six
        /// calendar months.
        /// </summary>
        public static DateTime AnalizatorMaxDate => DateTime.Now.Date.AddMonths(6);

        readonly List<IDriverViolationAlgo> _violationAlgorithms;
        private List<BaseEvent> _events;
        private List<IDriverViolation> _violations;
        readonly List<IPostViolationProcessAlgo> _postViolationProcessAlgorithms;

        /// <summary>
        /// Order within each group follows the input list. An algorithm implementing
        /// IPostViolationProcessAlgo goes only to the post group, not to both.
        /// </summary>
        public DrivingAnalizator(List<IDriverViolationAlgo> algorithms)
        {
            _violationAlgorithms = algorithms.Where(i => !(i is IPostViolationProcessAlgo)).ToList();
            _postViolationProcessAlgorithms = algorithms.Where(i => i is IPostViolationProcessAlgo).Cast<IPostViolationProcessAlgo>().ToList();
        }

        public IEnumerable<IDriverViolation> Violations => _violations;

        public IEnumerable<BaseEvent> Events => _events;

        public IEnumerable<DriverActivity> Activities { get; private set; }

        [EnvelopeMethodProtectionAttributes(Protect = true, FeatureId = 0, Frequency = default(EnvelopeMethodProtectionFrequency))]
        public void Analize(List<DriverActivity> driverActivities, List<DriverPlace> driverPlaces, List<TachographChartViolationsLightDto> chartViolations)
        {
            // Ties on StartTime are broken by EndTime, so every algorithm sees the same
            // chronological order. This sorted list is also what Activities exposes.
            var activities = driverActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();
            Activities = activities;

            _violations = new List<IDriverViolation>();
            _events = new List<BaseEvent>();

            var DivingEventsFinderService = new DivingEventsFinder(GetAlgorithmConditions());

            // Events are detected once and shared by all algorithms. Places and chart violations
            // are appended after the detected events without being re-sorted here.
            var events = DivingEventsFinderService.GetEvents(activities);
            events.AddRange(driverPlaces);
            events.AddRange(chartViolations);

            foreach (var algorithm in _violationAlgorithms)
            {
                var filteredEvents = FilterEventsAccordingToAlgorithmConditions(events, algorithm.AlgorithmConditions.ToList());
                algorithm.Processs(activities, filteredEvents);
                // Each algorithm's output lists are read after Processs runs, and a null list is
                // simply skipped.
                if (algorithm.Violations != null)
                    _violations.AddRange(algorithm.Violations);
                if (algorithm.AlgorithmEvents != null)
                    _events.AddRange(algorithm.AlgorithmEvents);
            }

            _violations = _violations.OrderBy(i => i.ViolationEndTime).ToList();
            _events = _events.OrderBy(i => i.StartTime).ToList();

            if (_postViolationProcessAlgorithms != null)
            {
                foreach (var algorithm in _postViolationProcessAlgorithms)
                {
                    var filteredEvents = FilterEventsAccordingToAlgorithmConditions(events, algorithm.AlgorithmConditions.ToList());
                    // Before processing, each post algorithm is handed the events and violations
                    // gathered so far, already sorted by time, so it can evaluate them.
                    algorithm.PostAlgorithmEventsOrdered = _events; //events without violation evaluation
                    algorithm.PostAlgorithmViolations = _violations; //violations without this evaluation
                    algorithm.Processs(activities, filteredEvents);
                    if (algorithm.Violations != null)
                        _violations.AddRange(algorithm.Violations);
                    if (algorithm.AlgorithmEvents != null)
                        _events.AddRange(algorithm.AlgorithmEvents);
                }

                // Appended post-processing results land at the end of the lists, so both lists are
                // sorted again.
                _violations = _violations.OrderBy(i => i.ViolationEndTime).ToList();
                _events = _events.OrderBy(i => i.StartTime).ToList();
            }
        }

        /// <summary>
        /// Merges the conditions of all algorithms and keeps only the first instance of each
        /// runtime type. For example, if two algorithms each supply a condition of the same class,
        /// only the earlier algorithm's instance reaches the finder.
        /// </summary>
        List<EventCondition> GetAlgorithmConditions()
        {
            var result = new List<EventCondition>();
            var conditions = new List<EventCondition>();
            foreach (var algorithm in _violationAlgorithms)
            {
                conditions.AddRange(algorithm.AlgorithmConditions);
            }

            if (_postViolationProcessAlgorithms != null)
            {
                foreach (var algorithm in _postViolationProcessAlgorithms)
                {
                    conditions.AddRange(algorithm.AlgorithmConditions);
                }
            }

            foreach (var condition in conditions)
            {
                if (result.Find(i => i.GetType() == condition.GetType()) == null)
                {
                    result.Add(condition);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the events whose exact runtime type matches a type named by a condition;
        /// subclasses do not match. The result is grouped by type in condition order, not by time.
        /// With conditions naming types A then B, all A events come before all B events.
        /// </summary>
        public List<BaseEvent> FilterEventsAccordingToAlgorithmConditions(List<BaseEvent> events, List<EventCondition> conditions)
        {
            var requieredEvents = conditions.SelectMany(i => i.GetConditionRelatedEventTypes()).ToList();
            var result = new List<BaseEvent>();

            foreach (var requiredEvent in requieredEvents)
            {
                result.AddRange(events.Where(i => i.GetType() == requiredEvent));
            }

            return result;
        }
    }
}
