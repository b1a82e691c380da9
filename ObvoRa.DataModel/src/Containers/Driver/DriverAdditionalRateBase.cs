/*
 * Base for one additional driver rate: a nullable amount paired with a RatesOptions choice,
 * exposed through change-notifying properties for binding. Subclasses supply only the list of
 * options they allow and the option they start with. A rate renders itself as display text, writes
 * itself as two CSV fields (amount, then option name) and reads back that same pair with Parse.
 * Copy(rate) clones the rate and scales its amount, which DriverAdditionalRates uses to derive
 * adjusted rate sets.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Extensions;
using System;
using System.Collections.Generic;
using static ObvoRa.DataAccess.Entities.DriverAdditionalRateEntity;

namespace ObvoRa.DataModel.Containers.Driver
{
	public abstract class DriverAdditionalRateBase : PropertyChangedBase, ICloneable
	{
		#region Fields

		private int _driverAdditionalRateId;
		private decimal? _value;
		private RatesOptions _option;

		#endregion

		#region Properties

		public abstract List<RatesOptions> AvailableOptions { get; }

		public int DriverAdditionalRateId
		{
			get { return _driverAdditionalRateId; }
			set { _driverAdditionalRateId = value; }
		}

		public decimal? Value
		{
			get { return _value; }
			set
			{
				_value = value;
				NotifyOfPropertyChange(() => Value);
			}
		}

		public RatesOptions Option
		{
			get { return _option; }
			set
			{
				_option = value;

				// fix for not having empty first option value for percent option (only percent has empty first value)
				if (_option == RatesOptions.FiftyPercent || _option == RatesOptions.HundredPercent)
					Value = null;

				NotifyOfPropertyChange(() => Option);
			}
		}

		#endregion

		#region Ctor

		/// <summary>
		/// Sets the field directly, so construction raises no change notice and does not clear
		/// Value as the Option setter does for the fixed percent options.
		/// </summary>
		public DriverAdditionalRateBase(RatesOptions initialOption)
		{
			_option = initialOption;
		}

		#endregion

		#region Methods

		/// <summary>
		/// FiftyPercent and HundredPercent show fixed text whatever Value holds; otherwise a null
		/// Value gives an empty string, and the percent-type options get a trailing %.
		/// </summary>
		public override string ToString()
		{
			if (_option == RatesOptions.HundredPercent)
				return "100%";
			else if (_option == RatesOptions.FiftyPercent)
				return "50%";
			else if (!_value.HasValue)
				return string.Empty;

			var value = _value.Value.ToAmountString();
			if (_option == RatesOptions.Percent || _option == RatesOptions.PercentPerKilometer || _option == RatesOptions.PercentFixedBase)
				value += "%";

			return value;
		}

		public IEnumerable<string> ToCsv()
		{
			yield return Value?.ToCsvAmountString() ?? string.Empty;
			yield return _option.ToString();
		}

		/// <summary>
		/// Reads the pair ToCsv writes: a blank value becomes null, and option must be a
		/// RatesOptions name or Enum.Parse throws. Option goes through the field, so no notice is
		/// raised and Value is not cleared.
		/// </summary>
		public void Parse(string value, string option)
		{
			if (string.IsNullOrWhiteSpace(value))
				Value = null;
			else
				Value = decimal.Parse(value);

			_option = (RatesOptions)Enum.Parse(typeof(RatesOptions), option);
		}

		public object Clone() => MemberwiseClone();

		public DriverAdditionalRateBase Copy()
		{
			return (DriverAdditionalRateBase)Clone();
		}

		/// <summary>
		/// Null amounts stay null and the option is kept; otherwise the product is rounded to two
		/// places away from zero, e.g. 33.33 × 0.5 = 16.665 becomes 16.67.
		/// </summary>
		public DriverAdditionalRateBase Copy(decimal rate)
		{
			DriverAdditionalRateBase clonePenaltyRate = (DriverAdditionalRateBase)Clone();
			if (clonePenaltyRate._value.HasValue)
			{
				clonePenaltyRate._value = clonePenaltyRate._value * rate;
				clonePenaltyRate._value = Math.Round(clonePenaltyRate._value.Value, 2, MidpointRounding.AwayFromZero);
			}

			return clonePenaltyRate;
		}

		#endregion
	}
}
