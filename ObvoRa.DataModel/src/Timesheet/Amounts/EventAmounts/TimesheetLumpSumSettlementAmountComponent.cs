/*
 * A fixed lump-sum settlement row for a date range. Its label carries the formatted start and end
 * dates, and it sorts at index 101. Its rates depend on whether an all-rates lump sum was given:
 * if so, it replaces the separate overtime and night-work lump sums.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumSettlementAmountComponent : TimesheetAmountComponentBase
    {
        private readonly DateTime _periodStartDate;
        private readonly DateTime _periodEndDate;

        public TimesheetLumpSumSettlementAmountComponent(DateTime periodStartDate, DateTime periodEndDate, decimal allRates, decimal overhours, decimal nightWork)
            : base(CreateRates(allRates, overhours, nightWork), TimesheetAmountCalculationUnitType.Fixed, TimeSpan.Zero)
        {
            _periodStartDate = periodStartDate;
            _periodEndDate = periodEndDate;
        }

        public override string EventName => string.Format(Localization.Properties.Resources.TimesheetLumpSumSettlementAmountComponent,
            _periodStartDate.ToString("dd-MM-yyyy"), _periodEndDate.ToString("dd-MM-yyyy"));

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.LumpSumSettlementComponent;

        public override int OrderIndex => 101;

        /// <summary>
        /// The iterator is lazy and runs when the base consumes it. A positive allRates yields only
        /// the all-rates rate, so overhours and nightWork are ignored. For example, (500, 200, 50)
        /// gives one rate of 500. Zero or negative allRates yields both the overtime and night
        /// rates, even when they are zero. For example, (0, 200, 50) gives 200 and 50.
        /// </summary>
        private static IEnumerable<ITimesheetRate> CreateRates(decimal allRates, decimal overhours, decimal nightWork)
        {
            if (allRates > 0.0M) yield return new TimesheetAllRatesRate(allRates);
            else
            {
                yield return new TimesheetOvertimeRate(overhours);
                yield return new TimesheetNightWorkRate(nightWork);
            }
        }
    }
}
