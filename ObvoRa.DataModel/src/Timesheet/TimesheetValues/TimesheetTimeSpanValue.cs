/*
 * Wraps one TimeSpan timesheet value that tracks the value it replaced and raises ValueChanged on
 * each assignment. Formatting depends on two static flags shared by every instance.
 */
using System;
using ObvoRa.Localization.Properties;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.TimesheetValues
{
    public class TimesheetTimeSpanValue : ITimesheetValue<TimeSpan>, ICloneable
    {
        /// <summary>
        /// A process-wide switch: when set, ToString prints hours, a comma and hundredths of an
        /// hour, and it takes precedence over ShowSeconds.
        /// </summary>
        public static bool DisplayTimeInDecimalFormt { get; set; }

        public static bool ShowSeconds { get; set; }

        public event TimesheetValueChangedEventHandler<TimeSpan> ValueChanged;

        public TimesheetTimeSpanValue(TimeSpan initialValue)
        {
            this._oldValue = TimeSpan.Zero;
            this._value = initialValue;
        }

        public TimesheetTimeSpanValue()
        {
            this._oldValue = TimeSpan.Zero;
            this._value = TimeSpan.Zero;
        }

        private TimeSpan _value;
        public TimeSpan Value
        {
            get { return this._value; }
            set
            {
                this._oldValue = _value;
                this._value = value;
                NotifyOfValueChanged();
            }
        }

        private TimeSpan _oldValue;
        public TimeSpan OldValue
        {
            get { return this._oldValue; }
        }

        public TimeSpan EmptyValue
        {
            get
            {
                return TimeSpan.Zero;
            }
        }

        public bool IsEmpty()
        {
            // Zero is the empty value, which matches EmptyValue and the dash that ToString prints.
            return (this.Value == default(TimeSpan));
        }

        public TimeSpan GetDifference(ITimesheetValue<TimeSpan> confirmedValue)
        {
            // Returns zero when the values match and the current value otherwise; it does not
            // subtract.
            return (confirmedValue.Value == this.Value) ? default(TimeSpan) : this.Value;
        }

        public override string ToString()
        {
            if (this.Value == TimeSpan.Zero)
            {
                return "-";
            }

            TimeSpan time = this.Value;

            String sign = String.Empty;
            if (time < TimeSpan.Zero)
            {
                sign = "-";
                // The sign is printed separately and the magnitude is formatted. Negating
                // TimeSpan.MinValue throws OverflowException.
                time = -time;
            }

            if (DisplayTimeInDecimalFormt == true)
            {
                // Minutes become hundredths by integer division and seconds are dropped: 1h30m
                // gives "1,50", 20m gives "0,33", and 1 day 2h gives "26,00".
                return $"{sign}{(time.Days * 24) + time.Hours},{(time.Minutes * 100 / 60).ToString("D2")}";
            }
            
            if (ShowSeconds == true)
            {
                // Hours are not padded and seconds always print as 00, so 3h05m45s gives
                // "3:05:00".
                return $"{sign}{(time.Days * 24) + time.Hours}:{time.Minutes.ToString("D2")}:00";
            }

            // The default format pads hours to two digits: -1h30m gives "-01:30", and 1 day 2h 5m
            // gives "26:05".
            return $"{sign}{(time.Days * 24) + time.Hours:00}:{time.Minutes.ToString("D2")}";
        }

        public override bool Equals(object obj)
        {
            var other = obj as TimesheetTimeSpanValue;

            return other != null && this.Value.Equals(other.Value);
        }

        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        public object Clone()
        {
            return new TimesheetTimeSpanValue
            {
                Value = this.Value
            };
        }

        private void NotifyOfValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this);
            }
        }
    }
}
