/*
 * Flags runs of three consecutive not-available or no-data activities that are all marked as ferry
 * or train crossings. Each run becomes one violation spanning from the first activity's start to
 * the third activity's end. Processs rebuilds the result list on each call, and CheckViolation
 * appends to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.ViolationsCharges;


namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class InvalidFerryTrainViolationAlgo : IPostViolationProcessAlgo, IDriverViolationAlgo
    {
        private List<IDriverViolation> _violation;

        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => null;

        public List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }
        public List<IDriverViolation> PostAlgorithmViolations { get; set; }

        public IEnumerable<EventCondition> AlgorithmConditions => new List<EventCondition>();

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();

            // Windows slide over this filtered list, so activities of other types lying between
            // matches do not break a run.
            var events = driverActivities.Where(x => x.Type == DriverActivity.ActivityTypes.NotAvailable || x.Type == DriverActivity.ActivityTypes.NoData).ToList();
            
            // Stopping at Count - 2 keeps index + 2 in range; with fewer than three matches the
            // loop does not run.
            for (var index = 0; index < events.Count - 2; index++)
            {
                var firstActivity = events[index];
                var secondActivity = events[index + 1];
                var thirdActivity = events[index + 2];

                if (firstActivity.FerryTrainCrossing && secondActivity.FerryTrainCrossing && thirdActivity.FerryTrainCrossing)
                {
                    if (CheckViolation(firstActivity, thirdActivity))
                    {
                        // Together with the loop increment, this jumps past the whole run so a
                        // recorded triple is not reused: with five flagged activities, index 0
                        // matches, the next index becomes 3, and 3 < 5 - 2 fails, giving one
                        // violation.
                        index += 2;
                    }
                }
            }
        }

        private bool CheckViolation(DriverActivity firstActivity, DriverActivity thirdActivity)
        {
            // Activities starting before this cutoff give no violation, and returning false lets
            // the loop advance by one so overlapping windows are still tried.
            if (firstActivity.StartTime < ViolationAmountsChangesHistory.ViolationWeightsChange)
            {
                return false;
            }

            _violation.Add(new InvalidFerryTrainViolation
            {
                ViolationStartTime = firstActivity.StartTime,
                ViolationEndTime = thirdActivity.EndTime
            });
            return true;
        }
    }
}
