/*
 * Models a rate that is a percentage of a base amount and keeps the percent, the base and the
 * result. One constructor takes all three as given. The other derives the base from a
 * TimesheetAmounts and computes the result itself. ToString shows the percent and the base, while
 * Equals and GetHashCode use only the computed result.
 */
using System;
using System.Globalization;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetPercentFromAmountAndLumpSumRate : Interfaces.ITimesheetRate, ICloneable
    {
        private readonly decimal _baseRate;
        private readonly decimal _percentValue;
        private readonly decimal _rateValue;

        public TimesheetPercentFromAmountAndLumpSumRate(decimal percentValue, decimal baseRate, decimal rateValue)
        {
            _baseRate = baseRate;
            _percentValue = percentValue;
            _rateValue = rateValue;
        }

        public TimesheetPercentFromAmountAndLumpSumRate(decimal? percentValue, TimesheetAmounts amounts,
            TimesheetRateType rateType)
        {
            if (rateType == TimesheetRateType.WorkingHourRate)
            {
                throw new Exception("Niepoprawne użycie TimesheetPercentFromAmountAndLumpSumRate");
            }

            // Only AmountRate sets a base: the period base rate plus the sum of all lump-sum event
            // amounts. Any other type that does not throw leaves the base at 0, so the rate is 0.
            // Example: percent 20 and base 3000 + 500 give 20 * 3500 / 100 = 700.
            if (rateType == TimesheetRateType.AmountRate)
            {
                _baseRate = amounts.PeriodRate.BaseRate + amounts.LumpSumAmounts.GetAllEventAmounts().Sum(x => x.Amount);
            }

            _percentValue = percentValue ?? 0.0m;

            _rateValue = (_percentValue * _baseRate) / 100.0m;
        }

        public decimal BaseRate => _baseRate;

        public decimal PercentValue => _percentValue;

        public decimal RateValue => _rateValue;

        public override string ToString()
        {
            return _percentValue + "% * " + _baseRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TimesheetPercentFromAmountAndLumpSumRate);
        }

        public bool Equals(TimesheetPercentFromAmountAndLumpSumRate constRate)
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

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
