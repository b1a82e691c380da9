/*
 * Pulls the rest and no-data periods for a time window out of a start-ordered activity list, in
 * variants that differ in how activities at the window borders are trimmed. Each variant merges
 * its selection in NoDataAndRestAsSameTypes mode before filtering. Touching Rest and NoData pieces
 * therefore come back as one entry, even when they belong to different drivers or sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.ViolationAlgorithm.Algorithms.Interfaces;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class RestEventExtension
    {
        public static List<DriverActivity> SortedListGetAllRestsBetween(this List<DriverActivity> sortedDriverActivities, DateTime startTime, DateTime endTime)
        {
            var result = sortedDriverActivities.SortedListGetEventsBetween(startTime, endTime, SearchMode.StartTimeBased);

            if (result.Any())
            {
                var lastResult = result.Last();
                // Only the last activity is trimmed, by replacing it with a clone that ends at
                // endTime; the first activity is left as selected.
                if (lastResult.EndTime > endTime)
                {
                    var neededLastResult = (DriverActivity)lastResult.Clone();
                    neededLastResult.EndTime = endTime;
                    result.Remove(lastResult);
                    result.Add(neededLastResult);
                }
            }

            return result.MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes).FindAll(i => i.Type == DriverActivity.ActivityTypes.Rest || i.Type == DriverActivity.ActivityTypes.NoData);
        }

        public static List<DriverActivity> SortedListGetAllRestsBetweenNotCutted(this List<DriverActivity> sortedDriverActivities, RestEvent ignoreThisRest, DateTime startTime, DateTime endTime)
        {
            var result = sortedDriverActivities.SortedListGetAllRestsBetweenNotCutted(startTime, endTime);
            // Removes entries that BaseEvent.AreEqual matches to ignoreThisRest only when they end
            // before endTime, so one that reaches endTime stays.
            if (ignoreThisRest != null)
            {
                result.RemoveAll(i => BaseEvent.AreEqual(i, ignoreThisRest) && i.EndTime < endTime);
            }

            return result;
        }

        public static List<DriverActivity> SortedListGetAllRestsBetweenNotCutted(this List<DriverActivity> sortedDriverActivities, DateTime startTime, DateTime endTime)
        {
            return sortedDriverActivities.SortedListGetEventsBetweenNotCutted(startTime, endTime).MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes).FindAll(i => i.Type == DriverActivity.ActivityTypes.Rest || i.Type == DriverActivity.ActivityTypes.NoData);
        }

        /// <summary>
        /// Works the same way, but the window selection comes from
        /// SortedListGetEventsBetweenCutAtBeginBorder.
        /// </summary>
        public static List<DriverActivity> SortedListGetAlllRestsBetweenCutAtBeginBorder(this List<DriverActivity> sortedDriverActivities, DateTime startTime, DateTime endTime)
        {
            return sortedDriverActivities.SortedListGetEventsBetweenCutAtBeginBorder(startTime, endTime).MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSameTypes).FindAll(i => i.Type == DriverActivity.ActivityTypes.Rest || i.Type == DriverActivity.ActivityTypes.NoData);
        }
    }
}
