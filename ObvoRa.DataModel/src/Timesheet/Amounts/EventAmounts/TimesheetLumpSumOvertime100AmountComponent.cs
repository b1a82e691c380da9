/*
 * Defines a lump-sum variant of TimesheetOvertime100WithAdditionAmountComponent that reuses the
 * base calculation and changes only the event name and component type tag. Unlike the lump-sum
 * duty components, it does not override OrderIndex, so it keeps whatever order the base gives.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumOvertime100AmountComponent : TimesheetOvertime100WithAdditionAmountComponent
    {
        /// <summary>
        /// Hands rates, calculation unit and starting duration to the base without change.
        /// </summary>
        public TimesheetLumpSumOvertime100AmountComponent(IEnumerable<ITimesheetRate> rates, 
                                                          TimesheetAmountCalculationUnitType calculationUnit, 
                                                          TimeSpan initialDuration) 
                                                          : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Takes a timesheet configuration where the duty variants take a driver contract; both
        /// arguments go to the base unchanged.
        /// </summary>
        public TimesheetLumpSumOvertime100AmountComponent(TimesheetAmounts amounts, 
                                                          TimesheetConfiguration configuration) 
                                                          : base(amounts, configuration)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumOvertime100;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.LumpSumOvertime100;
    }
}
