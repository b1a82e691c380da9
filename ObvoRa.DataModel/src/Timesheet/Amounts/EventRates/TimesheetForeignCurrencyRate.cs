/*
 * Holds a rate in a given currency, rounded once at construction. With no currency set it prints
 * as pl-PL currency text; otherwise it prints the number followed by the currency code. Equality
 * needs both the rounded value and the currency to match.
 */
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Timesheet.Interfaces;
using System;
using System.Globalization;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetForeignCurrencyRate : ITimesheetForeignCurrencyRate
	{
		#region Properties

		public decimal RateValue { get { return _fixedRate; } }

		public int Precision => _precision;

		public CurrencyCode RateCurrency => _rateCurrency;

		#endregion

		#region Private Fields

		private readonly int _precision;
		private readonly decimal _fixedRate;
		private readonly CurrencyCode _rateCurrency;

		#endregion

		#region Ctor

		public TimesheetForeignCurrencyRate(decimal fixedRate, CurrencyCode rateCurrency, int precision = 2)
		{
			// Midpoints round away from zero, so 1.005 at precision 2 is stored as 1.01. RateValue
			// exposes only the rounded amount.
			_fixedRate = Math.Round(fixedRate, precision, MidpointRounding.AwayFromZero);
			_rateCurrency = rateCurrency;
			_precision = precision;
		}

		#endregion

		#region String Conversion

		public string Formatted => ToString();
		public override string ToString()
		{
			if(_rateCurrency is null)
			{
				return _fixedRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
			}
			else
			{ 
				// Only precision 4 prints four decimals. Every other precision prints two, so a
				// value stored with three decimals is shown rounded to two.
				return _precision == 4
				? _fixedRate.ToString("#,#0.0000", CultureInfo.GetCultureInfo("pl-PL")) + " " + _rateCurrency.Code
				: _fixedRate.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL")) + " " + _rateCurrency.Code;
			}
		}

		#endregion

		#region Comparison

		public override bool Equals(object obj) { return Equals(obj as TimesheetForeignCurrencyRate); }
		public bool Equals(TimesheetForeignCurrencyRate constRate)
		{
			if(constRate is null) return false;
			// The static object.Equals treats two missing currencies as equal.
			return _fixedRate == constRate.RateValue && Equals(_rateCurrency, constRate._rateCurrency);
		}

		public override int GetHashCode() { return _fixedRate.GetHashCode(); }

		#endregion

		#region Clonable

		public object Clone() { return this.MemberwiseClone(); }

		#endregion
	}
}
