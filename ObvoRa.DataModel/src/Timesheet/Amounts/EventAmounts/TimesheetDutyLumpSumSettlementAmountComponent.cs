/*
 * A fixed lump-sum duty settlement row for a date range. The label shows the start and end dates.
 * The amount is held in a single duty rate with a zero initial duration. The row sorts at index
 * 98.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetDutyLumpSumSettlementAmountComponent : TimesheetAmountComponentBase
    {
        private readonly DateTime _periodStartDate;
        private readonly DateTime _periodEndDate;

        /// <summary>
        /// The Fixed unit and TimeSpan.Zero mean the amount is taken as given, not scaled by time.
        /// </summary>
        public TimesheetDutyLumpSumSettlementAmountComponent(DateTime periodStartDate, DateTime periodEndDate, decimal amount)
            : base(new List<ITimesheetRate> {CreateRate(amount)}, TimesheetAmountCalculationUnitType.Fixed, TimeSpan.Zero)
        {
            _periodStartDate = periodStartDate;
            _periodEndDate = periodEndDate;
        }

        /// <summary>
        /// Both dates are formatted as two-digit day, two-digit month and four-digit year with
        /// dashes, whatever the culture's date pattern. The resource string must hold two format
        /// placeholders.
        /// </summary>
        public override string EventName => string.Format(Localization.Properties.Resources.TimesheetDutyLumpSumSettlementAmountComponent,
            _periodStartDate.ToString("dd-MM-yyyy"), _periodEndDate.ToString("dd-MM-yyyy"));

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.DutyLumpSumSettlementComponent;

        public override int OrderIndex => 98;

        private static ITimesheetRate CreateRate(decimal amount)
        {
            return new TimesheetDutyRate(amount);
        }
    }
}
