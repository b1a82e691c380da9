/*
 * Moves planned time from days worked short of their plan onto days that carry overtime, lowering
 * that overtime by the amount moved. For each qualifying day, every part to calculate is scanned.
 * Its cells of the reduced event type are visited from largest to smallest, and each positive cell
 * inside the main contract's dates with at least one rounding step already planned triggers a
 * transfer. Each transfer lowers the short day's planned cell, so later cells see a smaller
 * shortfall. Nothing happens in schedule mode.
 */
namespace ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions
{
    using System;
    using System.Linq;
    using Configuration;
    using DataAccess.Entities;
    using Containers.Driver;
    using Extensions;
    using Interfaces;
    using Models;
    using ObvoRa.DataModel.Models.Drivers.Interfaces;
    using TimesheetEvents;

    public class TimesheetOvertimeReducer<TEventToReduceType> : TimesheetDayBasedCalculatorBase where TEventToReduceType : ITimesheetEventWithValues<TimeSpan>
    {
        private readonly IDriverContractReaderModel _contractReader;

        public TimesheetOvertimeReducer(IDriverContractReaderModel contractReader)
        {
            _contractReader = contractReader;
        }

        /// <summary>
        /// Free, returned free and Np days are skipped. So are days without an active contract or
        /// with an UpDataorder, UpTradeDiploma, UzNoTimesheet, civil-law or self-employment
        /// contract.
        /// </summary>
        protected override bool ShouldProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart)
        {
            if (dayData.DayType.IsFreeDayType() || dayData.DayType.IsReturnedFreeDay() || dayData.DayType == DriverDayType.Np)
            {
                return false;
            }

            var contract = this._contractReader.FindActiveContract(dayData.DayDate);
            if (contract == null || contract.Type == DriverContractEntity.ContractType.UpDataorder || contract.Type == DriverContractEntity.ContractType.UpTradeDiploma
                || contract.Type == DriverContractEntity.ContractType.UzNoTimesheet || contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return false;
            }

            return true;
        }

        protected override void ProcessDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart, TimesheetConfiguration configuration)
        {
            if (configuration.ScheduleMode == TimesheetScheduleMode.UseSchedule)
            {
                return;
            }

            foreach (var overtimeTimesheetPart in this.GetPartsToCalculate(timesheetPart.Timesheet, configuration)) //WYLICZ DLA ODPOWIEDNIEJ CZĘŚCI RAPORTU 
            {
                this.ReduceOvertimeForTimesheetPartInDay(dayData, timesheetPart, overtimeTimesheetPart, configuration);
            }
        }

        private void ReduceOvertimeForTimesheetPartInDay(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetPartModel overtimeTimesheetPart, TimesheetConfiguration configuration)
        {
            // The main contract is looked up for the short day; without one, no overtime is
            // touched for that day.
            var contract = this._contractReader.FindActiveMainContract(dayData.DayDate.Date);
            if (contract == null)
            {
                return;
            }

            var work = overtimeTimesheetPart.GetEvent<TEventToReduceType>();
            var overtimeEventsFroDay = work.TimesheetDateToValue.Values.OrderByDescending(value => value.CellValue.Value);
            foreach (var overtime in overtimeEventsFroDay)
            {
                if (overtime.CellValue.Value <= TimeSpan.Zero)
                {
                    continue;
                }

                if (!contract.CheckContractDatesForDay(overtime.DaySettings.DayDate))
                {
                    continue;
                }

                var plannedScheduledWorkTime = overtimeTimesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
                // Overtime dates whose planned time is below one rounding step are not used as
                // targets.
                if (plannedScheduledWorkTime.TimesheetDateToValue[overtime.DaySettings.DayDate].CellValue.Value < configuration.PlannedHoursRounding)
                {
                    continue;
                }

                this.ReduceOvertime(dayData, timesheetPart, overtimeTimesheetPart, overtime, configuration);
            }
        }

        private void ReduceOvertime(TimesheetExtendedDaySettings dayData, TimesheetPartModel timesheetPart,
            TimesheetPartModel overtimeTimesheetPart, ITimesheetCell<TimeSpan> overtime, TimesheetConfiguration configuration)
        {
            var plannedScheduledWorkTime = overtimeTimesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var plannedWorkDayHours = timesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>();
            var worksTimesheetCell = timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            var duty50TimesheetCell = timesheetPart.GetEvent<Duty50TimesheetEvent>();
            var duty100TimesheetCell = timesheetPart.GetEvent<Duty100TimesheetEvent>();
            TimeSpan overtimeValue = overtime.CellValue.Value;

            // Worked time counts work plus duty100, and adds duty50 only when Duty50ToWorkTime is
            // set.
            TimeSpan workTimeForDay = worksTimesheetCell.TimesheetDateToValue[dayData.DayDate].CellValue.Value + duty100TimesheetCell.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            if (configuration.Duty50ToWorkTime)
            {
                workTimeForDay += duty50TimesheetCell.TimesheetDateToValue[dayData.DayDate].CellValue.Value;
            }
           
            var plannedHoursForDay = plannedWorkDayHours.TimesheetDateToValue[dayData.DayDate];

            // This is the short day's shortfall, rounded down to the planned-hours step. No
            // shortfall, or an empty day while UseScheduleFromEmptyDays is off, ends the transfer.
            TimeSpan dayOvertimeValue = (plannedHoursForDay.CellValue.Value - workTimeForDay).RoundToFloor(configuration.PlannedHoursRounding);
            if (dayOvertimeValue <= TimeSpan.Zero || (workTimeForDay <= TimeSpan.Zero && !configuration.UseScheduleFromEmptyDays))
            {
                return;
            }
            
            // This is the part of the target date's planned time still under
            // DayOvertimeStartsFrom, clamped at zero; it can be filled without lowering the
            // overtime value.
            var dayWorkTimeAlreadyCalculated = TimesheetOvertimeCalculator.DayOvertimeStartsFrom - plannedScheduledWorkTime.TimesheetDateToValue[overtime.DaySettings.DayDate].CellValue.Value;
            if (dayWorkTimeAlreadyCalculated < TimeSpan.Zero)
            {
                dayWorkTimeAlreadyCalculated = TimeSpan.Zero;
            }
            // The amount moved is capped by overtime plus that gap, then again so the target's
            // planned time stays at or below MaxScheduledWorkTime.
            if (dayOvertimeValue > (overtimeValue + dayWorkTimeAlreadyCalculated).RoundTo(configuration.PlannedHoursRounding))
            {
                dayOvertimeValue = (overtimeValue + dayWorkTimeAlreadyCalculated).RoundTo(configuration.PlannedHoursRounding);
            }

            if (plannedScheduledWorkTime.TimesheetDateToValue[overtime.DaySettings.DayDate].CellValue.Value + dayOvertimeValue > overtime.DaySettings.MaxScheduledWorkTime)
            {
                dayOvertimeValue = overtime.DaySettings.MaxScheduledWorkTime - plannedScheduledWorkTime.TimesheetDateToValue[overtime.DaySettings.DayDate].CellValue.Value;
            }

           
            // Example with values already on the rounding step and no gap: 8h planned and 5h
            // worked gives 3h, which a 2h overtime caps to 2h. The short day drops to 6h, an 8h
            // target rises to 10h if the maximum allows, and the overtime falls to zero.
            plannedHoursForDay.CellValue.Value -= dayOvertimeValue;
            plannedScheduledWorkTime.TimesheetDateToValue[overtime.DaySettings.DayDate].CellValue.Value += dayOvertimeValue;

            // Only the part beyond the gap comes out of overtime.
            var overtimeDiffChange = dayOvertimeValue - dayWorkTimeAlreadyCalculated;
            if (overtimeDiffChange > TimeSpan.Zero)
            {
                overtime.CellValue.Value -= overtimeDiffChange;
                this.AfterOvertimeChangeAction(overtime, overtimeTimesheetPart);
            }
        }

        /// <summary>
        /// Runs after overtime is lowered; the base version clamps a negative result to zero, and
        /// derived classes may replace it.
        /// </summary>
        protected virtual void AfterOvertimeChangeAction(ITimesheetCell<TimeSpan> modifiedOvertime, TimesheetPartModel overtimeTimesheetPart)
        {
            if (modifiedOvertime.CellValue.Value < TimeSpan.Zero)
            {
                modifiedOvertime.CellValue.Value = TimeSpan.Zero;
            }
        }
    }
}
