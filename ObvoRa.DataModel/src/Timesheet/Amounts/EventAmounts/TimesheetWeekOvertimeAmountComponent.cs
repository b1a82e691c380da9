/*
 * Prices weekly overtime with one TimesheetOneHundredPercentFromAmount rate taken from the
 * timesheet amounts. The base Hours branch multiplies that rate by Duration in hours. It overrides
 * the short name with its own resource string, and its order index keeps the base default of 100.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetWeekOvertimeAmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetWeekOvertimeAmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Duration is not set here, so the component is worth zero until hours are assigned.
        /// </summary>
        public TimesheetWeekOvertimeAmountComponent(TimesheetAmounts amounts) : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventWeekOvertime;
        public override string EventShortName => Resources.TimesheetAmountsEventWeekOvertimeShortName;
        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.WeekOvertime;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            return new TimesheetOneHundredPercentFromAmount(amounts, TimesheetRateType.WorkingHourRate);
        }
    }
}
