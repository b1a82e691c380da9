/*
 * An hour-based addition for 100% overtime with no date. Its single rate is a 100%-from-amount
 * rate built on the working-hour rate of the given TimesheetAmounts, and it is one of the inputs
 * the overtime summary adds. The other constructor restores a component from explicit rates, unit
 * and initial duration.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionForOvertime100AmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetAdditionForOvertime100AmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration) : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// The unit is Hours, so the result depends on the rate and the duration recorded on the
        /// component, not on a fixed sum.
        /// </summary>
        public TimesheetAdditionForOvertime100AmountComponent(TimesheetAmounts amounts) : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override string EventName => Localization.Properties.Resources.TimesheetAdditionForOvertime100AmountName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.AdditionForOvertime100;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            return new TimesheetOneHundredPercentFromAmount(amounts, TimesheetRateType.WorkingHourRate);
        }
    }
}
