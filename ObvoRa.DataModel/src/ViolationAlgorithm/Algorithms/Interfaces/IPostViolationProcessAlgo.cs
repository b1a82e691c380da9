/*
 * A violation algorithm that also carries settable ordered post-algorithm events and
 * post-algorithm violations.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverViolation;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces
{
    public interface IPostViolationProcessAlgo : IDriverViolationAlgo
    {
        List<BaseEvent> PostAlgorithmEventsOrdered { get; set; }

        List<IDriverViolation> PostAlgorithmViolations { get; set; }
    }
}
