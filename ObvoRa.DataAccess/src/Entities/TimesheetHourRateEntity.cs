namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// An hour rate used in the amounts of a timesheet part.
    /// </summary>
    public class TimesheetHourRateEntity
    {
        public enum TimesheetHourRateType
        {
            ConstantRate, MinimalRateFromPeriodWorkingDaysForPlannedHours, MinimalRateFromContractWorkingHours, MinimalRateFromMonthWorkingHours
        }

        public long TimesheetHourRateEntityId { get; set; }
        public TimesheetHourRateType RateType { get; set; }
        public decimal Amount { get; set; }
        public decimal HourRate { get; set; }
        public long Hours { get; set; }
    }
}
