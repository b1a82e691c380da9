/*
 * Clears a leave day type back to None when the day has no planned scheduled work time, so a leave
 * entry cannot stand on a day with nothing scheduled to be on leave from.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    /// <summary>
    /// If driver put LEAVE day then we have to revert Day Type to None because there is no WORK allocation.
    /// </summary>
    public class TimesheetRevertLeaveDaysWithoutScheduleCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            var plannedScheduledWorkTimeEvent =
                timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            // Only leave day types are reset; other day types stay as they are even when the
            // planned time is zero.
            if (dayData.DayType.IsLeaveDayType() &&
                plannedScheduledWorkTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value == TimeSpan.Zero)
            {
                // The modification source is cleared together with the type, so the day no longer
                // records who changed it.
                dayData.DayType = DriverDayType.None;
                dayData.TypeModificationSource = TimesheetDayChange.None;
            }
        }
    }
}
