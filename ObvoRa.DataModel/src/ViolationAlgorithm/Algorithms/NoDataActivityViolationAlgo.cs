/*
 * Turns long NoData periods in a driver's activity list into NoDataActivityViolation records, one
 * per qualifying period, using a minimum duration fixed at construction. Processs replaces the
 * result list on each call, then filters the NoData activities by bounds, duration and local start
 * date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class NoDataActivityViolationAlgo : IPostViolationProcessAlgo
    {
        #region Constructors

        public NoDataActivityViolationAlgo(TimeSpan minimalNoDataActivityCausingViolation)
        {
            _minimalNoDataActivityCausingViolation = minimalNoDataActivityCausingViolation;
        }

        #endregion

        #region Public Methods

        public IEnumerable<IDriverViolation> Violations
        {
            get
            {
                return _violation;
            }
        }

        public IEnumerable<BaseEvent> AlgorithmEvents
        {
            // Returns null rather than an empty sequence.
            get { return null; }
        }

        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }

        public List<IDriverViolation> PostAlgorithmViolations { get; set; }

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();
            ProcessNoDataActivities(driverActivities);
        }

        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get { return new List<EventCondition>();}
        }

        #endregion
        
        #region Private Methods

        private void ProcessNoDataActivities(List<DriverActivity> driverActivities)
        {
            // At least three activities are required. With two activities, nothing is reported
            // even if one of them is NoData.
            if (driverActivities.Count <= 2)
                return;

            // The run is skipped when the first activity has an EndTime of DateTime.MaxValue or
            // the last activity has a StartTime of DateTime.MinValue.
            if (driverActivities.First().EndTime == DateTime.MaxValue || driverActivities.Last().StartTime == DateTime.MinValue)
                return;

            // NoData activities with either bound at MaxValue or MinValue are excluded, so the
            // Duration checked below lies between real timestamps.
            var noDataActivities = driverActivities.Where(x => x.Type == DriverActivity.ActivityTypes.NoData && x.EndTime < DateTime.MaxValue && x.StartTime > DateTime.MinValue).ToList();

            foreach (var noDataActivity in noDataActivities)
            {
                // A period equal to the threshold counts. With a one-hour minimum, 59 minutes is
                // skipped and a three-hour period becomes a violation of size three hours.
                if (noDataActivity.Duration < _minimalNoDataActivityCausingViolation)
                    continue;

                // The comparison uses the local calendar date of the start, so a period that
                // starts before FirstAmountsChangeDate is ignored even if it ends after that date.
                if (noDataActivity.StartTime.ConvertToLocalTime().Date < ViolationsCharges.ViolationAmountsChangesHistory.FirstAmountsChangeDate)
                    continue;

                _violation.Add(new NoDataActivityViolation
                {
                    ViolationStartTime = noDataActivity.StartTime,
                    ViolationEndTime = noDataActivity.EndTime,
                    ViolationSize = noDataActivity.Duration
                });
            }
        }

        #endregion

        #region Commons

        private List<IDriverViolation> _violation;
        private readonly TimeSpan _minimalNoDataActivityCausingViolation;

        #endregion
    }
}
