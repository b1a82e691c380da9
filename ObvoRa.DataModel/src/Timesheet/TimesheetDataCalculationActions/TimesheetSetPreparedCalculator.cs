/*
 * Marks each timesheet part chosen by the configuration as prepared, overriding ProcessPart so no
 * per-day hook runs.
 */
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetSetPreparedCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessPart(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            timesheetPart.IsPrepared = true;
        }
    }
}
