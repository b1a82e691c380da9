/*
 * Holds a nullable lump-sum amount tied to a rate id and formats it in the Polish style. Copy
 * makes a scaled version: it multiplies the amount by a rate, sets anything under 0.01 to zero and
 * rounds to two places.
 */
using Caliburn.Micro;
using System;
using System.Globalization;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverAmountLumpSum : PropertyChangedBase
    {
        private int _driverLumpSumRateId;
        private decimal? _value;
        public int DriverLumpSumRateId
        {
            get
            {
                return _driverLumpSumRateId;
            }
            set
            {
                // Unlike Value, setting the id raises no change notification.
                _driverLumpSumRateId = value;
            }
        }

        public decimal? Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                NotifyOfPropertyChange(() => Value);
            }
        }

        public override string ToString()
        {
            // A null amount prints as an empty string. For example, 1234.5 prints with a pl-PL
            // group separator and a comma decimal, as 1 234,50.
            return Value?.ToString("#,#0.00", CultureInfo.GetCultureInfo("pl-PL")) ?? string.Empty;
        }

        public DriverAmountLumpSum Clone()
        {
            return (DriverAmountLumpSum) MemberwiseClone();
        }

        public DriverAmountLumpSum Copy(decimal rate)
        {
            var clone = Clone();

            if (clone._value.HasValue)
            {
                // Writes go to the field, so the clone raises no notification. For example, 10.005
                // × 0.5 gives 5.0025, which rounds to 5.00. Any negative product also falls under
                // 0.01 and becomes 0.
                clone._value *= rate;
                if (clone._value < 0.01M)
                {
                    clone._value = 0.0M;
                }

                clone._value = Math.Round(clone._value.Value, 2, MidpointRounding.AwayFromZero);
            }

            return clone;
        }
    }
}
