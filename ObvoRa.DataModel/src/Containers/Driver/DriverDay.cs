/*
 * Describes one driver day: its type, when that type changed, the local date, an optional
 * preferred returning day, notes and a switch-violation flag. Only Notes and SwitchViolation raise
 * change notifications; the other properties are plain.
 */
using Caliburn.Micro;
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
    public class DriverDay : PropertyChangedBase, ICloneable
    {
        private string _notes;
        private bool _switchViolation;

        public DriverDayType DayType { get; set; }

        public DateTime DayTypeModificationDate { get; set; }

        public DateTime DayLocalDate { get; set; }

        public DateTime? PreferedReturningDayDate { get; set; }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                _notes = value;
                NotifyOfPropertyChange(() => Notes);
            }
        }

        public bool SwitchViolation
        {
            get
            {
                return _switchViolation;
            }
            set
            {
                _switchViolation = value;
                NotifyOfPropertyChange(() => SwitchViolation);
            }
        }

        public object Clone()
        {
            // Shallow copy: later property assignments on one copy do not affect the other.
            return this.MemberwiseClone();
        }
    }
}
