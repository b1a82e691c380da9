/*
 * Reports each manually entered driving activity as its own violation, copying the activity's
 * start, end and duration into it, and produces no algorithm events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class ManualDrivingViolationAlgo : IDriverViolationAlgo
    {
        private List<IDriverViolation> _violation;
        private List<BaseEvent> _algorithmEvents;

        public IEnumerable<EventCondition> AlgorithmConditions => new List<EventCondition>();

        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents => _algorithmEvents;

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            // Both lists are replaced on every call, so results do not carry over between runs;
            // before the first call both properties yield null.
            _violation = new List<IDriverViolation>();
            _algorithmEvents = new List<BaseEvent>();
            // Adjacent manual driving entries are not merged: two back-to-back 30-minute entries
            // give two 30-minute violations.
            foreach (var manualEntry in driverActivities.Where(x => x.ManualEntry && x.Type == DriverActivity.ActivityTypes.Driving))
            {
                _violation.Add(new ManualDrivingViolation
                {
                    ViolationStartTime = manualEntry.StartTime,
                    ViolationEndTime = manualEntry.EndTime,
                    ViolationSize = manualEntry.Duration,
                });
            }
        }
    }
}
