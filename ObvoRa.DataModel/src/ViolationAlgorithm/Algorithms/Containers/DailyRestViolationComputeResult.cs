/*
 * Holds the result of a daily rest violation run: its violations, the events it produced and a
 * NextStartDate value, each publicly settable.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Containers
{
    public class DailyRestViolationComputeResult
    {
        public IEnumerable<IDriverViolation> Violations { get; set; }
        public IEnumerable<BaseEvent> AlgorithmEvents { get; set; }
        public DateTime NextStartDate { get; set; }
    }
}
