/*
 * For each day typed as a work day under an active contract that is not civil-law or
 * self-employment, computes how far worked time, capped at eight hours, exceeds planned time. The
 * result goes to HolidayWeekOverhoursTimesheetEvent, which the free-day calculator reads when
 * deciding which days to repay. SetDefaultValue writes zero.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetHolidayWeekOverhoursCalculator : TimesheetDayBasedCalculatorBase
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetHolidayWeekOverhoursCalculator(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        /// <summary>
        /// Work above 8h is ignored, and nothing is written when capped work does not exceed
        /// planned time. For example, 10h worked with 6h planned gives 8 - 6 = 2h, while 5h worked
        /// with 6h planned leaves the cell unchanged.
        /// </summary>
        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            HolidayWeekOverhoursTimesheetEvent holidayWeekOverhoursTimesheetEvent = timesheetPart.GetEvent<HolidayWeekOverhoursTimesheetEvent>();
            PlannedScheduledWorkTimeTimesheetEvent plannedWorkTimeTimesheetEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();

            TimeSpan workTimeOfDay = timesheetPart.GetEvent<WorkTimeTimesheetEvent>().TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            TimeSpan plannedTimeOfDay = plannedWorkTimeTimesheetEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            TimeSpan oneWorkingDayTime = new TimeSpan(8, 0, 0);

            if (workTimeOfDay > oneWorkingDayTime)
            {
                workTimeOfDay = oneWorkingDayTime;
            }

            if (workTimeOfDay - plannedTimeOfDay > TimeSpan.Zero)
            {
                holidayWeekOverhoursTimesheetEvent.RefreshValue(dayData, workTimeOfDay - plannedTimeOfDay);
            }
        }

        /// <summary>
        /// Unlike IsDayToReturn in the free-day calculator, this check also excludes a day with no
        /// active contract.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayType.IsDayWithWorkDayType() == false)
            {
                return false;
            }

            DriverContract driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            if (driverContract == null || driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes a zero TimeSpan through RefreshValue.
        /// </summary>
        protected override void SetDefaultValue(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            timesheetPart.GetEvent<HolidayWeekOverhoursTimesheetEvent>().RefreshValue(dayData, default(TimeSpan));
        }
    }
}
