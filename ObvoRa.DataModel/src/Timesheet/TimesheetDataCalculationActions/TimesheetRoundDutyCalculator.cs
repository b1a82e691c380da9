/*
 * Rounds a day's duty values, in both the 50 and the 100 duty events, to the configured
 * calculation rounding step and writes the rounded values back into those events.
 */
using System;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetRoundDutyCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// A day qualifies when either duty value is above zero, so days with no duty are left
        /// untouched.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            var timesheetEvent50 = timesheetPart.GetEvent<Duty50TimesheetEvent>();
            var timesheetEvent100 = timesheetPart.GetEvent<Duty100TimesheetEvent>();
            return timesheetEvent50.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero ||
                   timesheetEvent100.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero;
        }

        /// <summary>
        /// Both values are rounded and refreshed together, even if only one of them was above zero;
        /// a zero value goes through the same rounding and refresh.
        /// </summary>
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var timesheetEvent50 = timesheetPart.GetEvent<Duty50TimesheetEvent>();
            var timesheetEvent100 = timesheetPart.GetEvent<Duty100TimesheetEvent>();
            var roundedDuty50 =  timesheetEvent50.TimesheetDateToValue[dayData.DayDate]
                .CellValue.Value
                .RoundTo(configuration.CalculationRounding);
            var roundedDuty100 =  timesheetEvent100.TimesheetDateToValue[dayData.DayDate]
                .CellValue.Value
                .RoundTo(configuration.CalculationRounding);
            // The values are written through RefreshValue rather than set on the cell directly,
            // using the same day settings that were read.
            timesheetEvent50.RefreshValue(dayData, roundedDuty50);
            timesheetEvent100.RefreshValue(dayData, roundedDuty100);
        }
    }
}
