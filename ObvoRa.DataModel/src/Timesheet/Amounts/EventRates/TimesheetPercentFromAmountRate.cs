/*
 * Computes a rate as a percentage of a base chosen by rate type. WorkingHourRate uses an hour
 * rate. AmountRate uses either the contract's basic payment or the period's base amount, depending
 * on the contract's settlement. The first constructor stores all three values unchecked. Equality
 * and hashing use only the resulting rate value.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Timesheet.Interfaces;
using System;
using System.Globalization;

namespace ObvoRa.DataModel.Timesheet.Amounts.EventRates
{
	public class TimesheetPercentFromAmountRate : ITimesheetRate
	{
		#region Properties

		public decimal BaseRate => _baseRate;
		public decimal PercentValue => _percentValue;
		public decimal RateValue => _rateValue;

		#endregion

		#region Private Fields

		private readonly decimal _baseRate;
		private readonly decimal _percentValue;
		private readonly decimal _rateValue;

		#endregion

		#region Ctor

		public TimesheetPercentFromAmountRate(decimal percentValue, decimal baseRate, decimal rateValue)
		{
			_baseRate = baseRate;
			_percentValue = percentValue;
			_rateValue = rateValue;
		}

		public TimesheetPercentFromAmountRate(decimal? percentValue, TimesheetAmounts amounts, TimesheetRateType rateType)
		{
			// Rate types other than the two handled leave the base at its default zero, giving a
			// zero rate.
			if(rateType == TimesheetRateType.WorkingHourRate)
			{
				_baseRate = amounts.MonthWorkingDaysHourRate?.HourRate ?? amounts.PeriodHourRate.HourRate;
			}
			else if(rateType == TimesheetRateType.AmountRate)
			{
				if(amounts.Contract.Settlement == DriverContractEntity.SettlementType.ForContract)
				{
					_baseRate = amounts.BasicPayment;
				}
				else
				{
					_baseRate = amounts.PeriodRate.BaseRate;
				}
			}

			_percentValue = percentValue ?? 0.0m;
			// E.g. 25% of a 3000.00 base gives 750.00; a null percent counts as zero.
			_rateValue = _percentValue * _baseRate / 100.0m;
		}

		#endregion

		#region String Conversion

		public override string ToString()
		{
			// The percent is concatenated using the current culture, while the base uses pl-PL
			// currency format.
			return _percentValue + "% * " + _baseRate.ToString("c", CultureInfo.GetCultureInfo("pl-PL"));
		}

		#endregion

		#region Comparison

		public override bool Equals(object obj) { return Equals(obj as TimesheetPercentFromAmountRate); }
		public bool Equals(TimesheetPercentFromAmountRate constRate)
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
