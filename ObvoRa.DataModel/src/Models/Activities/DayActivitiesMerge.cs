/*
 * Merges two day-by-day activity sequences, each sorted by ascending ActivityDayLocalTimeDate,
 * into one sorted list in the way a merge sort does. Two cursors advance through the lists. A day
 * found in only one list is copied through unchanged. A day found in both is combined into one new
 * record by the type-specific MergeDayActivity overloads. In that record the presence and
 * completeness flags are ORed, the violation count is the maximum, and the activity list is the
 * longer of the two. The output is only ordered if both inputs are ordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Models.Activities
{

    public class DayActivitiesMerge
    {

        /// <summary>
        /// Example: first days [1, 3] and second days [2, 3] give day 1 from the first list, then
        /// day 2 from the second, then a single combined day 3. Neither input list is modified.
        /// </summary>
        public static List<T> Merge<T>(List<T> firstDayActivitiesOrdered, List<T> secondDayActivitiesOrdered) where T : DayActivityBase
        {
            List<T> mergedDayActivities = new List<T>();

            // Cursors into the first and second list. A cursor past the end makes GetItem return
            // null, which the comparisons below treat as "list exhausted".
            int activityIndex = 0;
            int backupIndex = 0;

            T firstSequenceItem = GetItem(activityIndex, firstDayActivitiesOrdered);
            T secondSequenceItem = GetItem(backupIndex, secondDayActivitiesOrdered);

            // The loop ends only when both lists are exhausted. Each pass advances at least one
            // cursor.
            while (firstSequenceItem != null || secondSequenceItem != null)
            {

                // Same calendar date in both lists, so both entries collapse into one and both
                // cursors move on.
                if (AreDayEqual(firstSequenceItem, secondSequenceItem))
                {
                    var type = typeof(T);

                    // T is resolved at runtime here because the two MergeDayActivity overloads
                    // build different concrete record types.
                    if (type == typeof(DriverDayActivity))
                    {
                        var mergedActivity = MergeDayActivity(firstSequenceItem as DriverDayActivity, secondSequenceItem as DriverDayActivity);
                        mergedDayActivities.Add(mergedActivity as T);
                    }

                    if (type == typeof (VehicleDayActivity))
                    {   
                        var mergedActivity = MergeDayActivity(firstSequenceItem as VehicleDayActivity, secondSequenceItem as VehicleDayActivity);
                        mergedDayActivities.Add(mergedActivity as T);
                    }

                    activityIndex++;
                    firstSequenceItem = GetItem(activityIndex, firstDayActivitiesOrdered);

                    backupIndex++;
                    secondSequenceItem = GetItem(backupIndex, secondDayActivitiesOrdered);

                    continue;
                }

                // The first item is later, or the first list is exhausted (a null first counts as
                // greater), so the earlier second item is emitted.
                if (AreDayGreater(firstSequenceItem, secondSequenceItem))
                {
                    mergedDayActivities.Add(secondSequenceItem);

                    backupIndex++;
                    secondSequenceItem = GetItem(backupIndex, secondDayActivitiesOrdered);

                    continue;
                }

                // The mirror case covers a later second item or an exhausted second list.
                if(AreDayGreater(secondSequenceItem, firstSequenceItem))
                {
                    mergedDayActivities.Add(firstSequenceItem);

                    activityIndex++;
                    firstSequenceItem = GetItem(activityIndex, firstDayActivitiesOrdered);

                    continue;
                }

            }

            return mergedDayActivities;
        }

        /// <summary>
        /// Returns null instead of throwing once the index reaches Count, so callers can step past
        /// the end safely.
        /// </summary>
        private static T GetItem<T>(int itemIndex, List<T> dayActivities) where T: DayActivityBase
        {
            if (itemIndex < dayActivities.Count )
            {
                return dayActivities[itemIndex];
            }
            return null;
        }

        /// <summary>
        /// A null on either side is never equal, so an exhausted list cannot match a real day.
        /// </summary>
        private static bool AreDayEqual(DayActivityBase firstSequenceItem, DayActivityBase secondSequenceItem)
        {
            if (firstSequenceItem == null || secondSequenceItem == null)
            {
                return false;
            }

            return firstSequenceItem.ActivityDayLocalTimeDate.Equals(secondSequenceItem.ActivityDayLocalTimeDate);
        }

        /// <summary>
        /// Null sorts after every real item, so a remaining non-null item is always taken first.
        /// Two nulls return false, although the loop never calls this with both null.
        /// </summary>
        private static bool AreDayGreater(DayActivityBase firstSequenceItem, DayActivityBase secondSequenceItem)
        {
            if (firstSequenceItem == null && secondSequenceItem == null)
            {
                return false;
            }

            if (firstSequenceItem == null)
            {
                return true;
            }

            if (secondSequenceItem == null)
            {
                return false;
            }

            return firstSequenceItem.ActivityDayLocalTimeDate > secondSequenceItem.ActivityDayLocalTimeDate;
        }

        /// <summary>
        /// The date is copied from the first item, which is correct because this is only called for
        /// equal dates. Each flag is true if either source has it, and ViolationCount keeps the
        /// larger count.
        /// </summary>
        private static DriverDayActivity MergeDayActivity(DriverDayActivity firstSequenceItem, DriverDayActivity secondSequenceItem)
        {
            var activities = MergeActivities(firstSequenceItem.ActivitiesInDay, secondSequenceItem.ActivitiesInDay);

            return new DriverDayActivity()
            {
                ActivityDayLocalTimeDate = firstSequenceItem.ActivityDayLocalTimeDate,
                DriverCardActivityPresent = firstSequenceItem.DriverCardActivityPresent || secondSequenceItem.DriverCardActivityPresent,
                CoDriverCardActivityPresent = firstSequenceItem.CoDriverCardActivityPresent || secondSequenceItem.CoDriverCardActivityPresent,
                VehicleActivityPresent = firstSequenceItem.VehicleActivityPresent || secondSequenceItem.VehicleActivityPresent,
                CompleteDriverCardActivity = firstSequenceItem.CompleteDriverCardActivity || secondSequenceItem.CompleteDriverCardActivity,
                CompleteCoDriverActivity = firstSequenceItem.CompleteCoDriverActivity || secondSequenceItem.CompleteCoDriverActivity,
                CompleteVehicleActivity = firstSequenceItem.CompleteVehicleActivity || secondSequenceItem.CompleteVehicleActivity,
                ManualEntry = firstSequenceItem.ManualEntry || secondSequenceItem.ManualEntry,
                ViolationCount = GetMax(firstSequenceItem.ViolationCount, secondSequenceItem.ViolationCount),
                DriverCardReadEvent = firstSequenceItem.DriverCardReadEvent || secondSequenceItem.DriverCardReadEvent,
                ActivitiesInDay =  activities
            };
        }

        /// <summary>
        /// Same combination as the driver overload, but with TachographReadEvent in place of
        /// ManualEntry, DriverCardReadEvent and ViolationCount.
        /// </summary>
        private static VehicleDayActivity MergeDayActivity(VehicleDayActivity firstSequenceItem, VehicleDayActivity secondSequenceItem)
        {
            var activities = MergeActivities(firstSequenceItem.ActivitiesInDay, secondSequenceItem.ActivitiesInDay);

            return new VehicleDayActivity()
            {
                ActivityDayLocalTimeDate = firstSequenceItem.ActivityDayLocalTimeDate,
                DriverCardActivityPresent = firstSequenceItem.DriverCardActivityPresent || secondSequenceItem.DriverCardActivityPresent,
                CoDriverCardActivityPresent = firstSequenceItem.CoDriverCardActivityPresent || secondSequenceItem.CoDriverCardActivityPresent,
                VehicleActivityPresent = firstSequenceItem.VehicleActivityPresent || secondSequenceItem.VehicleActivityPresent,
                CompleteDriverCardActivity = firstSequenceItem.CompleteDriverCardActivity || secondSequenceItem.CompleteDriverCardActivity,
                CompleteCoDriverActivity = firstSequenceItem.CompleteCoDriverActivity || secondSequenceItem.CompleteCoDriverActivity,
                CompleteVehicleActivity = firstSequenceItem.CompleteVehicleActivity || secondSequenceItem.CompleteVehicleActivity,
                TachographReadEvent = firstSequenceItem.TachographReadEvent || secondSequenceItem.TachographReadEvent,
                ActivitiesInDay = activities
            };
        }

        private static int GetMax(int first, int second)
        {
            return first > second ? first : second; 
        }

        /// <summary>
        /// The activity lists are not interleaved: the longer list wins whole. If one list is null,
        /// the other is returned, and that may also be null.
        /// </summary>
        private static List<DriverActivity> MergeActivities(List<DriverActivity> firstActivities, List<DriverActivity> secondActivities)
        {
            if (firstActivities == null)
            {
                return secondActivities;
            }

            if (secondActivities == null)
            {
                return firstActivities;
            }

            // On equal counts the first list is kept, for example 4 versus 4 entries returns
            // firstActivities.
            return firstActivities.Count < secondActivities.Count ? secondActivities : firstActivities;
        }

    }
}
