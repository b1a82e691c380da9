/*
 * Records which overtime days are postponed, keyed by date, with one entry per day and a flag
 * telling whether a user set it. A user call to SetPostponeOvertimeForDate always overwrites an
 * existing entry, while an automatic call only adds a missing one. Entries are removed one by one
 * or all at once, and the list returned is sorted by day.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Timesheet.TimesheetEvents
{
    public class OvertimeDetails
    {
        private readonly Dictionary<DateTime, PostponedOvertimeDetails> _postponedOvertime;

        public OvertimeDetails()
        {
            _postponedOvertime = new Dictionary<DateTime, PostponedOvertimeDetails>();
        }

        /// <summary>
        /// An entry is written when none exists for the day or when isSetByUser is true. The
        /// non-short-circuit | evaluates both sides but gives the same result as ||. An automatic
        /// call after a user call leaves the user's entry and its flag in place.
        /// </summary>
        public void SetPostponeOvertimeForDate(DateTime overtimeDay, bool isSetByUser)
        {
            if (!_postponedOvertime.ContainsKey(overtimeDay) | isSetByUser)
            {
                _postponedOvertime[overtimeDay] = new PostponedOvertimeDetails()
                {
                    OvertimeDay = overtimeDay,
                    IsSetByUser = isSetByUser
                };
            }
        }

        /// <summary>
        /// Does nothing when the day has no entry.
        /// </summary>
        public void ClearPostponeOvertimeForDate(DateTime overtimeDay)
        {
            if (_postponedOvertime.ContainsKey(overtimeDay))
            {
                _postponedOvertime.Remove(overtimeDay);
            }
            
        }

        public void ClearPostponeOvertimes()
        {
            _postponedOvertime.Clear();
        }

        public bool IsOvertimePostponedForDay(DateTime overtimeDay)
        {
            return _postponedOvertime.ContainsKey(overtimeDay);
        }

        /// <summary>
        /// Returns a new list sorted by day, so changing the list does not change the stored set,
        /// though the detail objects are shared.
        /// </summary>
        public List<PostponedOvertimeDetails> GetPostponedOvertimeDetails()
        {
            return _postponedOvertime.Values.OrderBy(x => x.OvertimeDay).ToList();
        }
        public class PostponedOvertimeDetails
        {
            public DateTime OvertimeDay { get; set; }
            public bool IsSetByUser { get; set; }
        }
    }
}
