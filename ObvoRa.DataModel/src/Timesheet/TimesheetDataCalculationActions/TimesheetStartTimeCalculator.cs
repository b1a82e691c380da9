/*
 * Fills the start-time event for each day and sets the part's PartStartTime. Days with a start
 * date and an active contract get that start, and other days get DateTime.MinValue. After the days
 * are processed, the part starts at the start time recorded for the month's first day or, when
 * there is none, at the first day of the month converted to UTC.
 */
using System;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetStartTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetStartTimeCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (!dayData.DayStartDate.HasValue)
            {
                return false;
            }
            if (_contractReader.FindActiveContract(dayData.DayDate) == null)
            {
                return false;
            }
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            timesheetPart.GetEvent<StartTimeTimesheetEvent>().RefreshValue(dayData, dayData.DayStartDate.Value);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // DateTime.MinValue marks a day with no start; AfterProcessing here and the end-time
            // calculator both test for it.
            timesheetPart.GetEvent<StartTimeTimesheetEvent>().RefreshValue(dayData, DateTime.MinValue);
        }

        protected override void AfterProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // The value read is the one for MonthFirstDay, the first day of the part.
            var startTimeForLastDayInPart = timesheetPart.GetEvent<StartTimeTimesheetEvent>().TimesheetDateToValue[timesheetPart.MonthFirstDay].CellValue.Value;

            var defaultStartTimeForThisTimesheetPart = startTimeForLastDayInPart;
            if (startTimeForLastDayInPart == DateTime.MinValue)
            {
                defaultStartTimeForThisTimesheetPart = timesheetPart.MonthFirstDay.ConvertToUniversalTime();
            }

            timesheetPart.PartStartTime = defaultStartTimeForThisTimesheetPart;
        }
    }
}
