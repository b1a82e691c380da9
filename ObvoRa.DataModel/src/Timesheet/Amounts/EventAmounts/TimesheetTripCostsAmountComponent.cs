/*
 * A fixed trip-costs row, sorting at index 8, that carries a given amount as a constant rate. It
 * can also be rebuilt from explicit rates, a unit and an initial duration.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetTripCostsAmountComponent : TimesheetAmountComponentBase
    {
        public TimesheetTripCostsAmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration) : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// The amount goes in unchanged as a single constant rate with the Fixed unit, so no
        /// time-based scaling applies.
        /// </summary>
        public TimesheetTripCostsAmountComponent(decimal amount) : base(CreateRate(amount), TimesheetAmountCalculationUnitType.Fixed)
        {
        }

        public override string EventName => Localization.Properties.Resources.TimesheetTripCostsAmountComponentEventName;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.TripCosts;

        public override int OrderIndex => 8;

        private static ITimesheetRate CreateRate(decimal amount)
        {
            return new TimesheetConstRate(amount);
        }
    }
}
