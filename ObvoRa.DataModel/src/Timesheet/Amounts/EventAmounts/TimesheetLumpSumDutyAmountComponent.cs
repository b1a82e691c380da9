/*
 * Builds the pay line for the on-duty lump sum. It is set up like the all-rates lump sum but reads
 * DriverLumpSumRates.DutyRate instead. With the Fixed unit, Amount is the rate sum rounded to the
 * cent and Duration is ignored.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    /// <summary>
    /// Flat lump sum for on-duty time only, charged once whatever the Duration.
    /// </summary>
    public class TimesheetLumpSumDutyAmountComponent : TimesheetAmountComponentBase
    {
        /// <summary>
        /// This constructor rebuilds a component from existing rates and a duration. The base
        /// chooses the formula from the unit passed here, not from this class.
        /// </summary>
        public TimesheetLumpSumDutyAmountComponent(IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Duration keeps its default of zero here, which does not matter for the Fixed unit.
        /// </summary>
        public TimesheetLumpSumDutyAmountComponent(DriverLumpSumRates lumpSumRates)
            : base(CreateRate(lumpSumRates), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumDuty;

        /// <summary>
        /// LumpSumDuty marks this line's kind. That keeps it apart from the all-rates and overtime
        /// lump sums, which are all computed by the same Fixed formula.
        /// </summary>
        public override TimesheetAmountComponentType AmountComponentType =>
            TimesheetAmountComponentType.LumpSumDuty;

        public override int OrderIndex => 1;

        /// <summary>
        /// Because this method is public and static, callers can build the duty rate on its own.
        /// </summary>
        public static ITimesheetRate CreateRate(DriverLumpSumRates lumpSumRates)
        {
            // DutyRate must have a value; if it is null, reading Value throws
            // InvalidOperationException.
            return new TimesheetConstRate(lumpSumRates.DutyRate.Value);
        }
    }
}
