namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// The minimal amount for the contract's working hours of a timesheet amounts row.
    /// </summary>
    public class TimesheetMinimalAmountForWorkingHoursEntity
    {
        public long TimesheetMinimalAmountForWorkingHoursEntityId { get; set; }
        public bool IsHourRate { get; set; }
        public decimal Rate { get; set; }
        public long PeriodHoursTicks { get; set; }
        public long WorkingHoursTicks { get; set; }
    }
}
