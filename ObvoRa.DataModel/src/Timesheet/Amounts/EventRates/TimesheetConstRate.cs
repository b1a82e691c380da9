/*
 * Holds a flat rate that adds its value to a rate sum but prints no text. Equality and hashing use
 * that value alone.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using System;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetConstRate : ITimesheetRate
	{
		#region Properties

		public decimal RateValue => _rateValue;

		#endregion

		#region Private Fields

		private readonly decimal _rateValue;

		#endregion

		#region Ctor

		public TimesheetConstRate(decimal? constRate)
		{
			// A missing rate becomes zero, so it adds nothing to a sum.
			_rateValue = constRate ?? 0.0m;
		}

		#endregion

		#region String Conversion

		public override string ToString()
		{
			// Empty text lets TimesheetRateContainer print nothing when all its rates are of this
			// kind.
			return string.Empty;
		}

		#endregion

		#region Comparison

		public override bool Equals(object obj) { return Equals(obj as TimesheetConstRate); }
		public bool Equals(TimesheetConstRate constRate)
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
