namespace ObvoRa.DataAccess.Entities
{
    /// <summary>
    /// A month rate used in the amounts of a timesheet part.
    /// </summary>
    public class TimesheetMonthPaymentRateEntity
    {
        public enum TimesheetMonthPaymentRateType
        {
            Basic
        }

        public long TimesheetMonthPaymentRateEntityId { get; set; }
        public TimesheetMonthPaymentRateType RateType { get; set; }
        public decimal MonthRate { get; set; }
        public int MonthWorkingDays { get; set; }
        public int PeriodWorkingDays { get; set; }
    }
}
