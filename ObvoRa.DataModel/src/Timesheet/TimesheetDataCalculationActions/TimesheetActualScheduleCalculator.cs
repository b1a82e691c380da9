/*
 * Fills each processed day's actual scheduled work time with that day's planned scheduled work
 * time. For days under a civil-law agreement or self-employment contract, it also copies the day's
 * work time into the civil-law actual schedule event. ShouldProcessDay limits this to days that
 * are not a free-day type and have an active contract. SetDefaultValue writes the default into the
 * actual scheduled work time event only. The planned and work time values for the day are read
 * directly, so they must already be present for that date.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using TimesheetConfiguration = ObvoRa.DataModel.Timesheet.Configuration.TimesheetConfiguration;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetActualScheduleCalculator : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// Looks up the contract active on a given date; a null result means no contract covers
        /// that day.
        /// </summary>
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetActualScheduleCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            var plannedScheduledWorkTimeTimesheetEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            timesheetPart.GetEvent<ActualScheduledWorkTimeTimesheetEvent>()
                .RefreshValue(dayData, plannedScheduledWorkTimeTimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value);
            DriverContract contract = _contractReader.FindActiveContract(dayData.DayDate);
            // For a civil-law or self-employment contract the schedule simply equals what was
            // worked, so this second value comes from the work time event rather than from the
            // plan.
            if (contract != null && contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                var workTimeTimesheetEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
                timesheetPart.GetEvent<CivilLawActualScheduleWorkTimeTimesheetEvent>()
                    .RefreshValue(dayData, workTimeTimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value);
            }
        }

        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayType.IsFreeDayType())
                return false;

            // A day without an active contract is skipped even if it is a working day.
            if (_contractReader.FindActiveContract(dayData.DayDate) == null)
                return false;

            return true;
        }

        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<ActualScheduledWorkTimeTimesheetEvent>().RefreshValue(dayData, default);
        }
    }
}
