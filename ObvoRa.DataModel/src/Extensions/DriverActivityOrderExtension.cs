namespace ObvoRa.DataModel.Extensions
{
    using System.Collections.Generic;

    using ObvoRa.DataModel.Containers.DriverActivity;

    using System.Linq;

    /// <summary>
    /// Provides extension for List of activities.
    /// </summary>
    public static class DriverActivityOrderExtension
    {
        /// <summary>
        /// Extension to order the activities from the smallest (from 00:00:00 to MaxValue) and imports the information
        /// that the noData activity in same minute should be always the first one.
        /// </summary>
        /// <typeparam name="T">Type of DriverActivity.</typeparam>
        /// <param name="orderedList">List of objects to be altered.</param>
        /// <returns>Ordered list by timeSpan of  <see cref="DriverActivity"/>.</returns>
        public static List<T> OrderByNoDataAsFirstActivityInTheMinute<T>(this List<T> orderedList)
            where T : DriverActivity
        {
            // A copy is reordered so the caller's list stays unchanged.
            var resultList = new List<T>(orderedList);

            if (!resultList.Any())
            {
                return resultList;
            }

            // noData marks the first item of the latest start time found so far; NoData entries
            // with that same start are moved in front of it.
            int noDataIndex = 0;
            T noData = resultList[noDataIndex];

            T lastTimeImportenceItem = resultList.Last();

            for (int i = 0; i < resultList.Count; i++)
            {
                T activity = resultList[i];

                // A later start begins a new group, and its first item becomes the place to insert
                // at.
                if (activity.StartTime > noData.StartTime)
                {
                    noDataIndex = i;
                    noData = activity;
                }
                
                if (activity.Type != DriverActivity.ActivityTypes.NoData)
                {
                    continue;
                }

                // A NoData entry that is already first in its group stays where it is.
                if (noDataIndex == i)
                {
                    continue;
                }

                //it is last noData with same timing => break
                if (activity.StartTime == lastTimeImportenceItem.StartTime)
                {
                    // NoData entries with the same start as the last item are left in place, and
                    // the loop ends there.
                    break;
                }

                // Removing at i and inserting at a lower index keeps the count and leaves the next
                // item at i + 1, so nothing is skipped.
                resultList.RemoveAt(i);
                resultList.Insert(noDataIndex, activity);
            }

            return resultList;
        }
    }
}
