/*
 * Rounds a day's overtime values, in the 50 and 100 overtime child events, to the configured
 * calculation rounding step and writes the results back.
 */
using System;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetRoundOvertimeCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// A day qualifies when either overtime child value is above zero.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            var timesheetEvent = timesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            var timesheetEvent100 = timesheetPart.GetEvent<Overtime100TimesheetChildEvent>();
            return timesheetEvent100.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero ||
                   timesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value > TimeSpan.Zero;
        }

        /// <summary>
        /// Both overtime values are read first and then both are refreshed, so each result is based
        /// on its own unrounded value; a zero partner value goes through the same rounding.
        /// </summary>
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var timesheetEvent50 = timesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            var timesheetEvent100 = timesheetPart.GetEvent<Overtime100TimesheetChildEvent>();
            var roundedDuty50 = timesheetEvent50.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                .RoundTo(configuration.CalculationRounding);
            var roundedDuty100 = timesheetEvent100.TimesheetDateToValue[dayData.DayDate].CellValue.Value
                .RoundTo(configuration.CalculationRounding);
            timesheetEvent50.RefreshValue(dayData, roundedDuty50);
            timesheetEvent100.RefreshValue(dayData, roundedDuty100);
        }
    }
}
