/*
 * Blanks the recorded start and end times of a non-working day on which no work time was recorded.
 * Working days are left as they are, and so are non-working days that carry work time.
 */
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class ClearStartEndDayForFreeDaysCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (!dayData.DayType.IsNotWorkingDayType())
                return;

            var workTimeOnDay = timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue;
            
            if (!workTimeOnDay.IsEmpty())
                return;

            // A default DateTime is written to both events, so the day shows neither a start nor
            // an end.
            timesheetPart.GetEvent<StartTimeTimesheetEvent>().RefreshValue(dayData, new System.DateTime());
            timesheetPart.GetEvent<EndTimeTimesheetEvent>().RefreshValue(dayData, new System.DateTime());
        }
    }
}
