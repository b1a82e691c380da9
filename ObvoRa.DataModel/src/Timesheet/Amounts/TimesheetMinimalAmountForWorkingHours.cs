using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    /// <summary>
    /// Computes a pay amount either from an hour rate or pro rata from a base rate over the
    /// period's hours. Results are rounded to 2 decimals away from zero.
    /// </summary>
    public class TimesheetMinimalAmountForWorkingHours
    {
        public TimesheetMinimalAmountForWorkingHours(decimal baseRate, TimeSpan periodHours, TimeSpan workingHours)
        {
            IsHourRate = false;
            Rate = baseRate;
            PeriodHours = periodHours;
            WorkingHours = workingHours;
        }

        /// <summary>
        /// PeriodHours keeps its default of zero in this form because only the base-rate form reads
        /// it.
        /// </summary>
        public TimesheetMinimalAmountForWorkingHours(decimal hourRate, TimeSpan workingHours)
        {
            IsHourRate = true;
            Rate = hourRate;
            WorkingHours = workingHours;
        }

        public decimal Rate { get; set; }
        public bool IsHourRate { get; set; }
        public TimeSpan PeriodHours { get; set; }
        public TimeSpan WorkingHours { get; set; }

        public decimal Amount
        {
            get
            {
                if (IsHourRate)
                {
                    // For example, 25.50 over 7:30 gives 191.25.
                    return Math.Round(Rate * (decimal)WorkingHours.TotalHours, 2, MidpointRounding.AwayFromZero);
                }
                else
                {
                    // For example, a base of 4000.00 over 160 hours with 120 working hours gives
                    // 3000.00. A period of zero or fewer hours yields 0 instead of dividing by
                    // zero.
                    return PeriodHours.TotalHours <= 0 ? 0.0m
                        : Math.Round(Rate / (decimal)PeriodHours.TotalHours * (decimal)WorkingHours.TotalHours, 2, MidpointRounding.AwayFromZero);
                }
            }
        }

        public List<string> ToCsvString(string header)
        {
            // Both CSV rows show the formula with rates formatted in pl-PL, followed by the amount
            // and the current culture's currency symbol.
            if (IsHourRate)
            {
                return new List<string> {
                    header,
                    string.Format("{0} * {1}", Rate.ToString("c", CultureInfo.GetCultureInfo("pl-PL")), WorkingHours.ToCsvString()),
                    Amount.ToCsvAmountString(false),
                    CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol
                };
            }
            else
            {
                return new List<string> {
                    header,
               string.Format("({0} / {1}) * {2}", Rate.ToString("c", CultureInfo.GetCultureInfo("pl-PL")),
                        PeriodHours.ToCsvString(), WorkingHours.ToCsvString()),
                    Amount.ToCsvAmountString(false),
                   CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol
                };
            }
        }

        public override string ToString()
        {
            if (IsHourRate)
            {
                return Rate.ToString("c", CultureInfo.GetCultureInfo("pl-PL")) + " * " + WorkingHours.ToTimesheetHoursString(false) + " = " + Amount.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            }
            else
            {
                return "(" + Rate.ToString("c", CultureInfo.GetCultureInfo("pl-PL")) + " / " + PeriodHours.ToTimesheetHoursString(false) + ") * " + WorkingHours.ToTimesheetHoursString(false) + " = " + Amount.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            }
        }
    }
}
