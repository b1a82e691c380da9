/*
 * Sets how much of a holiday's week overhours is returned on the free day given back for that
 * holiday, limited by the returned day's planned time. Before the per-day pass, every part's
 * holiday event is scanned to map each returned free day date to its holiday record. During the
 * pass, a day found in that map writes the returned amount onto the holiday date in the holiday's
 * part. The rest of the planned time goes to the returned day's additional time. Holiday and
 * returned day may lie in different parts.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetWeekReturnedOverhoursCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        /// <summary>
        /// Keyed by the returned free day date, not the holiday date, so ProcessDay can find the
        /// holiday from the day being handled.
        /// </summary>
        private readonly Dictionary<DateTime, HolildayWorkTimeTimesheetEvent.ReturnedFreeDay> _returnedFreeDayToHoliday;

        public TimesheetWeekReturnedOverhoursCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
            _returnedFreeDayToHoliday =
                new Dictionary<DateTime, HolildayWorkTimeTimesheetEvent.ReturnedFreeDay>();
        }

        /// <summary>
        /// The map must be filled before base.Process runs the per-day steps, because a returned
        /// day can belong to a different part than its holiday.
        /// </summary>
        protected override void Process(TimesheetModel timesheet, TimesheetConfiguration configuration)
        {
            foreach (var timesheetPartModel in timesheet.TimesheetParts)
            {
                var @event = timesheetPartModel.GetEvent<HolildayWorkTimeTimesheetEvent>();
                foreach (var returnedFreeDay in @event.HolidayDateToReturnedFreeDayDate.Values)
                {
                    // Entries are added or overwritten by date and are not removed here. If two
                    // records share a returned date, the later one wins.
                    _returnedFreeDayToHoliday[returnedFreeDay.ReturnedFreeDayDate] = returnedFreeDay;
                }
            }

            base.Process(timesheet, configuration);
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            var driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment()) return false;
            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            if (!_returnedFreeDayToHoliday.ContainsKey(dayData.DayDate)) return;
            var returnedFreeDay = _returnedFreeDayToHoliday[dayData.DayDate];
            // Searches the whole timesheet, since the holiday may sit in another part. If no part
            // covers that date, the returned day is left unchanged.
            var holidayTimesheetPart = timesheetPart.Timesheet.GetPartForDay(returnedFreeDay.HolidayDate);
            if (holidayTimesheetPart == null) return;
            var plannedEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var holidayEvent = holidayTimesheetPart.GetEvent<HolidayWeekOverhoursTimesheetEvent>();
            if (!holidayEvent.TimesheetDateToValue.ContainsKey(returnedFreeDay.HolidayDate)) return;
            var toReduce = holidayEvent.TimesheetDateToValue[returnedFreeDay.HolidayDate].CellValue.Value;
            // Limits the returned amount to the planned time of the returned day. Example: 10h of
            // overhours against 8h planned gives 8h; 3h of overhours gives 3h.
            if (toReduce > plannedEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value)
            {
                toReduce = plannedEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }

            var returnedEvent = holidayTimesheetPart.GetEvent<ReturnedWeekOverhoursTimesheetEvent>();
            if (!returnedEvent.TimesheetDateToValue.ContainsKey(returnedFreeDay.HolidayDate)) return;
            // Written on the holiday's date in the holiday's part, not on the returned day.
            returnedEvent.TimesheetDateToValue[returnedFreeDay.HolidayDate].CellValue.Value = toReduce;
            var additionalTimeToWorkTimeChildEvent = timesheetPart
                .GetEvent<AdditionalTimeToWorkTimeChildEvent>();
            // The returned day's remaining planned time becomes additional time. Continuing the
            // example, 8h planned with 3h returned leaves 5h; with 8h returned it leaves zero.
            additionalTimeToWorkTimeChildEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value =
                plannedEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value - toReduce;
        }

        /// <summary>
        /// Sets the returned overhours value for the given day to zero through RefreshValue.
        /// </summary>
        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<ReturnedWeekOverhoursTimesheetEvent>()
                .RefreshValue(dayData, TimeSpan.Zero);
        }
    }
}
