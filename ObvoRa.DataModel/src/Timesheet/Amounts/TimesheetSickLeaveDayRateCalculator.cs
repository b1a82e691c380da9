/*
 * Builds a day-based sick-leave deduction for one timesheet cell at a time and adds it to the
 * month's pooled deductions. A caller can use the static IsSickDayType to decide whether a cell
 * belongs here. Calculate first checks two configuration flags, the contract type and the cell's
 * day type. It then prices a day from PeriodRate.BaseRate and finds or creates a deduction entry
 * keyed by the mapped day type, that rate and the Days unit. State lives in currentMonthAmounts,
 * so totals grow with each call across the month.
 */
using System;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// Deducts 1/30 of the base rate for each sick day, counted in days rather than hours.
    /// </summary>
    public class TimesheetSickLeaveDayRateCalculator : ITimesheetDayRateCalculator
    {
        /// <summary>
        /// Calculate reads both flags on every call, so they decide each cell individually.
        /// </summary>
        private readonly TimesheetConfiguration _timesheetConfiguration;

        public TimesheetSickLeaveDayRateCalculator(TimesheetConfiguration timesheetConfiguration)
        {
            _timesheetConfiguration = timesheetConfiguration;
        }

        /// <summary>
        /// Gives the same answer as the IsSickDayType extension, exposed as a static method so no
        /// calculator instance is needed.
        /// </summary>
        public static bool IsSickDayType(DriverDayType dayType)
        {
            if (dayType.IsSickDayType())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each call counts one day, so calling it twice for the same cell adds that day twice to
        /// the pooled entry.
        /// </summary>
        public void Calculate(TimesheetAmounts currentMonthAmounts, ITimesheetCell<TimeSpan> currentCell)
        {
            // Unpaid-leave day types are skipped here, even though they are routed to this
            // calculator as sick types.
            if (!_timesheetConfiguration.ReduceBasePaymentOnLeaves
                || _timesheetConfiguration.DontReduceComponentsOnAbsence
                || currentMonthAmounts.Contract.Type.IsCivilLawAgreementOrSelfEmployment()
                || currentCell.DaySettings.DayType.IsNotPaidLeaveDayType())
            {
                // Returning here adds nothing to the pool, so a month whose days are all skipped
                // gets no sick-leave deduction entry at all.
                return;
            }

            // Example: a base rate of 3000.00 gives 100.00 per day, rounded to 2 places.
            var dayReductionAmount = new TimesheetFixedRate(currentMonthAmounts.PeriodRate.BaseRate / 30.0m, true, 2);

            // Wo-prefixed types are mapped to their plain counterparts, so both kinds add to the
            // same deduction entry.
            var sickLeaveDeduction = currentMonthAmounts.Deductions.GetOrCreateAmountsDeduction(MapReducingScheduleSickLeave(currentCell.DaySettings.DayType), dayReductionAmount, TimesheetAmountCalculationUnitType.Days);
            // Only Days and WorkTimeDuration grow here; Duration is left untouched, unlike the
            // hourly leave calculator.
            sickLeaveDeduction.Days += 1;
            sickLeaveDeduction.WorkTimeDuration += currentCell.CellValue.Value;
        }

        /// <summary>
        /// Handles 17 Wo-prefixed types, each mapped to the type with the prefix removed. Every
        /// check tests equality against a different value, so the order of the checks does not
        /// change the result.
        /// </summary>
        private DriverDayType MapReducingScheduleSickLeave(DriverDayType typeToMap)
        {
            if (typeToMap == DriverDayType.WoC)
            {
                return DriverDayType.C;
            }

            if (typeToMap == DriverDayType.WoCn)
            {
                return DriverDayType.Cn;
            }

            if (typeToMap == DriverDayType.WoCb)
            {
                return DriverDayType.Cb;
            }

            if (typeToMap == DriverDayType.WoOo)
            {
                return DriverDayType.Oo;
            }

            if (typeToMap == DriverDayType.WoOd)
            {
                return DriverDayType.Od;
            }

            if (typeToMap == DriverDayType.WoOr)
            {
                return DriverDayType.Or;
            }

            if (typeToMap == DriverDayType.WoRb)
            {
                return DriverDayType.Rb;
            }

            if (typeToMap == DriverDayType.WoRc)
            {
                return DriverDayType.Rc;
            }

            if (typeToMap == DriverDayType.WoRw)
            {
                return DriverDayType.Rw;
            }

            if (typeToMap == DriverDayType.WoZ)
            {
                return DriverDayType.Z;
            }

            if (typeToMap == DriverDayType.WoZb)
            {
                return DriverDayType.Zb;
            }

            if (typeToMap == DriverDayType.WoZn)
            {
                return DriverDayType.Zn;
            }

            if (typeToMap == DriverDayType.WoZs)
            {
                return DriverDayType.Zs;
            }

            if (typeToMap == DriverDayType.WoZw)
            {
                return DriverDayType.Zw;
            }

            if (typeToMap == DriverDayType.WoUoj)
            {
                return DriverDayType.Uoj;
            }

            if (typeToMap == DriverDayType.WoM)
            {
                return DriverDayType.M;
            }

            if (typeToMap == DriverDayType.WoOs)
            {
                return DriverDayType.Os;
            }

            // Types with no mapping are returned unchanged.
            return typeToMap;
        }
    }
}
