namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The minimal (hour or month) rate of a timesheet amounts row; shares its key.
    /// </summary>
    public class TimesheetMinimalAmountEntity
    {
        public enum TimesheetMinimalAmountType
        {
            Hour, Month
        }

        public long TimesheetAmountsEntityId { get; set; }
        public TimesheetMinimalAmountType RateType { get; set; }
        public decimal HourRate { get; set; }
        public long DurationTicks { get; set; }
        public decimal MonthRate { get; set; }
        public int MonthWorkingDays { get; set; }
        public int PeriodWorkingDays { get; set; }
        public int SickDays { get; set; }
    }
}
