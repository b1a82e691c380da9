/*
 * Groups the activity spans of one related driver under that driver's name and surname. The
 * overall start and end come from the first and last event in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
    public class RelatedDriverActivityInfo
    {
        public string DriverName { get; private set; }

        public string DriverSurname { get; private set; }

        /// <summary>
        /// True only when both name and surname are non-empty.
        /// </summary>
        public bool IsDriverNameAvailable
        {
            get
            {
                return !string.IsNullOrEmpty(DriverName) && !string.IsNullOrEmpty(DriverSurname);
            }
        }

        public List<RelatedDriverActivityEvent> Events { get; private set; }

        /// <summary>
        /// Uses the first event in list order, not the earliest time, and throws on an empty list.
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return Events.First().StartTime;
            }
        }

        /// <summary>
        /// Taken from the last event; throws on an empty list.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return Events.Last().EndTime;
            }
        }

        public RelatedDriverActivityInfo(string driverName, string driverSurname)
        {
            DriverName = driverName;
            DriverSurname = driverSurname;
            Events = new List<RelatedDriverActivityEvent>();
        }
    }
}
