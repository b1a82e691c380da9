/*
 * Scales a month rate to the working days of a settlement period. For example, 5000.00 with 21
 * month days and 14 period days gives 5000 * 14 / 21 = 3333.33. The month rate is kept unchanged
 * when the day counts match or the settlement is SickDaysAll.
 */
using System;
using System.Globalization;
using ObvoRa.DataAccess.Entities;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetMonthPaymentRate
    {
        private readonly decimal _monthRate;
        private readonly int _monthWorkingDays;
        private readonly int _periodWorkingDays;
        private readonly decimal _periodRate;
        public TimesheetMonthPaymentRate(decimal monthRate, int monthWorkingDays, int periodWorkingDays, DriverContractEntity.SettlementType settlement)
        {
            _monthRate = monthRate;
            _monthWorkingDays = monthWorkingDays;
            _periodWorkingDays = periodWorkingDays;
            // Multiplying before dividing keeps precision until the final rounding. Month working
            // days must be non-zero whenever the pro-rata branch is taken.
            _periodRate = _monthWorkingDays == _periodWorkingDays || settlement == DriverContractEntity.SettlementType.SickDaysAll
                            ? _monthRate : Math.Round(_monthRate * _periodWorkingDays / _monthWorkingDays, 2, MidpointRounding.AwayFromZero);
        }

        public int MonthWorkingDays { get { return _monthWorkingDays; } }
        public int PeriodWorkingDays { get { return _periodWorkingDays; } }

        public decimal BaseRate { get { return _monthRate; } }
        public decimal PeriodRate { get { return _periodRate; } }

        public override string ToString()
        {
            // Shows just the rate when no scaling took effect, including the SickDaysAll case
            // where the rates coincide. Otherwise it writes the whole formula.
            if (_periodWorkingDays == _monthWorkingDays || _monthRate == _periodRate)
            {
                return _periodRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            }
            else
            {
                return _monthRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL")) + " / " + _monthWorkingDays + " " + Resources.Days + " * " + _periodWorkingDays + " " + Resources.Days + " = " + 
                _periodRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            }
        }
    }
}
