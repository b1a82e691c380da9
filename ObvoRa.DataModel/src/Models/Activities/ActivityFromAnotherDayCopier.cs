/*
 * Copies the activities of one source day onto a set of target days of a destination driver, and
 * can skip target days that already hold activities or attestations. The destination driver's
 * activities for the whole span of target dates are loaded into one shared list field. The copied
 * activities are added to that list, and SaveModifiedDriver then writes it back.
 * CopyActivitiesToDatesForDriver runs the steps in a fixed order inside one unit of work: remove
 * attestations, copy, save, store in-memory changes, update violations, commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;

namespace ObvoRa.DataModel.Models.Activities
{
    public class ActivityFromAnotherDayCopier
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IActivitiesLoader _activitiesLoader;
        private readonly IViolationUpdater _violationUpdater;
        /// <summary>
        /// Shared by CheckActivitiesExistance, CopyActivitiesToDatesForDriver,
        /// CopyActivityToDestinationDriver and SaveModifiedDriver, so its contents are whatever the
        /// last load plus later additions left; overlapping calls on one instance would share it.
        /// </summary>
        private List<Containers.DriverActivity.DriverActivity> _destinationDriverActivities;

        public ActivityFromAnotherDayCopier(IUnitOfWorkFactory unitOfWorkFactory, IActivitiesLoader activitiesLoader, IViolationUpdater violationUpdater)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _activitiesLoader = activitiesLoader;
            _violationUpdater = violationUpdater;
        }

        /// <summary>
        /// Returns, in ascending order, the target dates whose local day overlaps any activity
        /// other than NoData. The activities are loaded once for the range from the earliest date
        /// to the day after the latest and then tested per day in memory. For example, with targets
        /// on the 3rd and 5th, an activity from 23:00 on the 4th to 01:00 on the 5th marks only the
        /// 5th.
        /// </summary>
        public List<DateTime> CheckActivitiesExistance(Containers.Driver.Driver destinationDriver, List<DateTime> targetDates)
        {
            var result = new List<DateTime>();
            // Empty input returns at once, before First() and Last() could throw on an empty list.
            if (!targetDates.Any()) return result;
            var orderedTargetDates = targetDates.OrderBy(x => x).ToList();

            _destinationDriverActivities = _activitiesLoader.LoadActivities(destinationDriver, orderedTargetDates.First().ConvertToUniversalTime(), orderedTargetDates.Last().AddDays(1).ConvertToUniversalTime(), true);

            foreach (var targetDate in orderedTargetDates)
            {
                var dayStart = targetDate.ConvertToUniversalTime();
                var dayEnd = targetDate.AddDays(1).ConvertToUniversalTime();
                // Both comparisons are strict, so an activity ending exactly at midnight does not
                // mark the following day.
                if (_destinationDriverActivities.Any(a => a.Type != Containers.DriverActivity.DriverActivity.ActivityTypes.NoData && a.StartTime < dayEnd && a.EndTime > dayStart))
                    result.Add(targetDate);
            }

            return result;
        }

        /// <summary>
        /// Keeps input order; the Contains check stops a date passed twice from being reported
        /// twice. It opens its own unit of work.
        /// </summary>
        public List<DateTime> CheckAttestationsExistance(Containers.Driver.Driver destinationDriver, List<DateTime> targetDates)
        {
            var result = new List<DateTime>();
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var attestationStorage = new DriverAttestationStorage(unitOfWork);
                foreach (var targetDate in targetDates)
                    if (attestationStorage.LoadAttestations(destinationDriver, targetDate.ConvertToUniversalTime(), targetDate.AddDays(1).ConvertToUniversalTime()).Any() && !result.Contains(targetDate))
                        result.Add(targetDate);
            }
            return result;
        }

        /// <summary>
        /// With shouldOverride false, dates that already have activities or attestations are
        /// dropped, so their data stays untouched. With true, attestations on every target date are
        /// removed and the copies are added next to the existing activities.
        /// </summary>
        public void CopyActivitiesToDatesForDriver(Containers.Driver.Driver sourceDriver, Containers.Driver.Driver destinationDriver, DateTime sourceDate, List<DateTime> targetDates, bool shouldOverride)
        {
            if (!shouldOverride)
                targetDates = targetDates.Except(CheckActivitiesExistance(destinationDriver, targetDates)).Except(CheckAttestationsExistance(destinationDriver, targetDates)).ToList();
            // Nothing is loaded or written when no dates are left after filtering.
            if (!targetDates.Any()) return;
            var orderedTargetDates = targetDates.OrderBy(x => x).ToList();

            // A reload is needed because CheckActivitiesExistance may have filled the shared list
            // for the wider, unfiltered range.
            _destinationDriverActivities = _activitiesLoader.LoadActivities(destinationDriver, orderedTargetDates.First().ConvertToUniversalTime(), orderedTargetDates.Last().AddDays(1).ConvertToUniversalTime(), true);

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                RemoveExistingAttestations(unitOfWork, destinationDriver, orderedTargetDates);
                CopyActivities(sourceDriver, sourceDate, orderedTargetDates);
                SaveModifiedDriver(destinationDriver);
                unitOfWork.StoreInMemoryChanges();
                // Violations are recomputed for the destination driver after the copied activities
                // are stored and before the single Commit.
                _violationUpdater.Update(destinationDriver, true, true, unitOfWork);
                unitOfWork.Commit();
            }
        }

        private void RemoveExistingAttestations(IUnitOfWork unitOfWork, Containers.Driver.Driver destinationDriver, List<DateTime> targetDates)
        {
            var destinationAttestationStorage = new DriverAttestationStorage(unitOfWork);
            destinationAttestationStorage.Remove(destinationDriver, targetDates);
        }

        private void CopyActivities(Containers.Driver.Driver sourceDriver, DateTime sourceDate, List<DateTime> targetDates)
        {
            foreach (var activityToCopy in _activitiesLoader.LoadActivities(sourceDriver, sourceDate.ConvertToUniversalTime(), sourceDate.AddDays(1).ConvertToUniversalTime(), true))
            {
                DateTime adjustedActivityStart;
                DateTime adjustedActivityEnd;
                CutDatesToMatchTargetDate(sourceDate, activityToCopy, out adjustedActivityStart, out adjustedActivityEnd);
                CopyActivityToDestinationDriver(activityToCopy, adjustedActivityStart, adjustedActivityEnd, targetDates);
            }
        }

        /// <summary>
        /// Converts the activity to local time and clamps it to [date, date + 1 day]. An activity
        /// from 22:00 the previous day to 02:00 becomes 00:00–02:00. One running past midnight ends
        /// at 00:00 of the next day.
        /// </summary>
        private void CutDatesToMatchTargetDate(DateTime date, Containers.DriverActivity.DriverActivity activityToCopy, out DateTime adjustedStartTime, out DateTime adjustedEndTime)
        {
            adjustedStartTime = activityToCopy.StartTime.ConvertToLocalTime();
            adjustedEndTime = activityToCopy.EndTime.ConvertToLocalTime();

            if (adjustedStartTime < date)
                adjustedStartTime = date;

            if (adjustedEndTime > date.AddDays(1))
                adjustedEndTime = date.AddDays(1);
        }

        /// <summary>
        /// Each copy keeps the clipped time of day and is flagged as user-modified; CopyContent
        /// supplies the rest from the source activity. The end lands on the day after the target
        /// when the clipped start and end differ in Day. Example: 20:00 to next-day 00:00 becomes
        /// 20:00 on the target to 00:00 on target + 1.
        /// </summary>
        private void CopyActivityToDestinationDriver(Containers.DriverActivity.DriverActivity activity, DateTime startTime, DateTime endTime, List<DateTime> targetDates)
        {
            foreach (var targetDate in targetDates)
            {
                var newStart = ReplaceDayInDate(startTime, targetDate);
                var newEnd = ReplaceDayInDate(endTime, startTime.Day == endTime.Day ? targetDate : targetDate.AddDays(1));
                var copiedActivity = new Containers.DriverActivity.DriverActivity
                                         {
                                             StartTime = newStart.ConvertToUniversalTime(),
                                             EndTime = newEnd.ConvertToUniversalTime(),
                                             IsModifiedByUser = true
                                         };
                copiedActivity.CopyContent(activity, false);

                // Every modifier wraps the same shared list, so each copy is added to the list
                // that SaveModifiedDriver later writes.
                var modifier = new DriverActivityCollectionModifier(_destinationDriverActivities);
                modifier.AddNewActivity(copiedActivity);
            }
        }

        private DateTime ReplaceDayInDate(DateTime currentDate, DateTime targetDate)
        {
            // Keeps hour, minute and second only: milliseconds are dropped and the result has
            // DateTimeKind.Unspecified.
            return new DateTime(targetDate.Year, targetDate.Month, targetDate.Day, currentDate.Hour, currentDate.Minute, currentDate.Second);
        }

        private void SaveModifiedDriver(Containers.Driver.Driver destinationDriver)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var storage = new UserModifiedDriverActivityStorage(unitOfWork, destinationDriver);
                var writer = new DriverActivitiesWriter(destinationDriver, storage);
                writer.SaveActivitiesChanges(_destinationDriverActivities);
            }
        }
    }
}
