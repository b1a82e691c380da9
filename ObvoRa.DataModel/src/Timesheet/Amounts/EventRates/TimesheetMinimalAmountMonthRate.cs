/*
 * Turns a monthly minimal amount into the amount for a period of working days, less a deduction
 * for each sick day. All values are computed once in the constructor, and RateValue returns the
 * final result. ToString and ToCsvString rebuild the same calculation as readable text or as CSV
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ObvoRa.DataModel.Extensions;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
    public class TimesheetMinimalAmountMonthRate : ITimesheetMinimalAmountRate
    {
        readonly decimal _monthRate;
        readonly int _monthWorkingDays;
        readonly int _periodWorkingDays;
        readonly decimal _periodRate;
        readonly decimal _finalPeriodRate;
        readonly int _sickDays;

        public TimesheetMinimalAmountMonthRate(
            decimal monthRate,
            int monthWorkingDays,
            int periodWorkingDays,
            int sickDays)
        {
            _monthRate = monthRate;
            _monthWorkingDays = monthWorkingDays;
            _periodWorkingDays = periodWorkingDays;
            _sickDays = sickDays;

            // The rate is prorated only when the day counts differ, then rounded to 2 places away
            // from zero. For example, 3000 / 20 * 15 = 2250, and 3100 / 21 * 10 = 1476.190476…
            // becomes 1476.19. A zero monthWorkingDays with a different period count throws
            // DivideByZeroException.
            _periodRate = (_monthWorkingDays == _periodWorkingDays) ? _monthRate
                        : Math.Round(_monthRate / _monthWorkingDays * _periodWorkingDays, 2, MidpointRounding.AwayFromZero);

            // The result is not rounded again, so it can keep four decimal places. With monthRate
            // 3100 the daily deduction is 1.4167, so two sick days give 1476.19 - 2.8334 =
            // 1473.3566.
            _finalPeriodRate = _periodRate - GetSickDayAmount() * sickDays;
        }

        public int MonthWorkingDays
            => _monthWorkingDays;

        public int PeriodWorkingDays
            => _periodWorkingDays;

        public decimal BaseRate
            =>  _monthRate;

        public int SickDays
            =>  _sickDays;

        public decimal RateValue
            =>  _finalPeriodRate;

        public bool IsHourRate
            =>  false;

        public List<string> ToCsvString(string header)
        {
            // Both branches below replace this list, and sick-day cells are appended afterwards.
            var stringParts = new List<string>();

            // Equal day counts give three cells. Otherwise a formula cell is inserted after the
            // header, giving four, and any sick days add three more.
            if (PeriodWorkingDays == MonthWorkingDays)
                stringParts = new List<string>()
                              {
                                  header,
                                  _periodRate.ToCsvAmountString(),
                                  CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol
                              };
            else
            {
                var parts = new List<string>();
                parts.Add(header);
                parts.Add($"{BaseRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"))} / {MonthWorkingDays} {Resources.Days} * {PeriodWorkingDays} {Resources.Days}");
                parts.Add(_periodRate.ToCsvAmountString());
                parts.Add(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol);

                stringParts = parts;
            }

            if (_sickDays > 0)
            {
                stringParts.AddRange(new List<string>()
                                     {
                                         $" - {GetSickDayAmount()} * {_sickDays}",
                                         RateValue.ToCsvAmountString(),
                                         CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol
                                     });
            }

            return stringParts;
        }

        public override string ToString()
        {
            var result = string.Empty;

            if (_periodWorkingDays == _monthWorkingDays)
                result = _periodRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            else
                result =
                    $"{_monthRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"))} / {_monthWorkingDays} {Resources.Days} * {_periodWorkingDays} {Resources.Days} = {_periodRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"))}";

            if (_sickDays > 0)
            {
                result += $" - {GetSickDayAmount()} * {_sickDays} = {RateValue.ToString("c", CultureInfo.GetCultureInfo("pl-PL"))}";
            }

            return result;
        }

        private decimal GetSickDayAmount()
        {
            // The deduction is based on the full month amount, not the period amount, and is
            // rounded to 4 places: 3000 * 1371 / 10000 / 30 = 13.71.
            var sickDayAmount = _monthRate * 1371 / 10000 / 30;

            return Math.Round(sickDayAmount, 4, MidpointRounding.AwayFromZero);
        }
    }
}
