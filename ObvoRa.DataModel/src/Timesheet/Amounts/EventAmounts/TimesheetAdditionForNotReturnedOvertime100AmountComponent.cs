/*
 * An hour-based addition for not-returned 100% overtime, tied to a month through the dated base
 * class. It shares its display name with the ordinary 100% addition. The first constructor
 * rebuilds a component from given rates, unit and initial duration. The second derives a single
 * 100%-from-amount rate on the working-hour rate of the given TimesheetAmounts.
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
    public class TimesheetAdditionForNotReturnedOvertime100AmountComponent : TimesheetAmountComponentWithDateBase
    {
        public TimesheetAdditionForNotReturnedOvertime100AmountComponent(DateTime month, IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(month, rates, calculationUnit, initialDuration)
        {
        }

        public TimesheetAdditionForNotReturnedOvertime100AmountComponent(DateTime month, TimesheetAmounts amounts, DriverContract contract)
            : base(month, CreateRate(amounts), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        /// <summary>
        /// The resource is the same one TimesheetAdditionForOvertime100AmountComponent uses, so
        /// both rows show the same label. Only AmountComponentType tells them apart.
        /// </summary>
        public override string ComponentEventName => Localization.Properties.Resources.TimesheetAdditionForOvertime100AmountName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.AdditionForNotReturnedOvertime100;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            return new TimesheetOneHundredPercentFromAmount(amounts, TimesheetRateType.WorkingHourRate);
        }
    }
}
