/*
 * Defines a lump-sum variant of TimesheetDuty100AmountComponent that keeps all of the base
 * calculation and changes only the event name, component type and order index it reports.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumDuty100AmountComponent : TimesheetDuty100AmountComponent
    {
        /// <summary>
        /// Passes the rates, calculation unit and starting duration to the base unchanged; this
        /// subclass keeps no state of its own.
        /// </summary>
        public TimesheetLumpSumDuty100AmountComponent(IEnumerable<ITimesheetRate> rates, 
                                                      TimesheetAmountCalculationUnitType calculationUnit, 
                                                      TimeSpan initialDuration) 
                                                      : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Builds the component from existing timesheet amounts and a driver contract, leaving all
        /// of the work to the base constructor.
        /// </summary>
        public TimesheetLumpSumDuty100AmountComponent(TimesheetAmounts amounts, 
                                                      DataModel.Containers.Driver.DriverContract contract) 
                                                      : base(amounts, contract)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumDuty100;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.LumpSumDuty100;

        /// <summary>
        /// Fixed at 1 whatever the base returns; the lump-sum Duty50 component reports the same
        /// index.
        /// </summary>
        public override int OrderIndex => 1;

    }
}
