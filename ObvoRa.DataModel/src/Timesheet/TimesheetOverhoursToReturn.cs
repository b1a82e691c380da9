/*
 * Bindable overhours entry holding a date, a type and a time value. Each setter raises a property
 * change notification through Caliburn.Micro's PropertyChangedBase, so bound views refresh when a
 * value changes.
 */
using System;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Timesheet
{
    public class TimesheetOverhoursToReturn : PropertyChangedBase
    {
        private DateTime _overhoursDate;
        public DateTime OverhoursDate
        {
            get { return _overhoursDate; }
            // The notification is raised on every assignment, even when the new date equals the
            // old one.
            set
            {
                _overhoursDate = value;
                NotifyOfPropertyChange(() => OverhoursDate);
            }
        }

        private OverhoursType _type;
        public OverhoursType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                NotifyOfPropertyChange(() => Type);
            }
        }

        private TimeSpan _value;
        public TimeSpan Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyOfPropertyChange(() => Value);
            }
        }

        /// <summary>
        /// Shallow MemberwiseClone copy, so reference-type members are shared with the original.
        /// </summary>
        public TimesheetOverhoursToReturn Copy()
        {
            return (TimesheetOverhoursToReturn)MemberwiseClone();
        }
    }
}
