/*
 * Represents a half-rate surcharge. One constructor picks a base from TimesheetAmounts (an hour
 * rate or the period's base amount) and stores half of it. The other takes both values as given.
 * Equality and hashing use only the resulting rate, so two instances with different bases but
 * equal halves compare equal.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using System;
using System.Globalization;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetFiftyPercentFromAmount : ITimesheetRate
	{
		#region Properties

		public decimal BaseRate => _baseRate;
		public decimal RateValue => _rateValue;

		#endregion

		#region Private Fields

		private readonly decimal _baseRate;
		private readonly decimal _rateValue;

		#endregion

		#region Ctor

		public TimesheetFiftyPercentFromAmount(decimal baseRate, decimal rateValue)
		{
			_baseRate = baseRate;
			_rateValue = rateValue;
		}

		public TimesheetFiftyPercentFromAmount(TimesheetAmounts amounts, TimesheetRateType rateType)
		{
			// The month's working-days hour rate wins when present; otherwise the period hour rate
			// is used.
			decimal hourRate = amounts.MonthWorkingDaysHourRate?.HourRate ?? amounts.PeriodHourRate.HourRate;
			_baseRate = rateType == TimesheetRateType.WorkingHourRate ? hourRate : amounts.PeriodRate.BaseRate;
			// E.g. a base of 40.00 gives a rate of 20.00.
			_rateValue = _baseRate * 0.5m;
		}

		#endregion

		#region String Conversion

		public override string ToString()
		{
			return "50% * " + _baseRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
		}

		#endregion

		#region Comparison

		public override bool Equals(object obj) { return Equals(obj as TimesheetFiftyPercentFromAmount); }
		public bool Equals(TimesheetFiftyPercentFromAmount constRate)
		{
			if(constRate is null) return false;
			return _rateValue == constRate.RateValue;
		}

		public override int GetHashCode() { return _rateValue.GetHashCode(); }

		#endregion

		#region Clonable

		public object Clone() { return this.MemberwiseClone(); }

		#endregion
	}
}
