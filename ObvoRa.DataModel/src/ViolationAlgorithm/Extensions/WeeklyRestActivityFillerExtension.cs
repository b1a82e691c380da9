/*
 * Inserts extra weekly rests wherever two consecutive weekly rests lie further apart than the
 * allowed distance. Candidates come from the driver's rests inside the gap, longest first, and
 * each is added as a reduced weekly rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.WeeklyRest;
using ObvoRa.DataModel.ViolationsCharges;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class WeeklyRestActivityFillerExtension
    {
        public static List<WeeklyRestActivity> FillWithRestsEnsuringRestInterval(this List<WeeklyRestActivity> weeklyRests, List<DriverActivity> sortedDriverActivities, TimeSpan maxDistanceBetweenWeekRests, int minimalWeekRestDuration)
        {
            var resultList = new List<WeeklyRestActivity>();

            var weeklyRestsCount = weeklyRests.Count;
            // Each rest except the last is copied, followed by any rests found in the gap after
            // it; the last rest is added after the loop, so one rest yields itself and an empty
            // list yields an empty list.
            for (var i = 0; i < weeklyRestsCount - 1; i++)
            {
                var currentRest = weeklyRests[i];
                var nextRest = weeklyRests[i + 1];
                resultList.Add(currentRest);
                var noRestPeriodStartTime = currentRest.EndTime;
                var noRestPeriodEndTime = nextRest.StartTime;
                var timeBetween = noRestPeriodEndTime - noRestPeriodStartTime;
                if (timeBetween > maxDistanceBetweenWeekRests)
                {
                    //Add missing rests
                    var missingRestsNumber = (int) (timeBetween.Ticks/maxDistanceBetweenWeekRests.Ticks);
                    var missingRests = GetDurationTopRestsBetween(sortedDriverActivities, noRestPeriodStartTime,
                        noRestPeriodEndTime, missingRestsNumber, minimalWeekRestDuration);
                    if (missingRests.Any())
                    {
                        // Added rests come longest first, not in time order.
                        resultList.AddRange(missingRests);
                    }
                }
            }
            if (weeklyRests.Any())
            {
                resultList.Add(weeklyRests.Last());
            }

            return resultList;
        }

        private static List<WeeklyRestActivity> GetDurationTopRestsBetween(List<DriverActivity> sortedDriverActivities, DateTime noRestPeriodStartTime, DateTime noRestPeriodEndTime, int missingRestsNumber, int minimalWeekRestDuration)
        {
            var missingRests = new List<WeeklyRestActivity>();
            var missingRest = sortedDriverActivities.SortedListGetAllRestsBetween(noRestPeriodStartTime, noRestPeriodEndTime);
            // Only gaps starting on or after FirstAmountsChangeDate demand the minimal duration,
            // given in whole hours; earlier gaps accept candidates of any length.
            if (noRestPeriodStartTime >= ViolationAmountsChangesHistory.FirstAmountsChangeDate)
            {
                missingRest = missingRest.Where(x => x.Duration >= new TimeSpan(minimalWeekRestDuration, 0, 0)).ToList();
            }

            var missingRestsTop = missingRest.OrderByDescending(i => i.Duration).Take(missingRestsNumber);
            foreach (var rest in missingRestsTop)
            {
                // Every chosen rest becomes a reduced weekly rest, whatever its length.
                var missingRestActivity = new WeeklyReducedRestActivity
                {
                    StartTime = rest.StartTime,
                    EndTime = rest.EndTime,
                    RestActivityEndTime = rest.EndTime
                };
                missingRests.Add(missingRestActivity);
            }
            return missingRests;
        }
    }
}
