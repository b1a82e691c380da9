/*
 * Computes a rate as a percentage of a minimum taken from TimesheetAmounts. WorkingHourRate uses
 * the minimal hour rate and AmountRate uses the minimal amount for working hours. A missing
 * minimum, or any other rate type, yields zero, so the rate is zero too. Equality and hashing
 * compare only the resulting rate.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Interfaces;
using System;
using System.Globalization;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetPercentFromMinimalRate : ITimesheetRate
	{
		#region Properties

		public decimal MinimalRate => _minimalRate;
		public decimal PercentValue => _percentValue;
		public decimal RateValue => _rateValue;

		#endregion

		#region Private Fields

		private readonly decimal _minimalRate;
		private readonly decimal _percentValue;
		private readonly decimal _rateValue;

		#endregion

		#region Ctor

		/// <summary>
		/// Stores the three values as given, without checking that rateValue equals percent times
		/// minimum.
		/// </summary>
		public TimesheetPercentFromMinimalRate(decimal percentValue, decimal minimalRate, decimal rateValue)
		{
			_minimalRate = minimalRate;
			_percentValue = percentValue;
			_rateValue = rateValue;
		}

		public TimesheetPercentFromMinimalRate(decimal? percentValue, TimesheetAmounts amounts, TimesheetRateType rateType)
		{
			if(rateType == TimesheetRateType.WorkingHourRate)
			{
				_minimalRate = amounts.WorkingHoursMinimalHourRate?.HourRate ?? 0.0m;
			}
			else if(rateType == TimesheetRateType.AmountRate)
			{
				_minimalRate = amounts.MinimalAmountForWorkingHours?.Amount ?? 0.0m;
			}

			_percentValue = percentValue ?? 0.0m;
			// E.g. 150% of a minimal hour rate of 20.00 gives 30.00; a null percent gives zero.
			_rateValue = _percentValue * _minimalRate / 100.0m;
		}

		#endregion

		#region String Conversion

		public override string ToString()
		{
			return _percentValue + "% * " + _minimalRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
		}

		#endregion

		#region Comparison

		public override bool Equals(object obj) { return Equals(obj as TimesheetPercentFromMinimalRate); }
		public bool Equals(TimesheetPercentFromMinimalRate constRate)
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
