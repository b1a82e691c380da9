/*
 * Defines a lump-sum variant of TimesheetDuty50AmountComponent that keeps the base calculation and
 * overrides only the localized event name, the component type tag and the order index.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumDuty50AmountComponent : TimesheetDuty50AmountComponent
    {
        /// <summary>
        /// Forwards rates, calculation unit and starting duration straight to the base, so results
        /// match the plain Duty50 component for the same inputs.
        /// </summary>
        public TimesheetLumpSumDuty50AmountComponent(IEnumerable<ITimesheetRate> rates, 
                                                     TimesheetAmountCalculationUnitType calculationUnit, 
                                                     TimeSpan initialDuration) 
                                                     : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Alternative construction from saved amounts plus a driver contract, handled entirely by
        /// the base.
        /// </summary>
        public TimesheetLumpSumDuty50AmountComponent(TimesheetAmounts amounts, 
                                                     DataModel.Containers.Driver.DriverContract contract) 
                                                     : base(amounts, contract)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumDuty50;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.LumpSumDuty50;

        /// <summary>
        /// Same order index 1 as the lump-sum Duty100 component.
        /// </summary>
        public override int OrderIndex => 1;
    }
}
