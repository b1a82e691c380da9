/*
 * Holds one fixed amount for night work and prints it as a Polish-culture currency string with a
 * localized label. Two instances are equal, and hash alike, exactly when their amounts match.
 */
using System;
using System.Globalization;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetNightWorkRate : ITimesheetRate, ICloneable
    {
        private readonly decimal _rateValue;

        public TimesheetNightWorkRate(decimal? constRate)
        {
            _rateValue = constRate ?? 0.0m;
        }

        public override string ToString()
        {
            return _rateValue.ToString("c", CultureInfo.GetCultureInfo("pl-PL")) +
                   Localization.Properties.Resources.NightWorkRate;
        }

        public override bool Equals(object obj)
        {
            return obj is TimesheetNightWorkRate other && _rateValue == other._rateValue;
        }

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

        /// <summary>
        /// The only field is a readonly decimal, so the shallow copy is a separate object that
        /// holds the same amount and compares equal to this one.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
