/*
 * An hour-based addition for not-returned 50% overtime, dated to a month. It mirrors the 100%
 * variant but uses a fifty-percent-from-amount rate. One constructor restores from rates, unit and
 * initial duration. The other derives the rate from the working-hour rate in TimesheetAmounts.
 * OvertimeSummaryAmountComponent sums these across all dates.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetAdditionForNotReturnedOvertime50AmountComponent : TimesheetAmountComponentWithDateBase
    {
        public TimesheetAdditionForNotReturnedOvertime50AmountComponent(DateTime month, IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(month, rates, calculationUnit, initialDuration)
        {
        }

        public TimesheetAdditionForNotReturnedOvertime50AmountComponent(DateTime month, TimesheetAmounts amounts)
            : base(month, CreateRate(amounts), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        /// <summary>
        /// This reuses the ordinary 50% addition label. The component type enum is what separates
        /// it in calculations and lookups.
        /// </summary>
        public override string ComponentEventName => Localization.Properties.Resources.TimesheetAdditionForOvertime50AmountName;


        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.AdditionForNotReturnedOvertime50;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            return new TimesheetFiftyPercentFromAmount(amounts, TimesheetRateType.WorkingHourRate);
        }
    }
}
