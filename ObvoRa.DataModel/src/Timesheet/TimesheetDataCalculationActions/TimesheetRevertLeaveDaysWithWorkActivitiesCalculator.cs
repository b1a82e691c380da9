using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    /// <summary>
    /// If driver undo whole day activities and working modes then we have to revert Day Type to value before Leave.
    /// </summary>
    public class TimesheetRevertLeaveDaysWithWorkActivitiesCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            // Wo days that turned out not to be working days go back to None. The source is reset
            // so the change counts as a default, not a user edit.
            if (dayData.DayType == Containers.Driver.DriverDayType.Wo && dayData.IsWorkingDay == false)
            {
                dayData.DayType = DriverDayType.None;
                dayData.TypeModificationSource = TimesheetDayChange.None;
            }
        }
    }
}
