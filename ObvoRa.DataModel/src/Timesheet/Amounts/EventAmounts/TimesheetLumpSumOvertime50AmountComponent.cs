/*
 * Defines a lump-sum variant of TimesheetOvertime50WithAdditionAmountComponent that keeps all of
 * the base calculation and overrides only the event name and component type. OrderIndex is not
 * overridden, so ordering comes from the base class.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumOvertime50AmountComponent : TimesheetOvertime50WithAdditionAmountComponent
    {
        /// <summary>
        /// Passes rates, calculation unit and starting duration to the base as given.
        /// </summary>
        public TimesheetLumpSumOvertime50AmountComponent(IEnumerable<ITimesheetRate> rates, 
                                                         TimesheetAmountCalculationUnitType calculationUnit, 
                                                         TimeSpan initialDuration) 
                                                         : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Builds the component from existing amounts and a timesheet configuration, with the base
        /// doing all of the setup.
        /// </summary>
        public TimesheetLumpSumOvertime50AmountComponent(TimesheetAmounts amounts, 
                                                         TimesheetConfiguration configuration) 
                                                         : base(amounts, configuration)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumOvertime50;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.LumpSumOvertime50;
    }
}
