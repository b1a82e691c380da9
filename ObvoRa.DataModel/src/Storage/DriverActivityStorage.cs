/*
 * Stores and reads a driver's recorded activities through the unit of work, keyed by the card
 * numbers on the driver's cards. Reads go through GetActivityEntities, which filters activity rows
 * by card number and projects them into light DTOs that LoadActivities converts to business
 * objects and sorts. AddOrUpdate loads the current activities, merges the incoming ones against
 * them, copies vehicle data from the incoming rows onto matching stored rows that lack a vehicle,
 * and then adds, updates or deletes rows from the merge result. Deletion either removes activities
 * ending at or before a time limit or removes all activities for the driver's cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ObvoRa.DataModel.Collections;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage.Interfaces;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using DriverActivity = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Holds no state besides the unit of work, so each call reads the database again.
    /// </summary>
    public class DriverActivityStorage : IDriverActivityStorage
    {
        private readonly IUnitOfWork _unitOfWork;

        public DriverActivityStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public ICollection<RelatedDriverActivity> LoadActivities(Driver driver)
        {
            // Reads here are done without change tracking; the entities are only projected and
            // converted, never edited in place.
            using (_unitOfWork.SetNoTracking())
            {
                // Activities of every card the driver holds are gathered, so a driver with several
                // cards gets one combined list.
                var activityEntities = GetActivityEntities(driver.DriverCards.Select(i => i.CardNumber));

                if (activityEntities == null)
                {
                    return new List<RelatedDriverActivity>();
                }

                // ToList runs the query before the conversion, so the conversion and the sort
                // happen in memory. Activities with the same start are ordered by their end, e.g.
                // 08:00–09:00 comes before 08:00–10:00.
                var activities = activityEntities.ToList()
                    .ConvertToBusinessObject()
                    .OrderBy(activity => activity.StartTime)
                    .ThenBy(activity => activity.EndTime);

                return activities.ToList();
            }
        }
        
        /// <summary>
        /// Returns each calendar day on which at least one activity starts, once per day.
        /// Activities starting at 08:00 and 22:00 on the same day yield a single date at midnight.
        /// </summary>
        public List<DateTime> GetActivityDays(Driver driver)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var activityEntities = GetActivityEntities(driver.DriverCards.Select(i => i.CardNumber));

                // The grouping by year, month and day runs in the query; the DateTime values are
                // built only after the ToList, in memory. If the query is null the result is null
                // rather than an empty list.
                var activityDays = activityEntities?.GroupBy(i => new { i.StartTime.Year, i.StartTime.Month, i.StartTime.Day })
                                                   .Select(i => new { i.Key.Year, i.Key.Month, i.Key.Day })
                                                   .ToList()
                                                  .Select(i => new DateTime(i.Year, i.Month, i.Day))
                                                  .ToList();

                return activityDays;
            }
        }

        /// <summary>
        /// Save new or merge existing entries
        /// </summary>
        public void AddOrUpdate(Driver driver, ICollection<RelatedDriverActivity> driverActivities)
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The stored activities are loaded first because the merge needs them to decide
                // which incoming entries are new and which change existing ones.
                var mergeDriverActivities = LoadActivities(driver);
                var mergeResult = DriverActivityMerge.Merge(mergeDriverActivities, driverActivities);

                // This must run before the writes below, since it replaces ChangedElements with a
                // list that also holds the stored entries whose vehicle data it filled in.
                SetMissingVehicleInformationsForExistingActivitiesBugFix(mergeDriverActivities, driverActivities, mergeResult);

                if (mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
                {
                    AddRange(mergeResult.NewAddElements);
                }

                if (mergeResult.ChangedElements != null)
                {
                    // Changed entries with a real time span are updated; entries whose start
                    // equals their end are deleted in the next block instead.
                    if (mergeResult.ChangedElements.Any(e => e.StartTime != e.EndTime))
                    {
                        UpdateRange(mergeResult.ChangedElements.Where(e => e.StartTime != e.EndTime).ToList());
                    }
                }

                if (mergeResult.ChangedElements != null)
                {
                    if (mergeResult.ChangedElements.Any(e => e.StartTime == e.EndTime))
                    {
                        DeleteRange(mergeResult.ChangedElements.Where(e => e.StartTime == e.EndTime).ToList());
                    }
                }
            }
        }

        /// <summary>
        /// A null time limit deletes every activity of the driver's cards; otherwise only
        /// activities ending at or before the limit are deleted. A driver without cards leaves the
        /// database untouched.
        /// </summary>
        public void DeleteOldActivities(Driver driver, DateTime? timeLimit)
        {
            var cardIds = driver.DriverCards.Select(i => i.DriverCardId).ToList();

            if (!cardIds.Any())
            {
                return;
            }

            if (!timeLimit.HasValue)
            {
                _unitOfWork.DriverActivities.DeleteByExpression(x => cardIds.Any(y => y == x.DriverCardEntityId));
                return;
            }

            _unitOfWork.DriverActivities.DeleteByExpression(x => x.EndTime <= timeLimit && cardIds.Any(y => y == x.DriverCardEntityId));
        }



        /// <summary>
        /// Key made of start, end and activity type, used to pair a stored activity with an
        /// incoming one covering the same time and type.
        /// </summary>
        private class DriverActivityHeader
        {
            private readonly DateTime _startTime;
            private readonly DateTime _endTime;
            private readonly DriverActivity.ActivityTypes _type;

            public DriverActivityHeader(DriverActivity source)
            {
                _startTime = source.StartTime;
                _endTime = source.EndTime;
                _type = source.Type;
            }

            public override bool Equals(object obj)
            {
                var header = obj as DriverActivityHeader;
                if(header == null)
                {
                    return false;
                }

                return Equals(header);
            }

            private bool Equals(DriverActivityHeader other)
            {
                // Two headers match only when start, end and type are all equal; vehicle data
                // plays no part.
                return _startTime.Equals(other._startTime) && _endTime.Equals(other._endTime) && _type == other._type;
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Start and end hashes are each multiplied by 397 before being combined with
                    // XOR, and unchecked lets the products wrap instead of throwing on overflow.
                    var hashCode = _startTime.GetHashCode() * 397;
                    hashCode = hashCode ^ (_endTime.GetHashCode() * 397);
                    hashCode = hashCode ^ (int)_type;
                    return hashCode;
                }
            }
        }
        
        /// <summary>
        /// A stored entry is taken up only when an incoming entry has the same header, the stored
        /// entry has vehicle id 0, and the incoming vehicle id differs; it then receives the
        /// incoming registration number and vehicle id.
        /// </summary>
        private void SetMissingVehicleInformationsForExistingActivitiesBugFix(
            ICollection<RelatedDriverActivity> existingActivities,
            ICollection<RelatedDriverActivity> newActivities,
            MergeResult<RelatedDriverActivity> mergeResult)
        {
            #region BugFix: Update vehicle registration number if it has changed.

            if (existingActivities == null || newActivities == null)
            {
                return;
            }

            // vehicle registration number has been changed. It was not updated in the existing entries!
            var newActivitiesDictionary = newActivities.ToDistinctDictionary(x => new DriverActivityHeader(x));
            var updatedActivities = new List<RelatedDriverActivity>();

            foreach (var existingEntity in existingActivities)
            {
                var header = new DriverActivityHeader(existingEntity);
                RelatedDriverActivity newEntry;

                // entry with same time and dcv does not exist
                if (!newActivitiesDictionary.TryGetValue(header, out newEntry))
                    continue;

                // existing entry with same time and dcv has no vehicle
                if (existingEntity.VehicleIdentificationId != 0)
                    continue;

                // new entry with same time and dcv HAS a vehicle - the vehicle registration number has been changed!
                if (existingEntity.VehicleIdentificationId == newEntry.VehicleIdentificationId)
                    continue;
                
                // update missing informations and save in db!
                existingEntity.SetRelatedVehicleIdentification(newEntry.VehicleRegistrationNumber, newEntry.VehicleIdentificationId);
                // Collected entries are written back by UpdateRange, or DeleteRange if their start
                // equals their end, through the replaced ChangedElements list.
                updatedActivities.Add(existingEntity);
            }

            if (mergeResult.ChangedElements != null)
            {
                foreach (var activity in mergeResult.ChangedElements)
                {
                    // Merge changes already in the list, by Equals, are skipped so the same
                    // activity is not written twice.
                    if (!updatedActivities.Any(x => x.Equals(activity)))
                    {
                        updatedActivities.Add(activity);
                    }
                }
            }

            // ChangedElements is replaced even when the merge produced none, so afterwards it
            // holds at least the vehicle corrections.
            mergeResult.ChangedElements = updatedActivities;

            #endregion
        }

        private void AddRange(ICollection<RelatedDriverActivity> driverActivities)
        {
            var activityEntities = driverActivities.ConvertToEntity().ToList();
            _unitOfWork.DriverActivities.Add(activityEntities);
        }

        private void UpdateRange(ICollection<RelatedDriverActivity> driverActivities)
        {
            var activityEntities = driverActivities.ConvertToEntity().ToList();
            _unitOfWork.DriverActivities.Update(activityEntities);
        }

        private void DeleteRange(ICollection<RelatedDriverActivity> driverActivities)
        {
            // Deletion works on the activity ids only; the rest of each activity is not needed.
            var ids = driverActivities.Select(x => x.ActivityId).ToList();
            // Ids are deleted in batches of 5000; 12000 ids give three calls with 5000, 5000 and
            // 2000 ids.
            while (ids.Any())
            {
                // List contains limitation. More than 5000 elements leads to too deep expression in generated queries.
                var limitedIdsToDelete = ids.Take(5000).ToList();
                _unitOfWork.DriverActivities.DeleteByExpression(x => limitedIdsToDelete.Contains(x.DriverActivityEntityId));
                ids = ids.Skip(5000).ToList();
            }
        }

        /// <summary>
        /// Returns a query that has not run yet, so the caller decides when it runs and whether it
        /// is grouped or materialized.
        /// </summary>
        private IQueryable<DriverActivityLightDto> GetActivityEntities(IEnumerable<DriverCardNumber> driverCards)
        {
            // Matching goes by card number value, not by card id, so activities are found even
            // when the driver only carries the numbers of its cards.
            var cardNumbers = driverCards.Select(i => i.Value).ToList();
            
            var entries = _unitOfWork.DriverActivities
                                       .IncludeRelation(activity => activity.VehicleIdentification)
                                       .IncludeRelation(activity => activity.DriverCard)
                                       .GetAll()
                                       .Where(i => cardNumbers.Contains(i.DriverCard.CardNumber));
            
            // Activities without a vehicle get empty strings for the three registration fields
            // instead of null. DriverCardActivityPresent is false only for the NoData type.
            return entries.Select(entity => new DriverActivityLightDto()
            {
                DriverActivityEntityId = entity.DriverActivityEntityId,
                StartTime = entity.StartTime,
                EndTime = entity.EndTime,
                Type = entity.Type,
                Source = entity.Source,
                Slot = entity.Slot,
                Crew = entity.Crew,
                FerryTrainCrossing = entity.FerryTrainCrossing,
                ManualEntry = entity.ManualEntry,
                Created = entity.Created,
                Modified = entity.Modified,

                DriverCardEntityId = entity.DriverCardEntityId,
                CardNumber = entity.DriverCard.CardNumber,
                CardIssuingNationCode = entity.DriverCard.CardIssuingNationCode,
                VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                
                AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty,

                DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
            });
        }
    }
}
