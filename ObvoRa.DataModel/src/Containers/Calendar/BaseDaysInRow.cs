/*
 * Models one calendar row as a fixed set of day slots keyed from zero, each starting empty, and
 * raises change notifications so bound views refresh when the slot map or the weekday is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Containers.Calendar
{
    public class BaseDaysInRow<T> : PropertyChangedBase
        where T : class
    {
        private Dictionary<int, T> _dayActivities;
        public Dictionary<int, T> DayActivities
        {
            get { return _dayActivities; }
            set
            {
                _dayActivities = value;
                NotifyOfPropertyChange(() => DayActivities);
            }
        }

        private DayOfWeek _dayOfWeek;
        public DayOfWeek DayOfWeek
        {
            get { return _dayOfWeek; }
            set
            {
                _dayOfWeek = value;
                NotifyOfPropertyChange(() => DayOfWeek);
            }
        }

        public int Index { get; private set; }

        /// <summary>
        /// Copies the slot values into a new list on each read, with nulls included for empty days.
        /// </summary>
        public List<T> Values
        {
            get { return DayActivities.Values.ToList(); }
        }

        public BaseDaysInRow(int index, int daysInRow)
        {
            Index = index + 1;
            // Index 0 gives (0+1)%7 = 1, Monday, while index 6 wraps to 0, Sunday.
            DayOfWeek = (DayOfWeek) ((index + 1) % 7);
            _dayActivities = new Dictionary<int, T>();
            for (var i = 0; i < daysInRow; i++)
            {
                _dayActivities[i] = null;
            }
        }
    }
}
