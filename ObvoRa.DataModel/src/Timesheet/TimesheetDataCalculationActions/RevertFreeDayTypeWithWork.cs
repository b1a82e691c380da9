/*
 * Undoes a user's W marking once work is recorded on that day. For a day whose type is W and whose
 * change came from the user, the day's cell in the work-time event is read. If that value is
 * positive, the day type and modification source are reset to None and the modification date to
 * DateTime.MinValue. All other days are left as they are.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    using DataAccess.Entities;

    public class RevertFreeDayTypeWithWork : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, Models.TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            if (dayData.DayType != DriverDayType.W ||
                dayData.TypeModificationSource != TimesheetDayChange.ByUser)
            {
                return;
            }

            var workTime =
                timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate];
            if (workTime.CellValue.Value > TimeSpan.Zero)
            {
                // Work recorded on the day means it was a standard working day.
                dayData.DayType = DriverDayType.None;
                dayData.TypeModificationSource = TimesheetDayChange.None;
                dayData.ModificationDate = DateTime.MinValue;
            }
        }
    }
}
