/*
 * Builds a lookup from readable reminder labels to fixed time spans, ranging from zero minutes to
 * eight weeks. On the first read, the static property turns each list entry into text through
 * GetDescription and fills the dictionary. Every later read returns that same cached instance.
 */
using System;
using System.Collections.Generic;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Configurations
{
    public class RemindAlertTimeDefaultDictionary
    {
        /// <summary>
        /// Stays null until RemindTimeDefaultDictionary is first read, so the labels are produced
        /// in the culture current at that moment and are never rebuilt afterwards.
        /// </summary>
        private static IDictionary<string, TimeSpan> _remindTimeDefaultDictionary;

        public static IDictionary<string, TimeSpan> RemindTimeDefaultDictionary
        {
            get
            {
                if (_remindTimeDefaultDictionary == null)
                {
                    _remindTimeDefaultDictionary = new Dictionary<string, TimeSpan>();
                    // Add throws ArgumentException if two list entries produce the same label, so
                    // each entry must yield distinct text.
                    foreach (TimeSpan timeSpan in _defaultTimeList)
                    {
                        string timeSpanDescription = GetDescription(timeSpan);
                        _remindTimeDefaultDictionary.Add(timeSpanDescription, timeSpan);
                    }
                }

                return _remindTimeDefaultDictionary;
            }
        }

        /// <summary>
        /// Each span must be one that GetDescription can label precisely: whole minutes below an
        /// hour, whole hours below a day, and whole weeks beyond seven days.
        /// </summary>
        private static readonly List<TimeSpan> _defaultTimeList = new List<TimeSpan>
        {
            new TimeSpan(0, 0, 0, 0),
            new TimeSpan(0, 0, 5, 0),
            new TimeSpan(0, 0, 10, 0),
            new TimeSpan(0, 0, 15, 0),
            new TimeSpan(0, 0, 30, 0),
            new TimeSpan(0, 1, 0, 0),
            new TimeSpan(0, 2, 0, 0),
            new TimeSpan(0, 3, 0, 0),
            new TimeSpan(0, 4, 0, 0),
            new TimeSpan(0, 5, 0, 0),
            new TimeSpan(0, 6, 0, 0),
            new TimeSpan(0, 7, 0, 0),
            new TimeSpan(0, 8, 0, 0),
            new TimeSpan(0, 9, 0, 0),
            new TimeSpan(0, 10, 0, 0),
            new TimeSpan(0, 11, 0, 0),
            new TimeSpan(0, 12, 0, 0),
            new TimeSpan(0, 18, 0, 0),
            new TimeSpan(1, 0, 0, 0),
            new TimeSpan(2, 0, 0, 0),
            new TimeSpan(3, 0, 0, 0),
            new TimeSpan(4, 0, 0, 0),
            new TimeSpan(5, 0, 0, 0),
            new TimeSpan(6, 0, 0, 0),
            new TimeSpan(7, 0, 0, 0),
            new TimeSpan(14, 0, 0, 0),
            new TimeSpan(21, 0, 0, 0),
            new TimeSpan(28, 0, 0, 0),
            new TimeSpan(42, 0, 0, 0),
            new TimeSpan(56, 0, 0, 0)
        };

        private static string GetDescription(TimeSpan timeSpan)
        {
            // Below an hour only the Minutes component can be nonzero, so it equals the total; 30
            // minutes formats with 30, and zero formats with 0.
            if (timeSpan < new TimeSpan(0, 1, 0, 0))
            {
                return string.Format(Resources.RemindAlertMinutes, timeSpan.Minutes);
            }
            // Below a day, Hours is the total hour count, so 18 hours formats with 18.
            if (timeSpan < new TimeSpan(1, 0, 0, 0))
            {
                return string.Format(Resources.RemindAlertHours, timeSpan.Hours);
            }
            if (timeSpan == new TimeSpan(1, 0, 0, 0))
            {
                return Resources.RemindAlertOneDay;
            }
            // Two to six days take the plural days format, so 3 days formats with 3.
            if (timeSpan < new TimeSpan(7, 0, 0, 0))
            {
                return string.Format(Resources.RemindAlertDays, timeSpan.Days);
            }
            if (timeSpan == new TimeSpan(7, 0, 0, 0))
            {
                return Resources.RemindAlertOneWeek;
            }
            // Uses integer division: 56 days gives 8 and 42 gives 6, but 10 days would print as 1,
            // which is why longer entries are whole weeks.
            return string.Format(Resources.RemindAlertWeeks, timeSpan.Days / 7);
        }
    }
}
