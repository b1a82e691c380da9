namespace ObvoRa.DataModel.ViolationAlgorithm.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataModel.Extensions;

    using DriverActivity =
   ObvoRa.DataModel.Containers.DriverActivity.DriverActivity;

    /// <summary>
    /// The driver activity out of scope extension.
    /// </summary>
    public static class DriverActivityOutOfScopeExtension
    {
        /// <summary>
        /// The convert to entity.
        /// </summary>
        /// <param name="outOfScope">
        /// The out of scope.
        /// </param>
        /// <returns>
        /// The <see cref="DriverOutOfScopeEntity"/>.
        /// </returns>
        public static DriverOutOfScopeEntity ConvertToEntity(this Containers.DriverActivity.OutOfScope outOfScope)
        {
            return new DriverOutOfScopeEntity
                       {
                           StartTime = outOfScope.StartTime,
                           EndTime = outOfScope.EndTime,
                           DriverOutOfScopeEntityId = outOfScope.OutOfScopeId
                       };
        }

        /// <summary>
        /// The convert to business object.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <returns>
        /// The <see cref="ObvoRa.DataModel.Containers.DriverActivity.OutOfScope"/>.
        /// </returns>
        public static Containers.DriverActivity.OutOfScope ConvertToBusinessObject(this DriverOutOfScopeEntity entity)
        {
            return new Containers.DriverActivity.OutOfScope
                       {
                           StartTime = entity.StartTime,
                           EndTime = entity.EndTime,
                           OutOfScopeId = entity.DriverOutOfScopeEntityId
                       };
        }

        /// <summary>
        /// The fill driver activities with out of scope driving condition.
        /// </summary>
        /// <param name="driverActivitiesOrdered">
        /// The driver activities ordered.
        /// </param>
        /// <param name="outOfScopes">
        /// The out of scopes.
        /// </param>
        /// <param name="addTolerance">
        /// The add Tolerance.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<T> FillDriverActiviesWithOutOfScopeDrivingCondition<T, TOoS>(this List<T> driverActivitiesOrdered, List<TOoS> outOfScopes, bool addTolerance) where T : DriverActivity
            where TOoS : Containers.DriverActivity.OutOfScope
        {
            // A new list is built from the same activity instances. Splitting replaces instances
            // in this list, but flag changes on unsplit activities also show through the caller's
            // objects.
            var driverActivitiesResult = new List<T>(driverActivitiesOrdered);

            foreach (var outOfScope in outOfScopes)
            {
                var modified = false;

                // Only driving activities that overlap the out-of-scope period are picked. The
                // times are truncated to keep borders in line with how activities are split.
                var drivingActivitiesInScope = GetDrivingActivitiesInScope(outOfScope, driverActivitiesResult);

                if (!drivingActivitiesInScope.Any())
                {
                    continue;
                }

                // Finds the driving activity that crosses the out-of-scope start, if any. When
                // addTolerance is set, an activity whose border lies within one minute of the
                // split is not split.
                var activityToSplitAtStart = GetActivitiesToSplit(
                    drivingActivitiesInScope,
                    outOfScope.StartTime.Truncate(),
                    addTolerance);

                var activityToSplitAtEnd = GetActivitiesToSplit(
                    drivingActivitiesInScope,
                    outOfScope.EndTime.Truncate(),
                    addTolerance);

                var splitResultActivities = new List<T>();

                // When one activity covers both borders, it is split twice into five pieces.
                // Splitting it separately for start and end would duplicate it.
                if (AreSameActivities(activityToSplitAtStart, activityToSplitAtEnd))
                {
                    splitResultActivities.AddRange(
                        SplitDouble(
                            activityToSplitAtStart,
                            outOfScope.StartTime.Truncate(),
                            outOfScope.EndTime.Truncate(),
                            outOfScope.IsModifiedByUser));
                }
                else
                {
                    splitResultActivities.AddRange(
                        Split(
                            activityToSplitAtStart,
                            outOfScope.StartTime.Truncate(),
                            outOfScopeAfterSplitTime: true,
                            isUserModifiedOutOfScope: outOfScope.IsModifiedByUser));
                    splitResultActivities.AddRange(
                        Split(
                            activityToSplitAtEnd,
                            outOfScope.EndTime.Truncate(),
                            outOfScopeAfterSplitTime: false,
                            isUserModifiedOutOfScope: outOfScope.IsModifiedByUser));
                }

                if (splitResultActivities.Any())
                {
                    modified = true;
                    // The original activities that were split are removed from both lists. Their
                    // replacement pieces are added below.
                    RemoveFromCollections(
                        activityToSplitAtStart,
                        drivingActivitiesInScope,
                        driverActivitiesResult);
                    RemoveFromCollections(
                        activityToSplitAtEnd,
                        drivingActivitiesInScope,
                        driverActivitiesResult);

                    driverActivitiesResult.AddRange(splitResultActivities);
                }

                // This marks every driving activity left in scope, and that includes activities
                // only partly inside when tolerance stopped them from being split.
                drivingActivitiesInScope.ForEach(i =>
                    {
                        i.OutOfScopeDriving = true;
                    });

                if (outOfScope.IsModifiedByUser)
                {
                    drivingActivitiesInScope.ForEach(i =>
                        {
                            i.Changed = true;
                        });
                }

                // Adding the split pieces after the flags are set keeps their own flags. Pieces
                // outside the period keep OutOfScopeDriving false.
                drivingActivitiesInScope.AddRange(splitResultActivities);

                if (modified)
                {
                    // The list is re-sorted after each change, because later out-of-scope periods
                    // use binary searches that need start-time order.
                    driverActivitiesResult = driverActivitiesResult.OrderBy(i => i.StartTime)
                        .ThenBy(i => i.EndTime)
                        .ToList();
                }
            }

            return driverActivitiesResult;
        }

        /// <summary>
        /// The get driving activities in scope.
        /// </summary>
        /// <param name="outOfScope">
        /// The out of scope.
        /// </param>
        /// <param name="driverActivitiesOrdered">
        /// The driver activities ordered.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        private static List<T> GetDrivingActivitiesInScope<T, TOoS>(TOoS outOfScope, List<T> driverActivitiesOrdered) where T : DriverActivity
            where TOoS : Containers.DriverActivity.OutOfScope
        {
            var startActivityIndex = GetFirstActivityInScopeIndex(driverActivitiesOrdered, outOfScope.StartTime.Truncate());
            var endActivityIndex = GetLastActivityInScopeIndex(driverActivitiesOrdered, outOfScope.EndTime.Truncate());

            var result = new List<T>();

            if ((startActivityIndex < 0) || (endActivityIndex < 0))
            {
                return result;
            }

            for (var i = startActivityIndex; i <= endActivityIndex; i++)
            {
                var driverActivity = driverActivitiesOrdered[i];

                if (driverActivity.Type == DriverActivity.ActivityTypes.Driving)
                {
                    result.Add(driverActivity);
                }
            }

            return result;
        }

        /// <summary>
        /// The get first activity in scope index.
        /// </summary>
        /// <param name="driverActivitiesOrdered">
        /// The driver activities ordered.
        /// </param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private static int GetFirstActivityInScopeIndex<T>(List<T> driverActivitiesOrdered, DateTime startTime) where T : DriverActivity
        {
            // Starts from the last activity that begins before startTime, because it may overlap
            // the start of the period.
            var activityLessStart = driverActivitiesOrdered.SortedListGetFirstLessStartTimeBased(startTime);
            if (activityLessStart < 0)
            {
                activityLessStart = 0;
            }

            for (var i = activityLessStart; i < driverActivitiesOrdered.Count; i++)
            {
                var driverActivity = driverActivitiesOrdered[i];

                if (driverActivity.EndTime > startTime)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The get last activity in scope index.
        /// </summary>
        /// <param name="driverActivitiesOrdered">
        /// The driver activities ordered.
        /// </param>
        /// <param name="endTime">
        /// The end time.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private static int GetLastActivityInScopeIndex<T>(
            List<T> driverActivitiesOrdered,
            DateTime endTime) where T : DriverActivity
        {
            // Moves backward from the first activity starting at or after endTime to find the last
            // one that starts before it.
            var activityGE = driverActivitiesOrdered.SortedListGetFirstGreatOrEqualStartTimeBased(endTime);
            if (activityGE < 0)
            {
                activityGE = driverActivitiesOrdered.Count - 1;
            }

            for (var i = activityGE; i > -1; i--)
            {
                var driverActivity = driverActivitiesOrdered[i];

                if (driverActivity.StartTime < endTime)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The get activities to split.
        /// </summary>
        /// <param name="driverActivitiesOrdered">
        /// The driver activities ordered.
        /// </param>
        /// <param name="splitBorder">
        /// The split border.
        /// </param>
        /// <returns>
        /// The <see cref="DriverActivity"/>.
        /// </returns>
        private static T GetActivitiesToSplit<T>(
            List<T> driverActivitiesOrdered,
            DateTime splitBorder,
            bool addTolerance) where T : DriverActivity
        {
            if (addTolerance)
            {
                // With tolerance, the split border must be more than one minute inside the
                // activity. Example: for 10:00 to 10:30, a border at 10:00:30 does not split.
                return driverActivitiesOrdered.FirstOrDefault(i => i.StartTime.AddMinutes(1) < splitBorder && i.EndTime.AddMinutes(-1) > splitBorder);
            }

            return driverActivitiesOrdered.FirstOrDefault(i => i.StartTime < splitBorder && i.EndTime > splitBorder);
        }

        /// <summary>
        /// The are same activities.
        /// </summary>
        /// <param name="toSplitActivitiesAtStart">
        /// The to split activities at start.
        /// </param>
        /// <param name="toSplitActivitiesAtEnd">
        /// The to split activities at end.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private static bool AreSameActivities<T>(T toSplitActivitiesAtStart, T toSplitActivitiesAtEnd) where T : DriverActivity
        {
            if ((toSplitActivitiesAtStart == null) || (toSplitActivitiesAtEnd == null))
            {
                return false;
            }

            // Equals may be overridden by DriverActivity. Otherwise it compares references.
            return toSplitActivitiesAtStart.Equals(toSplitActivitiesAtEnd);
        }

        /// <summary>
        /// The split.
        /// </summary>
        /// <param name="toSplitActivity">
        /// The to split activity.
        /// </param>
        /// <param name="splitTime">
        /// The split time.
        /// </param>
        /// <param name="outOfScopeAfterSplitTime">
        /// The out of scope after split time.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        private static List<T> Split<T>(
            T toSplitActivity,
            DateTime splitTime,
            bool outOfScopeAfterSplitTime,
            bool isUserModifiedOutOfScope) where T : DriverActivity
        {
            var splitActivities = new List<T>();

            if (toSplitActivity == null)
            {
                return splitActivities;
            }

            // Clones are used so that the original activity stays unchanged until
            // RemoveFromCollections takes it out.
            var splitActivityFirst = (T)toSplitActivity.Clone();
            var splitActivitySecond = (T)toSplitActivity.Clone();
            var restActivity = (T)toSplitActivity.Clone();

            splitActivityFirst.EndTime = splitTime.Truncate();
            splitActivitySecond.StartTime = splitTime.Truncate();

            if (outOfScopeAfterSplitTime)
            {
                splitActivityFirst.OutOfScopeDriving = false;
                splitActivitySecond.OutOfScopeDriving = true;

                if (isUserModifiedOutOfScope)
                {
                    splitActivitySecond.Changed = true;
                }
            }
            else
            {
                splitActivityFirst.OutOfScopeDriving = true;
                splitActivitySecond.OutOfScopeDriving = false;

                if (isUserModifiedOutOfScope)
                {
                    splitActivityFirst.Changed = true;
                }
            }

            // A zero-length rest at the split time is put between the two driving pieces. Example:
            // a split at 10:00 gives drive to 10:00, rest 10:00 to 10:00, and drive from 10:00.
            restActivity.StartTime = splitTime;
            restActivity.EndTime = splitTime;
            restActivity.Type = DriverActivity.ActivityTypes.Rest;
            restActivity.OutOfScopeDriving = false;

            splitActivities.Add(splitActivityFirst);
            splitActivities.Add(restActivity);
            splitActivities.Add(splitActivitySecond);

            return splitActivities;
        }

        /// <summary>
        /// The remove from collections.
        /// </summary>
        /// <param name="toRemoveActivity">
        /// The to remove activity.
        /// </param>
        /// <param name="drivingActivities">
        /// The driving activities.
        /// </param>
        /// <param name="driverActivitiesOrdered">
        /// The driver activities ordered.
        /// </param>
        private static void RemoveFromCollections<T>(
            T toRemoveActivity,
            List<T> drivingActivities,
            List<T> driverActivitiesOrdered) where T : DriverActivity
        {
            if (toRemoveActivity != null)
            {
                drivingActivities.Remove(toRemoveActivity);
                driverActivitiesOrdered.Remove(toRemoveActivity);
            }
        }

        /// <summary>
        /// The split double.
        /// </summary>
        /// <param name="toSplitActivity">
        /// The to split activity.
        /// </param>
        /// <param name="startTime">
        /// The start time.
        /// </param>
        /// <param name="endTime">
        /// The end time.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        private static List<T> SplitDouble<T>(
            T toSplitActivity,
            DateTime startTime,
            DateTime endTime,
            bool isUserModifiedOutOfScope) where T : DriverActivity
        {
            // The last piece of the first split is the out-of-scope part, and it is split again at
            // the end time. The result is drive, rest, drive, rest, drive.
            var split = Split(toSplitActivity, startTime, outOfScopeAfterSplitTime: true, isUserModifiedOutOfScope: isUserModifiedOutOfScope);

            var splitAtStart = split.Last();
            split.Remove(splitAtStart);

            split.AddRange(Split(splitAtStart, endTime, outOfScopeAfterSplitTime: false, isUserModifiedOutOfScope: isUserModifiedOutOfScope));

            return split;
        }
    }
}
