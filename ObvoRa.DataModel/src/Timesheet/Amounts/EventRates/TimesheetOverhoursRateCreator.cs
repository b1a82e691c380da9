/*
 * Works out the hourly rate for overtime. The base is the month working-days hour rate, or the
 * period hour rate when the month rate is null. AddBonusToRate spreads the configured bonus and EU
 * amounts over the base rate's hours and adds the extra per-hour amount. CreateRate then raises
 * the result to the working-hours minimal rate if it is lower, and wraps it in a
 * TimesheetFixedRate.
 */
using System;
using ObvoRa.DataModel.Timesheet.Amounts.EventAmounts;
using ObvoRa.DataModel.Timesheet.Amounts.ForeignEventAmounts;
using ObvoRa.DataModel.Timesheet.Configuration;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetOverhoursRateCreator
    {
        public ITimesheetRate CreateRate(TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            // The null-coalescing fallback means the period rate is used only when no month
            // working-days rate was produced.
            TimesheetHourRate hourRate = amounts.MonthWorkingDaysHourRate ?? amounts.PeriodHourRate;
            decimal hourRateAmount = AddBonusToRate(hourRate, amounts, additionalHourRate, configuration);

            // The comparison is strict, so when the two values are equal the computed rate is the
            // one used.
            if (amounts.WorkingHoursMinimalHourRate.HourRate > hourRateAmount)
            {
                return new TimesheetFixedRate(amounts.WorkingHoursMinimalHourRate.HourRate, true, 2);
            }

            return new TimesheetFixedRate(hourRateAmount, true, 2);
        }

        private decimal AddBonusToRate(TimesheetHourRate hourRate, TimesheetAmounts amounts, decimal additionalHourRate, TimesheetConfiguration configuration)
        {
            decimal summ = 0.0M;

            if (configuration.IncludeBonusInOverhoursRate)
            {
                summ += amounts.AdditionalBonusesSum + (amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetBonusAmountComponent>()?.Amount ?? 0.0M);
            }

            if (configuration.IncludeEuAdditionInOverhoursRate)
            {
                summ += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetEuWorkAmountComponent>()?.Amount ?? 0.0M;
            }

            if (configuration.IncludeEuWorkToPayInOverhoursRate)
            {
                summ += amounts.AllAdditionalAmounts.GetExistingAmountsForEvent<TimesheetEuWorkToPayAmountComponent>()?.Amount ?? 0.0M;
            }

            // If no included component adds anything, or the sum is zero or negative, the result
            // is the base rate plus the extra amount. It is rounded to two places, with midpoints
            // going away from zero, so 25.125 becomes 25.13.
            if (summ <= 0.0M)
            {
                return Math.Round(hourRate.HourRate + additionalHourRate, 2, MidpointRounding.AwayFromZero);
            }

            if (hourRate.Amount > 0.0M)
            {
                // With a known base amount the rate is rebuilt from the whole pay. For example,
                // amount 4000 plus sum 400 over 160 hours gives 27.5, and then the extra amount is
                // added. A zero TotalHours makes the division throw DivideByZeroException.
                return Math.Round((hourRate.Amount + summ) / Convert.ToDecimal((decimal)hourRate.Hours.TotalHours) + additionalHourRate, 2, MidpointRounding.AwayFromZero);
            }

            // Only the spread sum and the extra amount are rounded here; the base HourRate is
            // added unrounded. For example, 25.005 + round(100 / 160) = 25.005 + 0.63 = 25.635.
            return hourRate.HourRate + Math.Round(summ / Convert.ToDecimal((decimal)hourRate.Hours.TotalHours) + additionalHourRate, 2, MidpointRounding.AwayFromZero);
        }
    }
}
