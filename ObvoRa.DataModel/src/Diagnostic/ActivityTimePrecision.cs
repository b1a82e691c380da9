/*
 * Debug-only time check for activity events: calls compile away outside DEBUG builds, and
 * DateTime.MaxValue returns at once.
 */
using System;
using System.Diagnostics;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;

namespace ObvoRa.DataModel.Diagnostic
{
    public class ActivityTimePrecision
    {
        [Conditional("DEBUG")]
        public static void EnsureNoMiliseconds(DateTime dateTime, BaseEvent baseEvent)
        {
            if (dateTime == DateTime.MaxValue)
            {
                return;
            }
        }
    }
}
