/*
 * Holds one calculated leave component with its type, name and decimal amount.
 */
namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetLeavesCalculatedItem
    {
        public TimesheetLeavesComponentType Type { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
    }
}
