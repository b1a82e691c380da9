/*
 * Turns a list of edited driver activities into add, update and delete calls on the user-modified
 * activity store for one driver. SaveActivitiesChanges cleans and merges the incoming list and
 * matches it by UserModifiedActivityId against the rows already stored in the same time window. It
 * also marks stored rows that a changed activity fully covers for deletion.
 * FixAfterMergeActivities then cancels delete/add or delete/update pairs that would leave a row as
 * it is, and only after that is anything written. RemoveUserChangesForDates instead hands day
 * periods to the events writer, which works on the same storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Models.Events;
using ObvoRa.DataModel.ViolationAlgorithm.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Storage.Interfaces;

namespace ObvoRa.DataModel.Models.Activities
{
    public class DriverActivitiesWriter : IDriverActivitiesWriter
    {
        /// <summary>
        /// Built over the same storage instance as _userModifiedStorage, so both write paths act on
        /// one store.
        /// </summary>
        private readonly DriverEventsWriterModel<DriverActivity> _eventsWriter;
        private readonly IUserModifiedActivityStorage _userModifiedStorage;
        private readonly Driver _driver;

        public DriverActivitiesWriter(Driver driver, IUserModifiedActivityStorage userModifiedStorage)
        {
            _eventsWriter = new DriverEventsWriterModel<DriverActivity>(userModifiedStorage);
            _userModifiedStorage = userModifiedStorage;
            _driver = driver;
        }

        /// <summary>
        /// Only rows of _driver are compared, and only within the window from the first item's
        /// StartTime to the last item's EndTime, so stored rows outside that span are never updated
        /// or deleted.
        /// </summary>
        public void SaveActivitiesChanges(IList<DriverActivity> activities)
        {
            // An empty list returns here, before First() and Last(), which would throw on it.
            if (!activities.Any())
                return;
            DateTime startTime = activities.First().StartTime;
            DateTime endTime = activities.Last().EndTime;

            // Drops items with zero or negative duration and merges neighbours per the given mode.
            // It then keeps only user-modified items whose type is neither NoData nor None;
            // anything else is never written.
            var sanitizedChanges =
                    activities.Where(x => x.Duration > TimeSpan.Zero).ToList()
                    .MergeSameTypes(DriverActivityMergeExtension.MergeingMode.NoDataAndRestAsSeparateTypes_SeparateCrew_SeparateManualEntry_IgnoreSource)
                    .Where(newEvent => newEvent.IsModifiedByUser
                                       && DriverActivity.ActivityTypes.NoData != newEvent.Type
                                       && DriverActivity.ActivityTypes.None != newEvent.Type).ToList();

            ICollection<DriverActivity> existingActivities = _userModifiedStorage.LoadUserModifiedEvents(new List<Driver>() { _driver }, startTime, endTime);
            // ToDictionary throws ArgumentException if two loaded rows share the same
            // UserModifiedActivityId.
            Dictionary<int, DriverActivity> existingActivitesById = existingActivities.ToDictionary(x => x.UserModifiedActivityId);

            var changedActivities = new List<DriverActivity>();
            var toAddActivities = new List<DriverActivity>();
            var toUpdateActivities = new List<DriverActivity>();
            var shouldBeDeletedActivities = new List<DriverActivity>();
            // Ids of stored rows that receive an update; those rows are excluded from the deletion
            // pass below.
            var updatedIds = new HashSet<int>();

            DriverActivity previousChange = null;
            foreach (var change in sanitizedChanges)
            {
                // A change equal, per Equals, to the one handled just before is skipped, so
                // consecutive duplicates produce a single write.
                if (previousChange != null && change.Equals(previousChange))
                    continue;

                if (existingActivitesById.ContainsKey(change.UserModifiedActivityId))
                {
                    var existingEvent = existingActivitesById[change.UserModifiedActivityId];
                    // A stored row whose content already matches is left alone; only a real
                    // difference leads to an update.
                    if (!change.ContentEqualsWithoutOutOfScope(existingEvent))
                    {
                        toUpdateActivities.Add(change);
                        changedActivities.Add(change);
                        updatedIds.Add(change.UserModifiedActivityId);
                    }
                }
                else if (change.StartTime != change.EndTime)
                {
                    // Ids not found in storage become new rows, but only when start and end
                    // differ.
                    toAddActivities.Add(change);
                    changedActivities.Add(change);
                }
                previousChange = change;
            }

            // A stored row that was not updated is deleted when any added or updated activity
            // spans it. For example, a stored 08:00–09:00 row is deleted under a new 07:30–10:00
            // activity.
            foreach (DriverActivity eventFromRanger in existingActivitesById.Values)
            {
                if (!updatedIds.Contains(eventFromRanger.UserModifiedActivityId)
                    && IsActivityCoveredByNewOne(eventFromRanger, changedActivities))
                {
                    shouldBeDeletedActivities.Add(eventFromRanger);
                }
            }

            // Runs before the storage calls, so cancelled pairs are never written.
            FixAfterMergeActivities(toAddActivities, toUpdateActivities, shouldBeDeletedActivities);

            _userModifiedStorage.AddRange(toAddActivities);
            // Updates that have shrunk to zero length go to DeleteRange instead of UpdateRange.
            _userModifiedStorage.UpdateRange(toUpdateActivities.Where(x => x.StartTime != x.EndTime).ToList());
            _userModifiedStorage.DeleteRange(toUpdateActivities.Where(x => x.StartTime == x.EndTime).ToList());
            _userModifiedStorage.DeleteRange(shouldBeDeletedActivities);
        }

        /// <summary>
        /// When a row is both deleted and re-added, or deleted and updated under its own id, with the
        /// same start, end and type, both operations are dropped. The stored row already matches, so it stays
        /// untouched. Example: delete 08:00–09:00 Driving plus add 08:00–09:00 Driving leaves
        /// neither.
        /// </summary>
        private void FixAfterMergeActivities(List<DriverActivity> toAddEvents, List<DriverActivity> toUpdateEvents, List<DriverActivity> toDeleteEvents)
        {
            // Iterates a copy because toDeleteEvents is changed inside the loop; removing from the
            // list being enumerated would throw InvalidOperationException.
            foreach (var toDelete in toDeleteEvents.ToList())
            {
                DriverActivity containsInAddActivities = toAddEvents.FirstOrDefault(x => x.StartTime == toDelete.StartTime && x.EndTime == toDelete.EndTime && x.Type == toDelete.Type);

                if (containsInAddActivities != null)
                {
                    toDeleteEvents.Remove(toDelete);
                    toAddEvents.Remove(containsInAddActivities);
                    continue;
                }
                // Unlike the add check, an update cancels a delete only when it also carries the
                // same UserModifiedActivityId.
                DriverActivity containsInUpdateActivities = toUpdateEvents.FirstOrDefault(x => x.UserModifiedActivityId == toDelete.UserModifiedActivityId && x.StartTime == toDelete.StartTime && x.EndTime == toDelete.EndTime && x.Type == toDelete.Type);

                if (containsInUpdateActivities != null)
                {
                    toDeleteEvents.Remove(toDelete);
                    toUpdateEvents.Remove(containsInUpdateActivities);
                }
            }
        }
        
        /// <summary>
        /// Bounds are inclusive: a changed activity with exactly the same start and end counts as
        /// covering the stored one.
        /// </summary>
        private bool IsActivityCoveredByNewOne(DriverActivity existingActivity, List<DriverActivity> changedActivities)
        {
            foreach (DriverActivity changedActivity in changedActivities)
            {
                if (changedActivity.StartTime <= existingActivity.StartTime && changedActivity.EndTime >= existingActivity.EndTime)
                    return true;
            }
            return false;
        }
        
        public void RemoveUserChangesForDates(List<DateTime> daysToRemove)
        {
            // Loads every stored user-modified event, with no driver or time filter, and passes
            // that full list with the periods to the events writer.
            var changedActivities = _userModifiedStorage.LoadUserModifiedEvents().ToList();
            var periodsToRevertActivities = GetActivityPeriodsForDates(daysToRemove);
            _eventsWriter.RemoveEventsForPeriod(periodsToRevertActivities, changedActivities);
        }

        public List<DriverEventsPeriod> GetActivityPeriodsForDates(List<DateTime> daysToRemove)
        {
            // A new finder is created on each call, so no state is kept between calls.
            var periodFinder = new DriverEventsPeriodFinder();
            return periodFinder.GetPeriodForDays(daysToRemove);
        }
    }
}
