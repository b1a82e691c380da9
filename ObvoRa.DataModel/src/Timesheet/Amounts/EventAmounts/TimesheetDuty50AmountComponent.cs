/*
 * Prices duty time from the contract's Duty50Rate. TimesheetRatesFactory turns that rate into one
 * working-hour rate, and the base class multiplies it by Duration in hours. It reports OrderIndex
 * 1 rather than the base default of 100.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetDuty50AmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetDuty50AmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// The rate is built by a static helper because it must exist before the base constructor
        /// runs. Duration starts at zero, so the amount stays zero until hours are assigned.
        /// </summary>
        public TimesheetDuty50AmountComponent(TimesheetAmounts amounts, DriverContract contract) 
            : base(CreateRate(amounts, contract, TimesheetAmountCalculationUnitType.Hours), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventDuty50;
        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.Duty50;
        public override int OrderIndex => 1;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, DriverContract activeContract, TimesheetAmountCalculationUnitType calculationUnit)
        {
            var rate = TimesheetRatesFactory.GetRateForConfiguration(activeContract.AdditionalRates.Duty50Rate, amounts, TimesheetRateType.WorkingHourRate, calculationUnit);
            return rate;
        }
    }
}
