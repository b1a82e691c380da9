/*
 * Prices night work in one of two ways. The contract form turns NightHoursRate into a working-hour
 * rate that is multiplied by hours. The lump-sum form turns the driver's NightRate into a constant
 * with the Fixed unit, which ignores Duration. The first constructor rebuilds a component from
 * existing rates, a unit and a duration.
 */
using System;
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetLumpSumNightWorkAmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetLumpSumNightWorkAmountComponent(IEnumerable<ITimesheetRate> rates, 
            TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration) 
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Hours form with one factory-built rate; Duration starts at zero, so the amount is zero
        /// until hours are set.
        /// </summary>
        public TimesheetLumpSumNightWorkAmountComponent(TimesheetAmounts amounts, DriverContract contract) 
            : base(CreateRate(amounts, contract, TimesheetAmountCalculationUnitType.Hours), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        /// <summary>
        /// The lump-sum NightRate is paid once for the period, since the Fixed branch never reads
        /// Duration.
        /// </summary>
        public TimesheetLumpSumNightWorkAmountComponent(DriverLumpSumRates rates) : base(CreateRate(rates), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumNightWork;
        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.LumpSumNightWork;
        public override int OrderIndex => 1;

        private static ITimesheetRate CreateRate(DriverLumpSumRates rates)
        {
            return new TimesheetConstRate(rates.NightRate.Value);
        }

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts, DriverContract activeContract, TimesheetAmountCalculationUnitType calculationUnit)
        {
            var rate = TimesheetRatesFactory.GetRateForConfiguration(activeContract.AdditionalRates.NightHoursRate, amounts, TimesheetRateType.WorkingHourRate, calculationUnit);
            return rate;
        }
    }
}
