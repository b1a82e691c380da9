/*
 * Builds the pay line for the all-rates lump sum. The DriverLumpSumRates constructor wraps
 * AllRates in a constant rate and uses the Fixed unit. The base Amount is then the rate sum
 * rounded to the cent, and whatever Duration holds has no effect.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    /// <summary>
    /// Flat monthly lump sum covering all rates, charged once whatever the Duration.
    /// </summary>
    public class TimesheetLumpSumAllRatesAmountComponent : TimesheetAmountComponentBase
    {
        /// <summary>
        /// Rebuilds a component from stored rates and takes the unit as given. A unit other than
        /// Fixed or Amount would make the base multiply the rates by Duration instead of charging
        /// them once.
        /// </summary>
        public TimesheetLumpSumAllRatesAmountComponent(IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// Duration stays at its default of zero here, which is harmless because the Fixed unit
        /// never reads it.
        /// </summary>
        public TimesheetLumpSumAllRatesAmountComponent(DriverLumpSumRates lumpSumRates)
            : base(CreateRate(lumpSumRates), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => Resources.TimesheetAmountsEventLumpSumAllRates;

        public override TimesheetAmountComponentType AmountComponentType =>
            TimesheetAmountComponentType.LumpSumAllRates;

        /// <summary>
        /// This line shares OrderIndex 1 with the duty, Duty50, Duty100 and lump-sum night
        /// components, in place of the base default of 100.
        /// </summary>
        public override int OrderIndex => 1;

        /// <summary>
        /// Because this method is public and static, a caller can build the all-rates constant rate
        /// without creating the component.
        /// </summary>
        public static ITimesheetRate CreateRate(DriverLumpSumRates lumpSumRates)
        {
            // AllRates must have a value; if it is null, reading Value throws
            // InvalidOperationException.
            return new TimesheetConstRate(lumpSumRates.AllRates.Value);
        }
    }
}
