/*
 * Wraps one string timesheet value that remembers the value it replaced and raises ValueChanged on
 * every assignment. Both fields start as an empty string.
 */
using System;
using ObvoRa.DataModel.Timesheet.Interfaces;

namespace ObvoRa.DataModel.Timesheet.TimesheetValues
{
    public class TimesheetStringValue : ITimesheetValue<string>, ICloneable
    {
        public TimesheetStringValue(string initialValue)
        {
            this._oldValue = string.Empty;
            this._value = initialValue;
        }

        public event TimesheetValueChangedEventHandler<string> ValueChanged;

        public TimesheetStringValue()
        {
            this._oldValue = string.Empty;
            this._value = string.Empty;
        }

        public bool IsEmpty()
        {
            // Null, the empty string and a single dash all count as empty, so a dash placeholder
            // is treated the same as no value.
            return string.IsNullOrEmpty(this.Value) || this.Value=="-";
        }

        private string _value;
        public string Value
        {
            get { return this._value; }
            set
            {
                this._oldValue = _value;
                this._value = value;
                NotifyOfValueChanged();
            }
        }

        private string _oldValue;
        public string OldValue
        {
            get { return this._oldValue; }
        }

        public string EmptyValue
        {
            get
            {
                return string.Empty;
            }
        }

        public string GetDifference(ITimesheetValue<string> confirmedValue)
        {
            // Returns string.Empty when the values match and the current value unchanged
            // otherwise.
            return (confirmedValue.Value == this.Value) ? string.Empty : this.Value;
        }

        public override string ToString()
        {
            // Returns null when Value was set to null.
            return this.Value;
        }

        public override bool Equals(object obj)
        {
            var other = obj as TimesheetStringValue;

            return other != null && string.Equals(this.Value, other.Value);
        }

        public override int GetHashCode()
        {
            // A null Value hashes to 0, which agrees with Equals treating two null values as
            // equal.
            return this.Value == null ? 0 : this.Value.GetHashCode();
        }

        public object Clone()
        {
            // The initializer runs the setter, so the copy's OldValue is string.Empty and the copy
            // has no subscribers.
            return new TimesheetStringValue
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
