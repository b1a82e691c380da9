/*
 * Produces the driver violation algorithms, configured by a GITD-guidelines flag and a minimal
 * daily rest duration.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.Factories
{
    public interface IViolationAlgorithmFactory {

        IEnumerable<IDriverViolationAlgo> CreateAlgorithms();
        bool UseGITDguidelines { get; set; }
        TimeSpan MinimalDailyRestDuration { get; set; }
    }
}
