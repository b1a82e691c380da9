/*
 * Holds one fixed amount for duty time and prints it as a Polish-culture currency string followed
 * by a localized duty label. Equality and hashing use only the stored decimal, so two duty rates
 * with the same amount are interchangeable as keys.
 */
using System;
using System.Globalization;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetDutyRate : ITimesheetRate, ICloneable
    {
        private readonly decimal _rateValue;

        /// <summary>
        /// A null rate is stored as 0, so RateValue and ToString then report zero rather than
        /// failing.
        /// </summary>
        public TimesheetDutyRate(decimal? constRate)
        {
            _rateValue = constRate ?? 0.0m;
        }

        public override string ToString()
        {
            return _rateValue.ToString("c", CultureInfo.GetCultureInfo("pl-PL")) +
                   Localization.Properties.Resources.TimesheetDutyRate;
        }

        public override bool Equals(object obj)
        {
            return obj is TimesheetDutyRate dutyRate && _rateValue == dutyRate._rateValue;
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

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
