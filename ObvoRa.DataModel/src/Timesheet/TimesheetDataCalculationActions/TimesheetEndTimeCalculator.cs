/*
 * Fills the end-time event for each day and then derives the part's PartEndTime. Days with a start
 * date and an active contract get the day's end date, and other days get the default DateTime.
 * After all days are done, the contract active on the month's last day selects the rule. For a
 * civil law agreement or self-employment, the last day's end time is used, but never earlier than
 * the month-end default. Otherwise the part ends a day's hours after the last day's start, read
 * from the start-time event, so that event must already hold the last day's value.
 */
using System;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Extensions;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetEndTimeCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetEndTimeCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }
        
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // Days with no recorded start, or with no contract active on that date, are not
            // processed.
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
            timesheetPart.GetEvent<EndTimeTimesheetEvent>().RefreshValue(dayData, dayData.DayEndDate.Value);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // new DateTime() equals DateTime.MinValue, which GetPartEndTimeForCivilLawAgreemenet
            // treats as a day with no end time.
            timesheetPart.GetEvent<EndTimeTimesheetEvent>().RefreshValue(dayData, new DateTime());
        }

        protected override void AfterProcessing(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var lastMonthDay = timesheetPart.MonthFirstDay.ToMonthLastDay();
            var contract = _contractReader.FindActiveContract(lastMonthDay);
            if (contract != null && contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                timesheetPart.PartEndTime = GetPartEndTimeForCivilLawAgreemenet(timesheetPart);
                return;
            }

            // This month-end default, converted to UTC, is used when the last day has no recorded
            // start.
            var defaultEndTimeForThisTimesheetPart = timesheetPart.MonthFirstDay.ToMonthLastDayWithHours().ConvertToUniversalTime();

            var lastDayStartTime = timesheetPart.GetEvent<StartTimeTimesheetEvent>().TimesheetDateToValue[lastMonthDay].CellValue.Value;
            if (lastDayStartTime == DateTime.MinValue)
            {
                timesheetPart.PartEndTime = defaultEndTimeForThisTimesheetPart;
                return;
            }

            // The end is measured from the last day's actual start rather than from midnight,
            // using the hour count GetDayHoursForUtcDate gives for that date.
            timesheetPart.PartEndTime= lastDayStartTime.AddHours(lastDayStartTime.GetDayHoursForUtcDate()); ;
        }

        private DateTime GetPartEndTimeForCivilLawAgreemenet(TimesheetPartModel timesheetPart)
        {
            var defaultEndTimeForThisTimesheetPart = timesheetPart.MonthFirstDay.ToMonthLastDayWithHours().ConvertToUniversalTime();

            var lastDayEndTime = timesheetPart.GetEvent<EndTimeTimesheetEvent>().TimesheetDateToValue[timesheetPart.MonthFirstDay.ToMonthLastDay()].CellValue.Value;
            // Example: a recorded last-day end that is earlier than the month-end default, or
            // missing altogether, yields the default, while a later end, such as a shift running
            // past month end, is kept.
            if (lastDayEndTime == DateTime.MinValue)
            {
                lastDayEndTime = defaultEndTimeForThisTimesheetPart;
            }

            if (lastDayEndTime < defaultEndTimeForThisTimesheetPart)
            {
                lastDayEndTime = defaultEndTimeForThisTimesheetPart;
            }

            return lastDayEndTime;
        }
    }
}
