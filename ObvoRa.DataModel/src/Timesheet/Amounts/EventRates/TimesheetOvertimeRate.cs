/*
 * Holds one fixed overtime amount, with null stored as zero. It prints as Polish-culture currency
 * plus a localized label. Equality against another overtime rate or a TimesheetConstRate compares
 * just the amount.
 */
using System;
using System.Globalization;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetOvertimeRate : ITimesheetRate, ICloneable
    {
        private readonly decimal _rateValue;

        public TimesheetOvertimeRate(decimal? constRate)
        {
            _rateValue = constRate ?? 0.0m;
        }

        public override string ToString()
        {
            return _rateValue.ToString("c", CultureInfo.GetCultureInfo("pl-PL")) +
                   Localization.Properties.Resources.OvertimeRate;
        }

        public override bool Equals(object obj)
        {
            return obj is TimesheetOvertimeRate overtimeRate && _rateValue == overtimeRate.RateValue;
        }

        /// <summary>
        /// A null argument gives false. Otherwise only the decimal amounts are compared, regardless
        /// of the argument's other state.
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
