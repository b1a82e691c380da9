/*
 * An EU work payment line with OrderIndex 1. It is built either from given rates, unit and
 * duration, or from a single decimal that becomes a constant rate counted as an Amount.
 */
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetEuWorkToPayAmountComponent : TimesheetAmountComponentBase
    {
        public override string EventName
        {
            get { return Resources.TimesheetEuWorkToPayAmountComponent; }
        }

        public override TimesheetAmountComponentType AmountComponentType { get { return TimesheetAmountComponentType.EuWorkToPay; } }

        public override int OrderIndex => 1;

        #region Constructors

        public TimesheetEuWorkToPayAmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, System.TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// The amount is wrapped unchanged in a TimesheetConstRate; zero or negative values pass
        /// through without checks.
        /// </summary>
        public TimesheetEuWorkToPayAmountComponent(decimal amountToPay)
            : base(CreateRate(amountToPay), TimesheetAmountCalculationUnitType.Amount)
        {
        }

        #endregion

        private static ITimesheetRate CreateRate(decimal amountToPay) 
            => new TimesheetConstRate(amountToPay);
    }
}
