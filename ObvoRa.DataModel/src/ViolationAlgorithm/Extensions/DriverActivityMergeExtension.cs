/*
 * Coalesces touching driver activities of a start-ordered list into single entries, with a mode
 * deciding which differences keep neighbours apart. MergeSameTypes walks the list once. It carries
 * an accumulated activity and flushes it when the next activity fails any of the private Are*
 * predicates. Those predicates read the mode: the two NoDataAndRestAsSameTypes modes ignore
 * driver, source and object kind, while the SeparateTypes modes require exact type, crew and
 * manual-entry matches.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    public static class DriverActivityMergeExtension
    {
        /// <summary>
        /// From loosest to strictest: the first mode joins Rest and NoData whatever the crew flag,
        /// _SeparateCrew also needs equal Crew, and the SeparateTypes mode needs the same driver,
        /// source flags, object kind, type, crew and manual entry. _IgnoreSource drops only the
        /// source-flag check.
        /// </summary>
        public enum MergeingMode
        {
            NoDataAndRestAsSameTypes,
            NoDataAndRestAsSameTypes_SeparateCrew,
            NoDataAndRestAsSeparateTypes_SeparateCrew_SeparateManualEntry,
            NoDataAndRestAsSeparateTypes_SeparateCrew_SeparateManualEntry_IgnoreSource,
        }

        public static List<T> MergeSameTypes<T>(this List<T> sortedEventsList) where T : DriverActivity
        {
            // The default is the strict SeparateTypes_SeparateCrew_SeparateManualEntry mode.
            return MergeSameTypes(sortedEventsList, MergeingMode.NoDataAndRestAsSeparateTypes_SeparateCrew_SeparateManualEntry);
        }
        
        public static List<T> MergeSameTypes<T>(this List<T> sortedEventsList, MergeingMode mergingMode) where T : DriverActivity
        {
            var resultList = new List<T>();

            T lastActivity = null;
            foreach (var activity in sortedEventsList) {
                if (lastActivity == null)
                {
                    lastActivity = activity;
                } 
                else if (AreSameDrivers(lastActivity, activity, mergingMode)
                    && AreSameSources(lastActivity, activity, mergingMode)
                    && AreSameTypes(lastActivity, activity, mergingMode)
                    && AreNeighbors(lastActivity, activity)
                    && AreObjectTypesIdentical(lastActivity, activity, mergingMode))
                {
                    // The accumulated activity is cloned before each change, so the input
                    // instances keep their values; activities that never merge go into the result
                    // as the original instances.
                    lastActivity = lastActivity.Clone() as T;

                    // Flags are OR-ed, the first non-zero UserModifiedActivityId wins, and
                    // Modified takes the later value with null treated as older: null and 09:00
                    // give 09:00, while 10:00 and 09:00 give 10:00.
                    lastActivity.Changed |= activity.Changed;
                    lastActivity.IsModifiedByUser |= activity.IsModifiedByUser;
                    lastActivity.UserModifiedActivityId = lastActivity.UserModifiedActivityId != 0 ? lastActivity.UserModifiedActivityId : activity.UserModifiedActivityId;
                    lastActivity.Modified = (activity.Modified == null || (lastActivity.Modified != null && lastActivity.Modified.Value >= activity.Modified.Value)) ? lastActivity.Modified : activity.Modified;
                   
                    // In the two modes that join Rest and NoData, a merged run ends up Rest if any
                    // piece is Rest, and NoData only when every piece is NoData.
                    if (lastActivity.Type == DriverActivity.ActivityTypes.NoData
                        && activity.Type == DriverActivity.ActivityTypes.Rest)
                    {
                        lastActivity.Type = DriverActivity.ActivityTypes.Rest;
                    }

                    // Only EndTime moves; StartTime and all properties not set above stay those of
                    // the run's first activity.
                    lastActivity.EndTime = activity.EndTime;
                }
                else
                {
                    resultList.Add(lastActivity);
                    lastActivity = activity;
                }
            }

            // Flushes the final run; an empty input leaves lastActivity null and returns an empty
            // list.
            if (lastActivity != null)
            {
                resultList.Add(lastActivity);
            }

            return resultList;
        }

        /// <summary>
        /// Both activities or neither must be a VehicleSourceDriverActivity, subclasses included
        /// through is; the two NoDataAndRestAsSameTypes modes skip this check.
        /// </summary>
        private static bool AreObjectTypesIdentical(DriverActivity prevActivity, DriverActivity activity, MergeingMode mergingMode)
        {
            if (mergingMode == MergeingMode.NoDataAndRestAsSameTypes_SeparateCrew || mergingMode == MergeingMode.NoDataAndRestAsSameTypes)
            {
                return true;
            }

            if ((prevActivity is VehicleSourceDriverActivity == false && activity is VehicleSourceDriverActivity == true)
                || (prevActivity is VehicleSourceDriverActivity == true && activity is VehicleSourceDriverActivity == false))
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// Requires exact contact, so any gap or overlap, even one tick, keeps activities apart.
        /// </summary>
        private static bool AreNeighbors(DriverActivity prevActivity, DriverActivity activity)
        {
            return prevActivity.EndTime == activity.StartTime;
        }

        private static bool AreSameDrivers(DriverActivity prevActivity, DriverActivity activity, MergeingMode mergingMode)
        {
            if (mergingMode == MergeingMode.NoDataAndRestAsSameTypes_SeparateCrew || mergingMode == MergeingMode.NoDataAndRestAsSameTypes)
            {
                return true;
            }

            return prevActivity.EqualsDriver(activity);
        }

        /// <summary>
        /// Here source means the DriverCardActivityPresent and VehicleActivityPresent flags, and
        /// both must match in the strict mode.
        /// </summary>
        private static bool AreSameSources(DriverActivity prevActivity, DriverActivity activity, MergeingMode mergingMode)
        {
            if (mergingMode == MergeingMode.NoDataAndRestAsSameTypes_SeparateCrew || mergingMode == MergeingMode.NoDataAndRestAsSameTypes
                || mergingMode == MergeingMode.NoDataAndRestAsSeparateTypes_SeparateCrew_SeparateManualEntry_IgnoreSource)
            {
                return true;
            }

            return prevActivity.DriverCardActivityPresent == activity.DriverCardActivityPresent
                && prevActivity.VehicleActivityPresent == activity.VehicleActivityPresent;
        }

        /// <summary>
        /// A mode that finds no match falls through the later blocks, which test other modes, and
        /// ends at false.
        /// </summary>
        private static bool AreSameTypes(DriverActivity activity1, DriverActivity activity2, MergeingMode mergingMode)
        {
            if (mergingMode == MergeingMode.NoDataAndRestAsSameTypes)
            {
                if (activity1.Type == activity2.Type
                || (activity1.Type == DriverActivity.ActivityTypes.Rest && activity2.Type == DriverActivity.ActivityTypes.NoData)
                || (activity2.Type == DriverActivity.ActivityTypes.Rest && activity1.Type == DriverActivity.ActivityTypes.NoData))
                {
                    return true;
                }
            }
            if (mergingMode == MergeingMode.NoDataAndRestAsSameTypes_SeparateCrew)
            {
                if (activity1.Type == activity2.Type
                 || (activity1.Type == DriverActivity.ActivityTypes.Rest && activity2.Type == DriverActivity.ActivityTypes.NoData)
                 || (activity2.Type == DriverActivity.ActivityTypes.Rest && activity1.Type == DriverActivity.ActivityTypes.NoData))
                {
                    if (activity1.Crew == activity2.Crew)
                    {
                        return true;
                    }
                }
            }

            if (mergingMode == MergeingMode.NoDataAndRestAsSeparateTypes_SeparateCrew_SeparateManualEntry || mergingMode == MergeingMode.NoDataAndRestAsSeparateTypes_SeparateCrew_SeparateManualEntry_IgnoreSource)
            {
                if (activity1.Type == activity2.Type 
                    && activity1.Crew == activity2.Crew
                    && activity1.ManualEntry == activity2.ManualEntry)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
