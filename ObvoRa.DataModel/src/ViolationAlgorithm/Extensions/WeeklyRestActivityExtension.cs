/*
 * Builds week containers from start-of-week markers, places weekly rests in them and reads the
 * rests of neighbouring weeks. One path assigns rests by time range, with each week spanning from
 * one marker to the next. The other groups rests by the week start each rest names, creating
 * seven-day weeks for starts that no marker supplies. The neighbour helpers collect rests from up
 * to two weeks before or after an index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.AlgorithmArtefacts;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class WeeklyRestActivityExtension
    {
        public static List<WeekActivity> AssignRestsToWeeks(this List<WeeklyRestActivity> weeklyRests, List<StartOfWeekActivity> startOfWeeksOrdered)
        {
            var resultList = new List<WeekActivity>();
            var startOfWeekCount = startOfWeeksOrdered.Count;
            // n markers give n−1 weeks; with fewer than two markers the result is empty.
            for (var i = 0; i < startOfWeekCount - 1; i++)
            {
                var currentWeekStart = startOfWeeksOrdered[i].StartTime;
                var nextWeekStart = startOfWeeksOrdered[i + 1].StartTime;
                var weekActivity = new WeekActivity
                {
                    StartTime = currentWeekStart,
                    EndTime = nextWeekStart
                };
                // Only the first week uses the covering lookup; later weeks take their rests
                // through the start-time-based search between their borders.
                weekActivity.WeekRests = i > 0 ? weeklyRests.SortedListGetEventsBetween(currentWeekStart, nextWeekStart, SearchMode.StartTimeBased) :
                     weeklyRests.SortedListGetEventsBetweenCovering(currentWeekStart, nextWeekStart);
                resultList.Add(weekActivity);
            }

            return resultList;
        }

        public static List<WeekActivity> CreateWeeksFromRests(this List<WeeklyRestActivity> weeklyRests,List<StartOfWeekActivity> startOfWeeksOrdered)
        {
            // Weeks are keyed by start time; markers with equal start times leave only the last
            // week built for that key.
            var weekActivityDictionary = new Dictionary<DateTime, WeekActivity>();
            var startOfWeeksCount = startOfWeeksOrdered.Count;
            for (var i = 0; i < startOfWeeksCount - 1; i++)
            {
                var currentWeekStart = startOfWeeksOrdered[i].StartTime;
                var nextWeekStart = startOfWeeksOrdered[i + 1].StartTime;
                weekActivityDictionary[currentWeekStart] = new WeekActivity
                {
                    StartTime = currentWeekStart,
                    EndTime = nextWeekStart
                };
            }

            foreach (var weeklyRest in weeklyRests)
            {
                // A rest whose named week start matches no marker gets its own week of seven days
                // from that start.
                if (!weekActivityDictionary.ContainsKey(weeklyRest.FirstDayOfWeekTheRestBelongsTo))
                {
                    weekActivityDictionary[weeklyRest.FirstDayOfWeekTheRestBelongsTo] = new WeekActivity
                    {
                        StartTime = weeklyRest.FirstDayOfWeekTheRestBelongsTo,
                        EndTime = weeklyRest.FirstDayOfWeekTheRestBelongsTo.AddDays(7)
                    };
                }
                // Weeks built from markers have their rest list created here, on the first rest
                // that reaches them.
                if (weekActivityDictionary[weeklyRest.FirstDayOfWeekTheRestBelongsTo].WeekRests == null)
                {
                    weekActivityDictionary[weeklyRest.FirstDayOfWeekTheRestBelongsTo].WeekRests = new List<WeeklyRestActivity>();
                }
                weekActivityDictionary[weeklyRest.FirstDayOfWeekTheRestBelongsTo].WeekRests.Add(weeklyRest);
            }

            // Dictionary order is not relied on; weeks are sorted by start before returning.
            return weekActivityDictionary.Values.OrderBy(x => x.StartTime).ToList();
        }

        /// <summary>
        /// Adds the week just before the index and then the one before that, so rests come nearest
        /// week first, not in time order; indexes below zero are skipped.
        /// </summary>
        public static List<WeeklyRestActivity> GetPreviousTwoWeeksActivity(this List<WeekActivity> weekActivities,int nextWeekIndex)
        {
            var previousTwoWeekRests = new List<WeeklyRestActivity>();
            if (nextWeekIndex - 1 >= 0)
            {
                previousTwoWeekRests.AddRange(weekActivities[nextWeekIndex - 1].WeekRests);
            }
            if (nextWeekIndex - 2 >= 0)
            {
                previousTwoWeekRests.AddRange(weekActivities[nextWeekIndex - 2].WeekRests);
            }
            return previousTwoWeekRests;
        }

        /// <summary>
        /// Adds the weeks at index+1 and index+2 where they exist, in that order.
        /// </summary>
        public static List<WeeklyRestActivity> GetNextTwoWeeksActivity(this List<WeekActivity> weekActivities, int previousWeekIndex)
        {
            var nextTwoWeekRests = new List<WeeklyRestActivity>();
            if (previousWeekIndex + 1 < weekActivities.Count)
            {
                nextTwoWeekRests.AddRange(weekActivities[previousWeekIndex + 1].WeekRests);
            }
            if (previousWeekIndex + 2 < weekActivities.Count)
            {
                nextTwoWeekRests.AddRange(weekActivities[previousWeekIndex + 2].WeekRests);
            }
            return nextTwoWeekRests;
        }
    }
}
