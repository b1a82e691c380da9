/*
 * Copies each processed day's ScheduledWorkTime into the planned scheduled work time event.
 */
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetScheduleCalculator : TimesheetDayBasedCalculatorBase
    {
        public TimesheetScheduleCalculator()
        { }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // RefreshValue replaces the day's value rather than adding to it, so running this
            // again gives the same result.
            timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().RefreshValue(dayData, dayData.ScheduledWorkTime);
        }
    }
}
