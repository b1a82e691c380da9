/*
 * Distinguishes rates given as flat amounts from rates paid per working hour.
 */
namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public enum TimesheetRateType
    {
        AmountRate,
        WorkingHourRate
    }
}
