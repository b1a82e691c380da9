/*
 * Zeroes the planned scheduled work time on every processed day whose type reduces the schedule as
 * a free day. Other days keep their planned value.
 */
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using System;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetProcessReduceScheduleFreeDayTypeCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (dayData.DayType.IsFreeDayReducingScheduleDayType())
            {
                timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().RefreshValue(dayData, TimeSpan.Zero);
            }
        }
    }
}
