/*
 * Represents a full rate whose value is its base amount. The base is either given directly or
 * chosen from TimesheetAmounts by rate type. The rate prints as that base in pl-PL currency
 * format.
 */
using ObvoRa.DataModel.Timesheet.Interfaces;
using System.Globalization;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetOneHundredPercentFromAmount : ITimesheetRate
	{
		#region Properties

		public decimal RateValue => _baseRate;

		#endregion

		#region Private Fields

		private readonly decimal _baseRate;

		#endregion

		#region Ctor

		public TimesheetOneHundredPercentFromAmount(decimal baseRate)
		{
			_baseRate = baseRate;
		}

		public TimesheetOneHundredPercentFromAmount(TimesheetAmounts amounts, TimesheetRateType rateType)
		{
			// The month's working-days hour rate is preferred when present; the period hour rate
			// is the fallback.
			decimal hourRate = amounts.MonthWorkingDaysHourRate?.HourRate ?? amounts.PeriodHourRate.HourRate;
			// Any rate type other than WorkingHourRate takes the period's base amount instead.
			_baseRate = rateType == TimesheetRateType.WorkingHourRate ? hourRate : amounts.PeriodRate.BaseRate;
		}

		#endregion

		#region String Conversion

		public override string ToString()
		{
			return _baseRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
		}

		#endregion

		#region Comparison

		public override bool Equals(object obj) { return Equals(obj as TimesheetOneHundredPercentFromAmount); }
		public bool Equals(TimesheetOneHundredPercentFromAmount constRate)
		{
			if(constRate is null) return false;
			return _baseRate == constRate.RateValue;
		}

		public override int GetHashCode() { return _baseRate.GetHashCode(); }

		#endregion

		#region Clonable

		public object Clone() { return this.MemberwiseClone(); }

		#endregion
	}
}
