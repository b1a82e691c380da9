/*
 * Limits for weekly rests: minimum count and reduced-rest allowance per two-week period, and the
 * maximum gap between rests.
 */
using System;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces
{
    public interface IWeekRestViolationDeterminants
    {
        int MinimalNumberOfWeekRestsPerTwoWeekPeriod { get; }

        int PermissibleWeeklyReducedRestPerTwoWeekPeriod { get; }

        TimeSpan MaxDistanceBetweenWeekRests { get; }
    }
}
