/*
 * Holds one fixed amount for the all-rates event. A null input is stored as zero. The amount
 * prints as a Polish-culture currency string followed by a localized label. Equality and hashing
 * depend on the amount alone, so equal instances hash alike.
 */
using System;
using System.Globalization;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetAllRatesRate : ITimesheetRate, ICloneable
    {
        private readonly decimal _rateValue;

        public TimesheetAllRatesRate(decimal? constRate)
        {
            _rateValue = constRate ?? 0.0m;
        }

        public override string ToString()
        {
            return _rateValue.ToString("c", CultureInfo.GetCultureInfo("pl-PL")) +
                   Localization.Properties.Resources.AlllRatesRate;
        }

        public override bool Equals(object obj)
        {
            return obj is TimesheetAllRatesRate other && _rateValue == other._rateValue;
        }

        /// <summary>
        /// Compares only the amounts, so this can match a TimesheetConstRate, while Equals(object)
        /// matches only another TimesheetAllRatesRate.
        /// </summary>
        public bool Equals(TimesheetConstRate constRate)
        {
            if (constRate is null)
            {
                return false;
            }
            return _rateValue == constRate.RateValue;
        }

        public override int GetHashCode()
        {
            return _rateValue.GetHashCode();
        }

        public decimal RateValue => _rateValue;

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
