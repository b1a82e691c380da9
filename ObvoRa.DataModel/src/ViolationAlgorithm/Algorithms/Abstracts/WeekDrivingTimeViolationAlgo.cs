/*
 * Finds weekly driving-time violations. GetViolations locates start-of-week events in the
 * activities, Processs totals the driving time inside each week, and subclasses decide where each
 * week ends and whether its total is a violation. DrivingCalculationMethod decides what counts as
 * driving, and it is StandardDrivingCalculationMethod by default. Results are kept in a list that
 * each Processs call replaces, so Violations reflects only the last call and is null before the
 * first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.CalculationMethods;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Abstracts
{
    public abstract class WeekDrivingTimeViolationAlgo : IDriverViolationAlgo, IDrivingCalculationMethodSensitiveAlgo
    {
        /// <summary>
        /// This can be replaced through the DrivingCalculationMethod property; it decides which
        /// activities Processs counts as driving.
        /// </summary>
        private IDrivingCalculationMethod _drivingCalculationMethod = new StandardDrivingCalculationMethod();

        public IDrivingCalculationMethod DrivingCalculationMethod
        {
            get => _drivingCalculationMethod;
            set => _drivingCalculationMethod = value;
        }

        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get
            {
                // The only condition searched for is the start of a week, which produces the
                // events that Processs filters for.
                yield return new StartOfWeek();
            }
        }

        private List<IDriverViolation> _violation;

        public IEnumerable<IDriverViolation> Violations => _violation;

        /// <summary>
        /// This algorithm exposes no events of its own and returns null.
        /// </summary>
        public IEnumerable<BaseEvent> AlgorithmEvents => null;

        public IEnumerable<IDriverViolation> GetViolations(IEnumerable<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> driverActivities)
        {
            // The events come from the finder, not from AlgorithmEvents.
            var divingEventsFinder = new DivingEventsFinder(AlgorithmConditions.ToList());
            var algorithmEvents = divingEventsFinder.GetEvents(driverActivities);
            Processs(driverActivities.ToList(), algorithmEvents);
            return Violations;
        }

        public void Processs(List<ObvoRa.DataModel.Containers.DriverActivity.DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            // The exact type comparison means subclasses of StartOfWeekActivity are not counted;
            // the weeks are then handled in start-time order.
            var weeklyEvents = algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(StartOfWeekActivity)).OrderBy(o => o.StartTime).ToList();
            // Activities are sorted once by start time and then end time, so every week queries
            // the same ordered list.
            var sortedDriverActivities = driverActivities.OrderBy(i => i.StartTime).ThenBy(i => i.EndTime).ToList();

            foreach (var currentWeek in weeklyEvents)
            {
                var startOfWeekDate = currentWeek.StartTime;
                var endOfWeekDate = GetNextWeekEndTime(weeklyEvents, currentWeek);
                // A week that the subclass gives no end is skipped and yields no violation.
                if (!endOfWeekDate.HasValue) continue;
                var dailyActivityInfo = sortedDriverActivities.SortedListGetEventsBetweenCovering(startOfWeekDate, endOfWeekDate.Value);
                // Each driving activity adds its DurationBetween the week bounds, and these are
                // summed as ticks; for example, driving activities of 30 h and 28 h give 58 h.
                var weeklyDrivingTime = new TimeSpan(
                    dailyActivityInfo.Where(x => DrivingCalculationMethod.IsDriving(x)).Sum(i => i.DurationBetween(startOfWeekDate, endOfWeekDate.Value).Ticks));
                // A null result means the week's total is not a violation.
                var violation = ChcekViolation(weeklyDrivingTime, startOfWeekDate, endOfWeekDate.Value);
                if (violation != null)
                {
                    _violation.Add(violation);
                }
            }
        }
        /// <summary>
        /// Returns the end of the week that starts at currentWeek, or null to skip that week.
        /// </summary>
        protected abstract DateTime? GetNextWeekEndTime(List<BaseEvent> startOfWeekEvents, BaseEvent currentWeek);
        /// <summary>
        /// Returns a violation for the week's total driving time, or null when there is none.
        /// </summary>
        protected abstract IDriverViolation ChcekViolation(TimeSpan weeklyDrivingTime, DateTime violationStartTime, DateTime violationEndTime);

    }
}
