/*
 * Defines the EU work pay component, whose value is one constant amount. One constructor builds
 * that rate from the driver's additional rates. The other takes ready-made rates, a unit and a
 * duration and passes them to the base class.
 */
using System.Collections.Generic;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    /// <summary>
    /// A fixed EU work amount taken from the driver's additional rates.
    /// </summary>
    public class TimesheetEuWorkAmountComponent : TimesheetAmountComponentBase
    {
        public override string EventName { get { return Resources.TimesheetAmountsEuWorkRate; } }

        public override TimesheetAmountComponentType AmountComponentType { get { return TimesheetAmountComponentType.EuWork; } }

        /// <summary>
        /// Shares ordering key 1 with the bonus, reward and EU work-to-pay components.
        /// </summary>
        public override int OrderIndex => 1;

        #region Constructors

        public TimesheetEuWorkAmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, System.TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// With Amount units the constant rate is the whole component value and the duration does
        /// not scale it. A driver with no EU work rate cannot use this constructor.
        /// </summary>
        public TimesheetEuWorkAmountComponent(DriverAdditionalRates additionalRates)
            : base(CreateRate(additionalRates), TimesheetAmountCalculationUnitType.Amount)
        {
        }

        #endregion

        /// <summary>
        /// Reads EuWorkRate.Value; if EuWorkRate is a nullable with no value, this throws
        /// InvalidOperationException.
        /// </summary>
        public static ITimesheetRate CreateRate(DriverAdditionalRates additionalRates)
            => new TimesheetConstRate(additionalRates.EuWorkRate.Value);
    }
}
