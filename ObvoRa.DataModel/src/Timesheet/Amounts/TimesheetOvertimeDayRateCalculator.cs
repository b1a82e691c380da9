/*
 * Adds the overtime-related amounts for one day cell of a timesheet part to the month's amount
 * collections. Calculate finds the contract active on the cell's date and skips the day if there
 * is none or if it is a civil-law or self-employment contract. Otherwise three steps run in order:
 * work over the plan, 50% and 100% overtime with their additions, and deductions for free time
 * taken for overtime or duty. Each step reads that day's TimeSpan values from the part's events
 * and adds durations to components taken through GetOrCreate, so calls for different days add up
 * in the same components.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Models.Drivers.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetOvertimeDayRateCalculator : ITimesheetDayRateCalculator
    {
        private readonly TimesheetConfiguration _configuration;
        private readonly IDriverContractReaderModel _contractReader;
        private readonly TimesheetPartModel _timesheetPart;

        public TimesheetOvertimeDayRateCalculator(TimesheetPartModel timesheetPart, TimesheetConfiguration configuration, IDriverContractReaderModel contractReader)
        {
            _timesheetPart = timesheetPart;
            _contractReader = contractReader;
            _configuration = configuration;
        }

        public void Calculate(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell)
        {
            var activeContract = _contractReader.FindActiveContract(currentCell.DaySettings.DayDate);
            if (activeContract == null || activeContract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return;
            }

            AddAmountsForWorkOverPlan(currentMonthAmounts, currentCell, activeContract);
            AddAmountsForOvertime(currentMonthAmounts, currentCell);
            AddAmountsForFreeTimeForOvertime(currentMonthAmounts, currentCell);
        }

        private void AddAmountsForWorkOverPlan(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell, DriverContract activeContract)
        {
            // A worked holiday whose returned free day falls in the same month, compared by month
            // number only, adds no over-plan time.
            var holildayWorkTimeTimesheetEvent = _timesheetPart.GetEvent<HolildayWorkTimeTimesheetEvent>();
            if (holildayWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate.ContainsKey(currentCell.DaySettings.DayDate))
            {
                if (holildayWorkTimeTimesheetEvent.HolidayDateToReturnedFreeDayDate[currentCell.DaySettings.DayDate].ReturnedFreeDayDate.Month == currentCell.DaySettings.DayDate.Month)
                {
                    return;
                }
            }

            var overtimeEvent = _timesheetPart.GetEvent<OvertimeTimesheetEvent>();
            var returnedOvertimeTimesheetEvent = _timesheetPart.GetEvent<ReturnedOvertimeTimesheetEvent>();
            var actualScheduledEvent = _timesheetPart.GetEvent<ActualScheduledWorkTimeTimesheetEvent>();
            var workTimeEvent = _timesheetPart.GetEvent<WorkTimeTimesheetEvent>();
            var freeTimeForOvertimeTimesheetEvent = _timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeForDutyTimesheetEvent = _timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();

            // Over-plan time is worked time minus everything already counted elsewhere: overtime,
            // returned overtime, actual scheduled time, and free time for overtime and for duty.
            // For example, 10h worked, 1h overtime and 8h scheduled, with the rest zero, gives 1h.
            var durationOverPlan = workTimeEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value 
                - overtimeEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value 
                - returnedOvertimeTimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value
                - actualScheduledEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value
                - freeTimeForOvertimeTimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value
                - freeTimeForDutyTimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;

            // Zero or negative results are skipped except for B2bNoLimits contracts, where even a
            // negative value is added and lowers the total duration.
            if (durationOverPlan <= TimeSpan.Zero && activeContract.Type != DriverContractEntity.ContractType.B2bNoLimits)
            {
                return;
            }

            // The component is created only on first use, so later days add to the same one.
            var overPlanAmount = currentMonthAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetOverPlanAmountComponent(currentMonthAmounts, _configuration));
            overPlanAmount.Duration += durationOverPlan;
        }

        private void AddAmountsForOvertime(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell)
        {
            var overtime50 = _timesheetPart.GetEvent<Overtime50TimesheetChildEvent>();
            var overtime100 = _timesheetPart.GetEvent<Overtime100TimesheetChildEvent>();
            var returnedOvertime50 = _timesheetPart.GetEvent<ReturnedOvertime50TimesheetEvent>();
            var returnedOvertime100 = _timesheetPart.GetEvent<ReturnedOvertime100TimesheetEvent>();

            var overtime50Value = overtime50.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
            var overtime100Value = overtime100.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
            var returnedOvertime50Value = returnedOvertime50.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
            var returnedOvertime100Value = returnedOvertime100.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;

            // When all four values are zero, no overtime components are created for the day.
            if (overtime50Value == TimeSpan.Zero && overtime100Value == TimeSpan.Zero
                && returnedOvertime50Value == TimeSpan.Zero && returnedOvertime100Value == TimeSpan.Zero)
            {
                return;
            }

            var overtime50Amount = currentMonthAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetOvertime50AmountComponent(currentMonthAmounts, _configuration));
            var overtime100Amount = currentMonthAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetOvertime100AmountComponent(currentMonthAmounts, _configuration));
            var additionForOvertime50 = currentMonthAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetAdditionForOvertime50AmountComponent(currentMonthAmounts));
            var additionForOvertime100 = currentMonthAmounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new TimesheetAdditionForOvertime100AmountComponent(currentMonthAmounts));

            // The base overtime durations include returned overtime, while the additions count
            // only the overtime itself.
            overtime50Amount.Duration += overtime50Value + returnedOvertime50Value;
            overtime100Amount.Duration += overtime100Value + returnedOvertime100Value;
            // An addition counts only on days where that overtime is not postponed. For example,
            // 2h of 50% overtime plus 1h returned adds 3h to the base and 2h to the addition, or
            // 0h to the addition if the day is postponed.
            if (!overtime50.OvertimeDetails.IsOvertimePostponedForDay(currentCell.DaySettings.DayDate))
            {
                additionForOvertime50.Duration += overtime50Value;
            }

            if (!overtime100.OvertimeDetails.IsOvertimePostponedForDay(currentCell.DaySettings.DayDate))
            {
                additionForOvertime100.Duration += overtime100Value;
            }
        }

        private void AddAmountsForFreeTimeForOvertime(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell)
        {
            var freeTimeForOvertimeTimesheetEvent = _timesheetPart.GetEvent<FreeTimeForOvertimeTimesheetEvent>();
            var freeTimeForDutyTimesheetEvent = _timesheetPart.GetEvent<FreeTimeForDutyTimesheetEvent>();

            var value = freeTimeForOvertimeTimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
            var valueDuty = freeTimeForDutyTimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;

            // Without this setting no deductions are made, and the values read above have no
            // effect.
            if (!_configuration.AddDeductionForOvertimeAtRequest)
            {
                return;
            }

            // Uses the month's working-days hour rate when it exists, and the period hour rate
            // otherwise; the fixed rate is built with divider 2 and quantity amounts enabled.
            var selectedRate = currentMonthAmounts.MonthWorkingDaysHourRate?.HourRate ?? currentMonthAmounts.PeriodHourRate.HourRate;
            var rate = new TimesheetFixedRate(selectedRate, withQuantityAmounts: true, divider: 2);
            // Free time for duty is deducted under the Xd day type whatever the cell's own day
            // type is.
            if (valueDuty > TimeSpan.Zero)
            {
                var amounts = currentMonthAmounts.Deductions.GetOrCreateAmountsDeduction(DriverDayType.Xd, rate, TimesheetAmountCalculationUnitType.PassedHours);
                amounts.Duration += valueDuty;

            }

            // Free time for overtime is deducted only on Xw days, under the cell's day type.
            if (value == TimeSpan.Zero || currentCell.DaySettings.DayType != DriverDayType.Xw)
            {
                return;
            }

            var workableTimeDeduction = currentMonthAmounts.Deductions.GetOrCreateAmountsDeduction(currentCell.DaySettings.DayType, rate, TimesheetAmountCalculationUnitType.PassedHours);
            workableTimeDeduction.Duration += freeTimeForOvertimeTimesheetEvent.TimesheetDateToValue[currentCell.DaySettings.DayDate].CellValue.Value;
        }
    }
}
