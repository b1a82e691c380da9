/*
 * Holds one optional duration used as a time-based lump-sum rate. It formats the duration as hours
 * and minutes and can be cloned or scaled by a rate.
 */
using Caliburn.Micro;
using System;
using System.Linq.Expressions;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverTimeLumpSum : PropertyChangedBase
    {
        private TimeSpan? _value;
        private int _driverLumpSumRateId;

        public int DriverLumpSumRateId
        {
            get { return _driverLumpSumRateId; }
            set { _driverLumpSumRateId = value; }
        }

        public TimeSpan? Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyOfPropertyChange(() => Value);
            }
        }

        /// <summary>
        /// Whole days are folded into the hour count, so 1 day 2 h 5 min prints as 26:05. No value
        /// prints 00:00, and seconds are dropped.
        /// </summary>
        public override string ToString()
        {
            if (!Value.HasValue)
            {
                return "00:00";
            }

            var ts = Value.Value;
            return string.Format("{0}:{1}", ((ts.Days * 24) + ts.Hours).ToString("D2"), ts.Minutes.ToString("D2"));
        }

        public DriverTimeLumpSum Clone()
        {
            return (DriverTimeLumpSum)MemberwiseClone();
        }

        public DriverTimeLumpSum Copy(decimal rate)
        {
            var clone = Clone();

            if (clone.Value.HasValue)
            {
                // Ticks are multiplied as a decimal and cut to a whole tick count, so 2 h with
                // rate 1.5 gives 3 h. The backing field is set directly, so no change notification
                // is raised on the copy.
                clone._value = new TimeSpan((long)(clone.Value.Value.Ticks * rate));
            }

            return clone;
        }
    }
}
