/*
 * Supplies week-rest violation limits that take both rest counts from
 * WeekRestViolationDeterminants, creating a new instance on each read, but set their own maximum
 * gap between week rests.
 */
namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class WeekRestViolationBusServiceDeviationDeterminants : Interfaces.IWeekRestViolationDeterminants
    {
        public int MinimalNumberOfWeekRestsPerTwoWeekPeriod { get => new WeekRestViolationDeterminants().MinimalNumberOfWeekRestsPerTwoWeekPeriod; }
        public int PermissibleWeeklyReducedRestPerTwoWeekPeriod { get => new WeekRestViolationDeterminants().PermissibleWeeklyReducedRestPerTwoWeekPeriod; }
        /// <summary>
        /// 12 * 24 hours gives 288 hours, so up to twelve days may pass between week rests.
        /// </summary>
        public System.TimeSpan MaxDistanceBetweenWeekRests { get => new System.TimeSpan(hours: 12 * 24, minutes: 0, seconds: 0); }
    }
}
