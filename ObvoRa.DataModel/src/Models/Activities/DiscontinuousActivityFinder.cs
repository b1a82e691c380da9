/*
 * Finds the time gaps in a time-ordered list of driver activities within a reporting period and
 * returns them as DiscontinuousDataActivity intervals. Entries of type NoData are treated as gaps,
 * not as coverage. Up to three kinds of gap are collected in order: before the first real
 * activity, between consecutive real activities, and after the last one. Every candidate passes
 * through CreateDiscontinuous, which drops empty or reversed intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DiscontinuousActivityFinder
    {

        public List<DiscontinuousDataActivity> FindDiscontinuousActivities<T>(IList<T> activitiesOrdered, DateTime startOfPeriod, DateTime endOfPeriod) where T: DriverActivity, new()
        {
            List<DiscontinuousDataActivity> discontinuousActivities = new List<DiscontinuousDataActivity>();

            // Only real activities define coverage. NoData entries still influence the period
            // edges through activitiesOrdered.
            List<T> realActivitiesOrdered =
                activitiesOrdered.Where(i => i.Type != DriverActivity.ActivityTypes.NoData).ToList();

            // With no real activity at all, the whole period is one gap, or no gap if
            // startOfPeriod is not before endOfPeriod.
            if (!realActivitiesOrdered.Any())
            {
                var discontinuous = CreateDiscontinuous(startOfPeriod, endOfPeriod);

                if (discontinuous != null)
                {
                    discontinuousActivities.Add(discontinuous);
                }

                return discontinuousActivities;

            }

            // check between start of period and first activity (dependent on start of period and first activity)
            var firstDiscontinuousActivity = GetFirstDiscontinuous(activitiesOrdered, realActivitiesOrdered, startOfPeriod);

            if (firstDiscontinuousActivity != null)
            {
                discontinuousActivities.Add(firstDiscontinuousActivity);
            }

            // Compares each real activity with the next. For example, 08:00–10:00 followed by
            // 10:30–12:00 yields a gap from 10:00 to 10:30.
            for (int i = 0; i < realActivitiesOrdered.Count - 1; i++)
            {
                var currentActivity = realActivitiesOrdered[i];
                var followingActivity = realActivitiesOrdered[i + 1];

                // If the activities overlap, with the end after the next start,
                // CreateDiscontinuous returns null and no gap is added.
                if (currentActivity.EndTime != followingActivity.StartTime)
                {
                    var discontinuous = CreateDiscontinuous(currentActivity.EndTime, followingActivity.StartTime);

                    if (discontinuous != null)
                    {
                        discontinuousActivities.Add(discontinuous);
                    }
                }
            }

            // check last activity until end of period (dependent on end of period and last activity)
            var lastDiscontinuousActivity = GetLastDiscontinuous(activitiesOrdered, realActivitiesOrdered, endOfPeriod);

            if (lastDiscontinuousActivity != null)
            {
                discontinuousActivities.Add(lastDiscontinuousActivity);
            }

            return discontinuousActivities;
        }

        /// <summary>
        /// The gap starts at the earlier of startOfPeriod and the first entry's start, even when
        /// that entry is NoData, and ends where the first real activity starts.
        /// </summary>
        private DiscontinuousDataActivity GetFirstDiscontinuous<T>(IList<T> activitiesOrdered, List<T> realActivitiesOrdered, DateTime startOfPeriod) where T : DriverActivity
        {
            if (!activitiesOrdered.Any())
            {
                return null;
            }

            T firstActivity = activitiesOrdered.First();

            var discontinuousStartTime = firstActivity.StartTime;
            var discontinuousEndTime = realActivitiesOrdered.Any() ? realActivitiesOrdered.First().StartTime : firstActivity.EndTime;

            // A DateTime.MinValue start is treated as unset and replaced by startOfPeriod.
            if (startOfPeriod < discontinuousStartTime || discontinuousStartTime == DateTime.MinValue)
            {
                discontinuousStartTime = startOfPeriod;
            }

            return CreateDiscontinuous(discontinuousStartTime, discontinuousEndTime);
        }

        /// <summary>
        /// The gap runs from the last real activity's end to the later of endOfPeriod and the last
        /// entry's start. Despite its name, discontinuousStartTime holds that later bound.
        /// </summary>
        private DiscontinuousDataActivity GetLastDiscontinuous<T>(IList<T> activitiesOrdered, List<T> realActivitiesOrdered, DateTime endOfPeriod) where T:DriverActivity
        {

            if (!activitiesOrdered.Any())
            {
                return null;
            }

            T lastActivity = activitiesOrdered.Last();

            var discontinuousStartTime = lastActivity.StartTime;
            var discontinuousEndTime = realActivitiesOrdered.Any() ? realActivitiesOrdered.Last().EndTime : lastActivity.EndTime;

            // Example: the last real activity ends at 17:00, the last entry starts at 16:00 and
            // endOfPeriod is 24:00. The bound becomes 24:00, giving a gap from 17:00 to 24:00.
            if (endOfPeriod > discontinuousStartTime)
            {
                discontinuousStartTime = endOfPeriod;
            }

            // The arguments are deliberately reversed here: the real end time is the gap's start
            // and the computed bound is its end.
            return CreateDiscontinuous(discontinuousEndTime, discontinuousStartTime);
        }

        /// <summary>
        /// A zero-length or negative interval yields null, so callers add only gaps with a positive
        /// duration.
        /// </summary>
        private DiscontinuousDataActivity CreateDiscontinuous(DateTime startTime, DateTime endTime)
        {
            if (startTime >= endTime)
            {
                return null;
            }

            return new DiscontinuousDataActivity()
            {
                StartTime = startTime,
                EndTime = endTime
            };

        }

    }
}
