/*
 * Stores one extra pay rate of a driver contract as a type, an option and an optional amount.
 * Unlike the other entities it has no audit base class and no equality override, so instances
 * compare by reference.
 */
namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An additional rate (duty, night hours, bonus ...) of a driver contract.
    /// </summary>
    public class DriverAdditionalRateEntity
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting or reordering one
        /// renumbers every member after it.
        /// </summary>
        public enum RatesTypes
        {
            Duty50, Duty100, NightHours, Bonus, TasksOvertime, DrivingHours, Reward, EuWorkHours
        }

        public enum RatesOptions
        {
            None, USER_DEFINED, Percentage, Rate, Composite, Amount, Percent, PercentPerKilometer, PercentFixedBase, FiftyPercent, HundredPercent, RatePerHour,
            TASK_LIMIT_EXCEEDED_50, TASK_LIMIT_EXCEEDED_100, MORE_THAN_80_PERCENT_WITH_NIGHT_WORK, MORE_THAN_80_PERCENT_WITHOUT_NIGHT_WORK, FourMinutesPerDay,
            FiftyPercentPayment, PercentPayment, PercentOfMinimalRatePayment, PayMinimalRatePlusPercentPayment, MinimalRatePlusPercentForPreviousEvents,
            FixedValues, Value, ValueOnStart, YES
        }

        public int DriverAdditionalRateEntityId { get; set; }
        public RatesTypes Type { get; set; }
        public RatesOptions Option { get; set; }
        public decimal? Value { get; set; }
        public long DriverContractEntityId { get; set; }
        public virtual DriverContractEntity Contract { get; set; }
    }
}
