/*
 * Holds a minimal amount built either from a month rate or from an hour rate. Only the hour-rate
 * form uses Duration: Amount is the rate times the hours. For example, 12.50 over 7:30 gives
 * 93.75, with no rounding here. The month form returns the rate value itself and delegates its CSV
 * output to the rate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Amounts.EventRates;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetMinimalAmount
    {
        private readonly ITimesheetMinimalAmountRate _rate;
        public TimesheetMinimalAmount(decimal monthRate, int monthWorkingDays, int periodWorkingDays, int sickDays)
        {
            _rate = new TimesheetMinimalAmountMonthRate(monthRate, monthWorkingDays, periodWorkingDays, sickDays);
        }

        public TimesheetMinimalAmount(decimal hourRate)
        {
            _rate = new TimesheetMinimalAmountHourRate(hourRate);
        }

        public ITimesheetMinimalAmountRate Rate { get { return _rate; } }
        public TimeSpan Duration { get; set; }

        public decimal Amount { get { return _rate.IsHourRate ? _rate.RateValue * (decimal)Duration.TotalHours : _rate.RateValue; } }

        public List<string> ToCsvString(string header)
        {
            if (_rate.IsHourRate)
            {
                return new List<string> {
                    header,
                    Amount.ToCsvAmountString(false),
                    CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol
                };
            }
            else
            {
                return _rate.ToCsvString(header);
            }
        }

        public override string ToString()
        {
            if (_rate.IsHourRate)
            {
                return _rate.ToString() + " * " + Duration.ToTimesheetHoursString(false) + " = " + Amount.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            }
            else
            {
                return _rate.ToString();
            }
        }

    }
}
