/*
 * Carries a top-up sum, the missingAmount passed in, as one constant rate with the Fixed unit, so
 * Duration has no effect on it. It keeps the TimesheetAmounts it was given and checks their
 * absence-day deductions on every read. When any deductions exist, the amount is zero and the
 * display shows a blank dotted line in place of a figure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;
using ObvoRa.DataModel.Timesheet.Interfaces;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventAmounts
{
    public class TimesheetFixToMinimalAmountComponent : TimesheetAmountComponentBase
    {
        /// <summary>
        /// Both CalculateAmount and AmountToDisplay dereference this field, so it must not be null.
        /// </summary>
        private readonly TimesheetAmounts _amounts;

        public TimesheetFixToMinimalAmountComponent(IEnumerable<ITimesheetRate> rates,
            TimesheetAmountCalculationUnitType calculationUnit, TimeSpan initialDuration, TimesheetAmounts amounts)
            : base(rates, calculationUnit, initialDuration)
        {
            _amounts = amounts;
        }

        public TimesheetFixToMinimalAmountComponent(decimal missingAmount, TimesheetAmounts amounts) : base(CreateRate(missingAmount), TimesheetAmountCalculationUnitType.Fixed)
        {
            _amounts = amounts;
        }

        public override string EventName => Resources.TimesheetAmountsEventFixToMinimal;

        public override TimesheetAmountComponentType AmountComponentType => TimesheetAmountComponentType.FixToMinimal;

        public override int OrderIndex => 99;

        public override string AmountToDisplay
        {
            get
            {
                if (_amounts.DeductionsForAbsenceDays.Any())
                {
                    return "................................. zł";
                }
                return Amount.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            }
        }

        /// <summary>
        /// With no deductions, the base Fixed branch returns the constant rounded to two decimals.
        /// A single deduction is enough to make the result 0.00.
        /// </summary>
        protected override decimal CalculateAmount()
        {
            if (_amounts.DeductionsForAbsenceDays.Any()) return 0.0m;
            return base.CalculateAmount();
        }

        private static ITimesheetRate CreateRate(decimal missingAmount)
        {
            return new TimesheetConstRate(missingAmount);
        }
    }
}
