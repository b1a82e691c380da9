/*
 * Common shape of violation algorithms: Processs takes driver activities and ordered algorithm
 * events, and results are read back through the conditions, violations and events it exposes.
 */
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using System.Collections.Generic;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces
{
    public interface IDriverViolationAlgo
    {
        void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered);

        IEnumerable<EventCondition> AlgorithmConditions { get; }

        IEnumerable<IDriverViolation> Violations { get; }

        IEnumerable<BaseEvent> AlgorithmEvents { get; }
    }
}
