/*
 * Adds an hourly deduction to the month's amounts for each leave cell, but only when the
 * configuration asks for base pay to be reduced on leave; the factory selects this calculator
 * through IsLeaveDayType.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetLeaveDayRateCalculator : ITimesheetDayRateCalculator
    {
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetLeaveDayRateCalculator(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        public static bool IsLeaveDayType(DriverDayType dayType)
        {
            // Np is accepted in addition to the day types that the IsLeaveDayType extension
            // accepts.
            if (dayType.IsLeaveDayType() || dayType == DriverDayType.Np)
            {
                return true;
            }

            return false;
        }


        public void Calculate(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell)
        {
            // Nothing is deducted when leave reduction is off, when absence reduction is disabled,
            // or when the contract is a civil-law agreement or self-employment.
            if (!_timesheetConfiguration.ReduceBasePaymentOnLeaves
                || _timesheetConfiguration.DontReduceComponentsOnAbsence
                || currentMonthAmounts.Contract.Type.IsCivilLawAgreementOrSelfEmployment())
            {
                return;
            }

            var amountDeductions = currentMonthAmounts.Deductions;
           
            // The hourly rate is the period amount divided by the period's hours, rounded to 4
            // places; for example, 4000 over 160 h gives 25.0000. ForContract settlements use a
            // rate of 0.
            var hourReductionAmount = new TimesheetFixedRate(currentMonthAmounts.Contract.Settlement == DriverContractEntity.SettlementType.ForContract
                    ? 0.0m
                    : Math.Round(currentMonthAmounts.PeriodHourRate.Amount / (decimal)currentMonthAmounts.PeriodHourRate.Hours.TotalHours, 4, MidpointRounding.AwayFromZero), false, 4);

            // Each leave cell adds its hours and one day to the deduction obtained for its day
            // type and rate, so the totals build up across the month's cells.
            var hourLeaveDeduction = amountDeductions.GetOrCreateAmountsDeduction(currentCell.DaySettings.DayType, hourReductionAmount, TimesheetAmountCalculationUnitType.Hours);
            hourLeaveDeduction.Duration += currentCell.CellValue.Value;
            hourLeaveDeduction.Days += 1;
            hourLeaveDeduction.WorkTimeDuration += currentCell.CellValue.Value;
        }
    }
}
