/*
 * Fixed weekly rest limits: at least two weekly rests per two weeks, one of them may be reduced,
 * and at most 144 hours between them.
 */
using System;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestViolationDeterminants : IWeekRestViolationDeterminants
    {
        public int MinimalNumberOfWeekRestsPerTwoWeekPeriod => 2;
        public int PermissibleWeeklyReducedRestPerTwoWeekPeriod => 1;
        public TimeSpan MaxDistanceBetweenWeekRests => new TimeSpan(144, 0, 0);
    }
}
