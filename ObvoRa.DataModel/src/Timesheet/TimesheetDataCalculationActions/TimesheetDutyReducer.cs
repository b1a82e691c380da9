/*
 * Moves planned schedule hours from the day being processed onto other days whose counted time
 * exceeds their schedule. This happens only when duty 50 counts toward work time and the schedule
 * mode is not UseSchedule. A day's counted time is its work time plus duty 50 plus free time for
 * overtime and for duty. For each part the base selects, days are visited in date order. A day
 * counted above its schedule, covered by the main contract and with a changeable schedule, takes
 * part of the processing day's unused schedule. The processing day's schedule drops by the same
 * amount, so its surplus is spent across the target days in date order.
 */
using System;
using System.Linq;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetDutyReducer : TimesheetDayBasedCalculatorBase
    {
        private readonly DataModel.Models.Drivers.Interfaces.IDriverContractReaderModel _contractReader;

        public TimesheetDutyReducer(DataModel.Models.Drivers.Interfaces.IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }


        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            // Nothing is moved when the schedule is used as given or when duty 50 does not count
            // toward work time.
            if (configuration.ScheduleMode == TimesheetScheduleMode.UseSchedule || !configuration.Duty50ToWorkTime)
                return;

            foreach (var partToReduce in GetPartsToCalculate(timesheetPart.Timesheet, configuration))
                ReduceDutyForTimesheetPartInDay(dayData, timesheetPart, partToReduce, configuration);
        }

        private void ReduceDutyForTimesheetPartInDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetPartModel partToReduce, TimesheetConfiguration configuration)
        {
            // The main contract active on the processing day must also cover each target day; that
            // is checked per day below.
            var activeContract = _contractReader.FindActiveMainContract(dayData.DayDate.Date);
            if (activeContract == null)
                return;
            
            var scheduledEvent = partToReduce.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var workTimeEvent = partToReduce.GetEvent<WorkTimeTimesheetEvent>();
            var freeTimeForOvertimeEvent = partToReduce.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeForDutyEvent = partToReduce.GetEvent<FreeTimeForDutyTimesheetEvent>();
            var duty50Event = partToReduce.GetEvent<Duty50TimesheetEvent>();
            
            foreach (var dayItem in scheduledEvent.TimesheetDateToValue.Values.OrderBy(x => x.DaySettings.DayDate))
            {
                var workTimeItemValue = workTimeEvent.TimesheetDateToValue[dayItem.DaySettings.DayDate].CellValue.Value;
                var duty50ItemValue = duty50Event.TimesheetDateToValue[dayItem.DaySettings.DayDate].CellValue.Value;

                var returnedOvertime100 = freeTimeForOvertimeEvent.TimesheetDateToValue[dayItem.DaySettings.DayDate].CellValue.Value;
                var returnedDuty100 = freeTimeForDutyEvent.TimesheetDateToValue[dayItem.DaySettings.DayDate].CellValue.Value;

                // Excess of counted time over the schedule on the target day. For example, 8h of
                // work and 1h of duty 50 against 7h scheduled gives 2h.
                var timeToReduce = workTimeItemValue + duty50ItemValue + returnedOvertime100 + returnedDuty100 - dayItem.CellValue.Value;

                // Days at or under their schedule need nothing.
                if (timeToReduce <= TimeSpan.Zero)
                    continue;

                if (!activeContract.CheckContractDatesForDay(dayItem.DaySettings.DayDate))
                    continue;

                if (!CanChangeDaySchedule(dayItem.DaySettings, partToReduce))
                    continue;

                ReduceWeekOvertime(dayData, timesheetPart, partToReduce, dayItem, timeToReduce, configuration);
            }
        }

        private void ReduceWeekOvertime(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetPartModel partToReduce, ITimesheetCell<TimeSpan> scheduleToReduceCell, TimeSpan valueToReduce, TimesheetConfiguration configuration)
        {
            var finalTimesheetPartScheduledEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var finalTimesheetPartWorkTimeEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            var finalTimesheetPartDuty50Event = timesheetPart.GetEvent<Duty50TimesheetEvent>();
            var finalTimesheetPartFreeTimeForOvertimeEvent = timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var finalTimesheetPartFreeTimeForDutyEvent = timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();

            // Counted time on the processing day in the final part. It is not recomputed between
            // calls, while the schedule cell below is lowered after each move.
            var stillAvailableTime = finalTimesheetPartWorkTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value +
                                     finalTimesheetPartDuty50Event.TimesheetDateToValue[dayData.DayDate].CellValue.Value +
                                     finalTimesheetPartFreeTimeForOvertimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value +
                                     finalTimesheetPartFreeTimeForDutyEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value;

            var orginalScheduledTime = finalTimesheetPartScheduledEvent.TimesheetDateToValue[dayData.DayDate];
            // Unused schedule of the processing day, floored to the planned-hours rounding. For
            // example, 8h scheduled and 5h counted gives 3h.
            var scheduleToIncrease = (orginalScheduledTime.CellValue.Value - stillAvailableTime).RoundToFloor(configuration.PlannedHoursRounding);

            // Nothing moves when there is no unused schedule, or when the day has no counted time
            // and the configuration does not allow using the schedule of empty days.
            if (scheduleToIncrease <= TimeSpan.Zero || (stillAvailableTime <= TimeSpan.Zero && !configuration.UseScheduleFromEmptyDays))
            {
                return;
            }

            // Never moves more than the target day's excess, rounded to the planned-hours step.
            if (scheduleToIncrease > valueToReduce.RoundTo(configuration.PlannedHoursRounding))
            {
                scheduleToIncrease = valueToReduce.RoundTo(configuration.PlannedHoursRounding);
            }

            // Nor more than would lift the target day to its maximum scheduled time; a day with 6h
            // scheduled and an 8h maximum takes at most 2h.
            if (scheduleToReduceCell.CellValue.Value + scheduleToIncrease > scheduleToReduceCell.DaySettings.MaxScheduledWorkTime)
            {
                scheduleToIncrease = (scheduleToReduceCell.DaySettings.MaxScheduledWorkTime - scheduleToReduceCell.CellValue.Value);
            }

            // The schedule is moved, not added. With 3h unused and a target needing 2h, the
            // processing day falls from 8h to 6h and the target rises by 2h, leaving 1h for later
            // days.
            orginalScheduledTime.CellValue.Value -= scheduleToIncrease;
            scheduleToReduceCell.CellValue.Value += scheduleToIncrease;
        }
        
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            // Free days, returned free days and days without a qualifying contract do not lend
            // schedule.
            if (dayData.DayType.IsFreeDayType() || dayData.DayType.IsReturnedFreeDay())
                return false;

            var contract = _contractReader.FindActiveContract(dayData.DayDate);
            if (contract == null || contract.Type == DataAccess.Entities.DriverContractEntity.ContractType.CivilLawAgreement
                || contract.Type == DataAccess.Entities.DriverContractEntity.ContractType.SelfEmployment 
                || contract.Type == DataAccess.Entities.DriverContractEntity.ContractType.UmowaOProwadzenieDzialalnosci 
                || contract.Type.IsCivilLawAgreementOrSelfEmployment())
                return false;

            return true;
        }

        /// <summary>
        /// A target day's schedule may change only if it is not a free or Np day and its planned
        /// time is above zero and below its maximum.
        /// </summary>
        private bool CanChangeDaySchedule(TimesheetDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayType.IsFreeDayType() || dayData.DayType == Containers.Driver.DriverDayType.Np)
            {
                return false;
            }

            var plannedCellEvent = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();

            if (plannedCellEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value >= dayData.MaxScheduledWorkTime
                || plannedCellEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value == TimeSpan.Zero)
            {
                return false;
            }

            return true;
        }
    }
}
