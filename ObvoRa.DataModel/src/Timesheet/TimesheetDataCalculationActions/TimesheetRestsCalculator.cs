/*
 * Works out a driver's rest time for a day as 24 hours minus that day's recorded working and other
 * non-rest times. A day is calculated only when its work-time cell has a value and the active
 * contract is neither civil-law nor self-employment; otherwise the default-value hook writes zero.
 * The work-time, duty, unauthorised-break and foreign-country values are read from other events in
 * the same timesheet part, so those events must already hold the day's values when this runs.
 */
using System;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetRestsCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;
        private readonly TimeSpan DaySpan = new TimeSpan(24, 0, 0);


        public TimesheetRestsCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        /// <summary>
        /// Reads the work-time event's cell for the day through an indexer, so the day's date must
        /// already be a key in that event's map.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.IsEmpty())
            {
                return false;
            }

            var contract = _contractReader.FindActiveContract(dayData.DayDate);
            // if contract is null, it means that driver is without employment
            // those are excluded from calculation
            if (contract == null || contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var restsEvent = timesheetPart.GetEvent<RestsTimesheetEvent>();

            // Starts from a full day and subtracts each non-empty cell; e.g. 8h of work, 2h of 50%
            // duty and 1h of unauthorised breaks leave 24 - 8 - 2 - 1 = 13h.
            var restTime = DaySpan;

            restTime = RemoveEventValueFromDayRestTime(timesheetPart.GetEvent<WorkTimeTimesheetEvent>(), dayData, restTime);
            restTime = RemoveEventValueFromDayRestTime(timesheetPart.GetEvent<Duty50TimesheetEvent>(), dayData, restTime);
            restTime = RemoveEventValueFromDayRestTime(timesheetPart.GetEvent<Duty100TimesheetEvent>(), dayData, restTime);
            restTime = RemoveEventValueFromDayRestTime(timesheetPart.GetEvent<UnauthorizedBreaksTimesheetEvent>(), dayData, restTime);
            restTime = RemoveContainerEventValuesFromDayRestTime(timesheetPart.GetEvent<ForeignCountryContainerTimesheetEvent>(), dayData, restTime);

            restsEvent.RefreshValue(dayData, restTime);
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<RestsTimesheetEvent>().RefreshValue(dayData, TimeSpan.Zero);
        }

        /// <summary>
        /// Treats each item of the foreign-country container as a TimeSpan event and subtracts it
        /// in turn, the same way as the single events.
        /// </summary>
        private TimeSpan RemoveContainerEventValuesFromDayRestTime(ForeignCountryContainerTimesheetEvent containerEvent, TimesheetExtendedDaySettings dayData, TimeSpan restTime)
        {
            foreach (var item in containerEvent.Items)
            {
                restTime = RemoveEventValueFromDayRestTime(item as TimesheetEventBase<TimeSpan>, dayData, restTime);
            }

            return restTime;
        }

        /// <summary>
        /// Skips empty cells rather than reading them, so they leave the running total unchanged.
        /// </summary>
        private TimeSpan RemoveEventValueFromDayRestTime(TimesheetEventBase<TimeSpan> timesheetEvent, TimesheetExtendedDaySettings dayData, TimeSpan restTime)
        {
            if (!timesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.IsEmpty())
            {
                restTime -= timesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }

            return restTime;
        }
    }
}
