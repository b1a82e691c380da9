/*
 * Moves planned scheduled hours away from a day where the driver worked less than planned and onto
 * other days where work went over the plan. Work counts duty 100 and, when configured, duty 50.
 * Days that are free, returned free days, or covered by no contract or by certain contract types
 * are skipped, and nothing happens when the configuration uses a fixed schedule. For each part
 * returned by GetPartsToCalculate, the days of that part are walked in date order. Any hours taken
 * from the current day's planned cell are added to the schedule cell of an over-worked day.
 */
using System;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    public class TimesheetWeekOvertimeReducer : TimesheetDayBasedCalculatorBase
    {
        /// <summary>
        /// Supplies contracts for the day-level filter and the main contract used to limit which
        /// target days may receive hours.
        /// </summary>
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetWeekOvertimeReducer(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetConfiguration configuration)
        {
            // With UseSchedule the planned schedule is left as it is, so no hours are shifted.
            if (configuration.ScheduleMode == TimesheetScheduleMode.UseSchedule) return;

            foreach (var partToReduce in GetPartsToCalculate(timesheetPart.Timesheet, configuration))
            {
                ReduceWeekOvertimeForTimesheetPartInDay(dayData, timesheetPart, partToReduce, configuration);
            }
        }

        private void ReduceWeekOvertimeForTimesheetPartInDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart,
            TimesheetPartModel partToReduce, TimesheetConfiguration configuration)
        {
            // The main contract is looked up here, while ShouldProcessDay checks only for an
            // active contract of any kind. Without a main contract, this part receives nothing.
            var driverContract = _contractReader.FindActiveMainContract(dayData.DayDate.Date);
            if (driverContract == null) return;
            var plannedScheduledWorkTimeEvent =
                partToReduce.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var workTimeEvent = partToReduce.GetEvent<WorkTimeTimesheetEvent>();
            // Cells are taken in date order, so earlier over-worked days get the freed hours
            // first.
            foreach (var scheduleEvent in plannedScheduledWorkTimeEvent.TimesheetDateToValue.Values
                .OrderBy(x => x.DaySettings.DayDate))
            {
                // Positive when the driver worked more than planned on that date. For example, 10h
                // of work against 8h planned gives 2h, the most that date can take.
                var workDuration = workTimeEvent.TimesheetDateToValue[scheduleEvent.DaySettings.DayDate]
                                       .CellValue.Value -
                                   scheduleEvent.CellValue.Value;
                if (workDuration <= TimeSpan.Zero) continue;
                // A date outside the main contract's dates cannot receive hours.
                if (!driverContract.CheckContractDatesForDay(scheduleEvent.DaySettings.DayDate)) continue;
                if (!CanChangeDaySchedule(scheduleEvent.DaySettings, partToReduce)) continue;
                // The current day's planned cell is reduced in place, so each later call in this
                // loop sees a smaller shortfall. Across all target dates, the hours moved add up
                // to no more than the first shortfall.
                ReduceWeekOvertime(dayData, timesheetPart, partToReduce, scheduleEvent, workDuration, configuration);
            }
        }

        /// <summary>
        /// The hours to move start as the current day's shortfall, passed through RoundToFloor.
        /// They are then capped by the target's rounded excess and by the target's room below
        /// MaxScheduledWorkTime. Example: 8h planned and 5h worked gives 3h; a 2h excess lowers
        /// this to 2h; if the target holds 8h of a 10h maximum, 2h fits. The current day ends at 6h
        /// planned and the target at 10h.
        /// </summary>
        private void ReduceWeekOvertime(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetPartModel partToReduce,
            ITimesheetCell<TimeSpan> scheduleToReduceCell, TimeSpan valueToReduce, TimesheetConfiguration configuration)
        {
            var plannedScheduledWorkTimeEvent =
                timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var workTimeEvent = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            var duty50Event = timesheetPart.GetEvent<Duty50TimesheetEvent>();
            var duty100Event = timesheetPart.GetEvent<Duty100TimesheetEvent>();

            var workAndDutyTime =
                workTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value +
                duty100Event.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            if (configuration.Duty50ToWorkTime)
            {
                workAndDutyTime += duty50Event.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }

            var plannedTimeCell = plannedScheduledWorkTimeEvent.TimesheetDateToValue[dayData.DayDate];
            var numberOfHoursToReduce = (plannedTimeCell.CellValue.Value - workAndDutyTime)
                .RoundToFloor(configuration.PlannedHoursRounding);
            // Nothing moves when there is no shortfall. A day with no work or duty at all gives up
            // hours only when UseScheduleFromEmptyDays is set.
            if (numberOfHoursToReduce <= TimeSpan.Zero ||
                (workAndDutyTime <= TimeSpan.Zero && !configuration.UseScheduleFromEmptyDays)) return;
            if (numberOfHoursToReduce > valueToReduce.RoundTo(configuration.PlannedHoursRounding))
                numberOfHoursToReduce = valueToReduce.RoundTo(configuration.PlannedHoursRounding);
            if (scheduleToReduceCell.CellValue.Value + numberOfHoursToReduce >
                scheduleToReduceCell.DaySettings.MaxScheduledWorkTime)
                numberOfHoursToReduce = scheduleToReduceCell.DaySettings.MaxScheduledWorkTime -
                                        scheduleToReduceCell.CellValue.Value;
            // The same amount leaves one cell and enters the other, so the total planned time
            // across the two days stays the same.
            plannedTimeCell.CellValue.Value -= numberOfHoursToReduce;
            scheduleToReduceCell.CellValue.Value += numberOfHoursToReduce;
        }

        /// <summary>
        /// Excludes free days, returned free days, days without an active contract, and days under
        /// the listed contract types, including Part.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            if (dayData.DayType.IsFreeDayType() || dayData.DayType.IsReturnedFreeDay())
            {
                return false;
            }

            var driverContract = _contractReader.FindActiveContract(dayData.DayDate);
            if (driverContract == null ||
                driverContract.Type == DriverContractEntity.ContractType.CivilLawAgreementCandP ||
                driverContract.Type == DriverContractEntity.ContractType.CivilLawAgreementWorkTask ||
                driverContract.Type == DriverContractEntity.ContractType.Part ||
                driverContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A target day is usable only if it is not free and not Np, already has some planned time,
        /// and is still below its MaxScheduledWorkTime. Days with zero planned time never receive
        /// hours here.
        /// </summary>
        private bool CanChangeDaySchedule(TimesheetDaySettings dayData,
            TimesheetPartModel timesheetPart)
        {
            if (dayData.DayType.IsFreeDayType() || dayData.DayType == DriverDayType.Np) return false;
            var plannedScheduledWorkTimeEvent =
                timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            if (plannedScheduledWorkTimeEvent.TimesheetDateToValue[dayData.DayDate].CellValue.Value >=
                dayData.MaxScheduledWorkTime || plannedScheduledWorkTimeEvent.TimesheetDateToValue[dayData.DayDate]
                                                 .CellValue.Value == TimeSpan.Zero) return false;
            return true;
        }
    }
}
