/*
 * Holds a period amount, its hours and an hourly rate for timesheet display, and formats them as
 * Polish currency. One constructor takes only an hourly rate and another takes all three values. A
 * third, given a period rate and hours, keeps the rate as the hourly rate for hourly settlement
 * and otherwise divides the amount by the hours. Values cannot change after construction.
 */
using System;
using System.Globalization;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Timesheet.Amounts
{
    public class TimesheetHourRate
    {
        private readonly decimal _periodAmount;
        private readonly decimal _hourRate;
        private readonly TimeSpan _periodHours;

        public TimesheetHourRate(decimal hourRate)
        {
            _periodAmount = 0.0M;
            _hourRate = hourRate;
            _periodHours = TimeSpan.Zero;
        }

        public TimesheetHourRate(decimal periodRate, decimal hourRate, TimeSpan periodHours)
        {
            _periodAmount = periodRate;
            _hourRate = hourRate;
            _periodHours = periodHours;
        }

        /// <summary>
        /// With monthly settlement the hourly rate is the amount divided by total hours, rounded to
        /// two places away from zero; for example 5000.00 over 168 hours gives 29.76. Zero hours
        /// leave the hourly rate at its default of 0.
        /// </summary>
        public TimesheetHourRate(decimal periodRate, TimeSpan periodHours, DriverContractEntity.SettlementType rateType =
            DriverContractEntity.SettlementType.Month)
        {
            if (rateType == DriverContractEntity.SettlementType.Hour)
            {
                _periodAmount = Math.Round(periodRate * (decimal)_periodHours.TotalMinutes * 60.0M, 2,
                    MidpointRounding.AwayFromZero);
                _periodHours = periodHours;
                _hourRate = periodRate;
            }
            else
            {
                _periodAmount = periodRate;
                _periodHours = periodHours;
                if (_periodHours != TimeSpan.Zero)
                {
                    _hourRate = Math.Round(_periodAmount / (decimal)_periodHours.TotalHours, 2,
                        MidpointRounding.AwayFromZero);
                }
            }
        }

        public decimal Amount
        {
            get { return _periodAmount; }
        }

        public TimeSpan Hours
        {
            get { return _periodHours; }
        }

        public decimal HourRate
        {
            get { return _hourRate; }
        }

        /// <summary>
        /// With no period amount only the hourly rate is shown; otherwise the text reads amount /
        /// hours = rate, with hours formatted by ToTimesheetHoursString.
        /// </summary>
        public override string ToString()
        {
            if (_periodAmount == 0.0M)
            {
                return _hourRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
            }

            return string.Format("{0} / {1} = {2}",
                _periodAmount.ToString("c", CultureInfo.GetCultureInfo("pl-PL")),
                _periodHours.ToTimesheetHoursString(false), _hourRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL")));
        }
    }
}
