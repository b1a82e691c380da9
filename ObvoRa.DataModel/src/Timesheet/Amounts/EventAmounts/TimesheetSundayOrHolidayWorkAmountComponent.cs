/*
 * Builds the per-hour pay line for Sunday or holiday work. Its single rate is a
 * TimesheetOneHundredPercentFromAmount of working-hour type, the same kind of rate the weekly
 * overtime component uses. The base multiplies the rate sum by Duration.TotalHours, and with the
 * amounts-only constructor Duration starts at zero.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.DataAccess.Entities;
using TimesheetRateType = ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetRateType;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    /// <summary>
    /// Pay for Sunday or holiday work, billed per hour at a 100% supplement of the working-hour
    /// rate.
    /// </summary>
    public class TimesheetSundayOrHolidayWorkAmountComponent : TimesheetAmountComponentBase
    {
        /// <summary>
        /// On this rebuild path the caller supplies the unit and Duration, so an Hours unit keeps
        /// the per-hour formula.
        /// </summary>
        public TimesheetSundayOrHolidayWorkAmountComponent(IEnumerable<ITimesheetRate> rates, TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration)
            : base(rates, calculationUnit, initialDuration)
        {
        }

        /// <summary>
        /// No contract is needed because the rate is built from the amounts alone. For example, 3 h
        /// 30 min of work with a rate sum of 40.00 gives 140.00.
        /// </summary>
        public TimesheetSundayOrHolidayWorkAmountComponent(TimesheetAmounts amounts) : base(CreateRate(amounts), TimesheetAmountCalculationUnitType.Hours)
        {
        }

        public override string EventName => Resources.TimesheetAmountsSundayOrHolidayWork;
        /// <summary>
        /// Without this override, EventShortName would fall back to EventName.
        /// </summary>
        public override string EventShortName => Resources.TimesheetAmountsSundayOrHolidayWorkShortName;
        /// <summary>
        /// OrderIndex is not overridden, so this line keeps the base default of 100.
        /// </summary>
        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.SundayOrHolidayWork;

        private static ITimesheetRate CreateRate(TimesheetAmounts amounts)
        {
            return new TimesheetOneHundredPercentFromAmount(amounts, TimesheetRateType.WorkingHourRate);
        }
    }
}
