/*
 * An hour-based addition for 50% overtime with no date. Its single rate is a
 * fifty-percent-from-amount rate on the working-hour rate of the given TimesheetAmounts, and it
 * feeds the overtime summary. The rates-based constructor rebuilds it with a given unit and
 * initial duration.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionForOvertime50AmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetAdditionForOvertime50AmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration) : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// A rate built here reads from the TimesheetAmounts passed in, so those amounts must
        /// already hold the working-hour rate they use.
        /// </summary>
        public TimesheetAdditionForOvertime50AmountComponent(TimesheetAmounts amounts) : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override string EventName => Localization.Properties.Resources.TimesheetAdditionForOvertime50AmountName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.AdditionForOvertime50;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            return new TimesheetFiftyPercentFromAmount(amounts, TimesheetRateType.WorkingHourRate);
        }
    }
}
