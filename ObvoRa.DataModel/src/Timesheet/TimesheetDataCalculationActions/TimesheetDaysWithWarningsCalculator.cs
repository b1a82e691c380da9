/*
 * Flags free or non-working days that still hold driving, work or duty-to-work-time values, and
 * adds a warning tooltip to the day's status cell. Any other day type has the flag cleared.
 */
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using Resources = ObvoRa.Localization.Properties.Resources;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDaysWithWarningsCalculator : TimesheetDayBasedCalculatorBase
    {
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            if (!dayData.DayType.IsFreeDayType() && !dayData.DayType.IsNotWorkingDayType())
            {
                dayData.IsDayWithWarnings = false;
                return;
            }

            // Any one of the four child values being non-empty is enough; each lookup expects the
            // day's date to be a key in that event's map.
            dayData.IsDayWithWarnings = !timesheetPart.GetEvent<DrivingTimesheetChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.IsEmpty() ||
                                        !timesheetPart.GetEvent<WorkTimesheetChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.IsEmpty() ||
                                        !timesheetPart.GetEvent<Duty100ToWorkTimeChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.IsEmpty() ||
                                        !timesheetPart.GetEvent<Duty50ToWorkTimeChildEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.IsEmpty();
            if (!dayData.IsDayWithWarnings) return;
            var statusEvent = timesheetPart.GetEvent<StatusTimesheetEvent>();
            var tooltipValue = Resources.DayWithWarningToolTip;
            // Existing status text for the day is kept on the first line with the warning below
            // it, so it is not overwritten.
            if (!string.IsNullOrWhiteSpace(statusEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value))
                tooltipValue = statusEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value + System.Environment.NewLine + tooltipValue;
            statusEvent.RefreshValue(
                dayData,tooltipValue);
        }
    }
}
