/*
 * Wraps one DateTime timesheet value that remembers the value it replaced and raises ValueChanged
 * on each assignment. An unset value is DateTime.MinValue, which counts as empty and prints as a
 * dash.
 */
using System;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.TimesheetValues
{
    public class TimesheetDateTimeValue : ITimesheetValue<DateTime>, ICloneable
    {
        public TimesheetDateTimeValue(DateTime initialValue)
        {
            this._oldValue = DateTime.MinValue;
            this._value = initialValue;
        }

        public event TimesheetValueChangedEventHandler<DateTime> ValueChanged;

        public TimesheetDateTimeValue()
        {
            this._oldValue = DateTime.MinValue;
            this._value = DateTime.MinValue;
        }

        private DateTime _value;
        public DateTime Value
        {
            get { return this._value; }
            set
            {
                // Every assignment, even of the same value, moves the current value to OldValue
                // and raises ValueChanged.
                this._oldValue = _value;
                this._value = value;
                NotifyOfValueChanged();
            }
        }

        private DateTime _oldValue;
        public DateTime OldValue
        {
            get { return this._oldValue; }
        }

        public DateTime EmptyValue
        {
            get
            {
                return default(DateTime);
            }
        }

        /// <summary>
        /// default(DateTime) equals DateTime.MinValue, so a value from the parameterless
        /// constructor is empty.
        /// </summary>
        public bool IsEmpty()
        {
            return (this.Value == default(DateTime));
        }

        /// <summary>
        /// This is not a subtraction: it returns the empty default when both values match and the
        /// current value otherwise.
        /// </summary>
        public DateTime GetDifference(ITimesheetValue<DateTime> confirmedValue)
        {
            return (confirmedValue.Value == this.Value) ? default(DateTime) : this.Value;
        }

        public override string ToString()
        {
            // MinValue and MaxValue both print as "-". Any other value goes through
            // ConvertToLocalTime and prints as 24-hour HH:mm.
            if (this.Value == DateTime.MinValue || this.Value == DateTime.MaxValue)
            {
                return "-";
            }
            return this.Value.ConvertToLocalTime().ToString(@"HH\:mm");
        }

        private DateTime DefaultValue
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override bool Equals(object obj)
        {
            // Only Value is compared; OldValue and subscribers are ignored, which matches
            // GetHashCode.
            var other = obj as TimesheetDateTimeValue;

            return other != null && this.Value.Equals(other.Value);
        }

        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        public object Clone()
        {
            // The initializer runs the setter, so the copy's OldValue is MinValue and the copy
            // starts with no subscribers.
            return new TimesheetDateTimeValue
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
