/*
 * Checks weekly work time. Consecutive week-start events split the activities into weeks, and
 * driving and work time inside each week is summed. A total above 60 hours gives a violation that
 * covers the week, with the excess as its size. Each call to Processs replaces the previous
 * results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverViolation;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions;
using ObvoRa.DataModel.ViolationAlgorithm.EventConditions.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.Localization;

namespace ObvoRa.DataModel.ViolationAlgorithm.Algorithms
{
    public class ExtendedWeekWorkTimeViolationAlgo : Interfaces.IDriverViolationAlgo
    {
        public static readonly TimeSpan MaxWorkTimeInWeek = new TimeSpan(60,0,0);

        private List<IDriverViolation> _violation;

        public IEnumerable<EventCondition> AlgorithmConditions
        {
            get
            {
                yield return new StartOfWeek();
            }
        }
        public IEnumerable<IDriverViolation> Violations => _violation;

        public IEnumerable<BaseEvent> AlgorithmEvents
        {
            get
            {
                // Returns a fresh empty list on every read; this algorithm adds no events of its
                // own.
                return new List<BaseEvent>();
            }
        }

        public void Processs(List<DriverActivity> driverActivities, List<BaseEvent> algorithmEventsOrdered)
        {
            _violation = new List<IDriverViolation>();

            // Only events whose runtime type is exactly StartOfWeekActivity, sorted by start. The
            // last week start has no successor, so that week is never checked.
            var events = algorithmEventsOrdered.FindAll(i => i.GetType() == typeof(StartOfWeekActivity)).OrderBy(o => o.StartTime).ToList();

            for (var i = 0; i < events.Count() - 1; i++)
            {
                var week = events[i];
                var nextWeek = events[i + 1];
                
                // Activities that cross a week border are cut, so only the part inside the week
                // counts.
                var currentPeriodsExpressedAsDriveAndWork = driverActivities
                    .SortedListGetEventsBetweenCutAtBorder(week.StartTime, nextWeek.StartTime)
                    .Where(x => x.Type == DriverActivity.ActivityTypes.Driving || x.Type == DriverActivity.ActivityTypes.Work);
                var value = currentPeriodsExpressedAsDriveAndWork.Aggregate(TimeSpan.Zero, (sum, value1) => value1.Duration + sum);

                // Strictly greater, so exactly 60 hours passes. A total of 62 hours gives a
                // violation size of 2 hours.
                if (value > MaxWorkTimeInWeek)
                {
                    _violation.Add(new ExtendedWeekWorkTimeExceededViolation()
                    {
                        ViolationStartTime = week.StartTime, // Wea. allowed is Monday 0:00 to Sun. 23:59
                        ViolationEndTime = nextWeek.StartTime.AddMinutes(-1), 
                        ViolationSize = value - MaxWorkTimeInWeek
                    });
                }
            }
        }

    }
}
