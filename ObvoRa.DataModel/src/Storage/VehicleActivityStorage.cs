/*
 * Loads, merges and deletes vehicle activity records through one shared unit of work. It can find
 * them by a vehicle's registration numbers, by a driver's card numbers or by stored card ids. Read
 * methods open a no-tracking scope and project rows into VehicleActivityLightDto inside the query.
 * They then convert the list into VehicleSourceDriverActivity objects. Vehicle-based reads query
 * slot 0 and slot 1 separately and append the slot 1 rows after the slot 0 rows. AddOrUpdate loads
 * the stored activities, merges the incoming ones into them, and turns the merge result into add,
 * update and delete calls without calling SaveChanges itself.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Implements the storage interface over a single unit of work. Apart from that unit of work
    /// the class holds no state, so each public method builds its own queries and keeps nothing
    /// between calls.
    /// </summary>
    public class VehicleActivityStorage : Interfaces.IVehicleActivityStorage

    {
        /// <summary>
        /// Shared by every method. Read methods wrap their queries in the scope returned by
        /// SetNoTracking, while the write methods call it directly.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Takes the unit of work that every query and write of this instance runs through.
        /// </summary>
        public VehicleActivityStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Finds the vehicle activities recorded with any of the driver's cards, across every
        /// vehicle and slot and with no period limit. Rows are matched by card number text, so a
        /// number stored on two card rows is found through both. The driver is passed to the
        /// conversion together with the list.
        /// </summary>
        public ICollection<VehicleSourceDriverActivity> LoadActivities(Containers.Driver.Driver driver)
        {
            using(_unitOfWork.SetNoTracking())
			{
                // Empty card numbers are dropped so they never match a stored card. A driver with
                // no usable number gets an empty result.
                var cardNumbers = driver.DriverCards.Select(i => i.CardNumber.Value).Where(x => !string.IsNullOrEmpty(x)).ToList();
                
                // Rows without a card are filtered out before the CardNumber match, so the card
                // null checks in the projection always see a card here. VehicleActivityPresent is
                // set to true and DriverCardActivityPresent to false for every row, whatever its
                // type.
                return _unitOfWork.VehicleActivities
                    .IncludeRelation(activity => activity.VehicleIdentification)
                    .IncludeRelation(activity => activity.DriverCard)
                    .GetAll()
                    .Where(i => i.DriverCard != null)
                    .Where(i => cardNumbers.Contains(i.DriverCard.CardNumber))
                    .Select(entity => new VehicleActivityLightDto
                    {
                        VehicleActivityPresent = true,
                        DriverCardActivityPresent = false,
                        VehicleActivityEntityId = entity.VehicleActivityEntityId,
                        StartTime = entity.StartTime,
                        EndTime = entity.EndTime,
                        Type = entity.Type,
                        Slot = entity.Slot,
                        Crew = entity.Crew,
                        FerryTrainCrossing = entity.FerryTrainCrossing,
                        ManualEntry = entity.ManualEntry,
                        DriverCardEntityId = entity.DriverCardEntityId,
                        DriverCardNumber = entity.DriverCard != null ? entity.DriverCard.CardNumber : null,
                        CardIssuingNationCode = entity.DriverCard != null ? entity.DriverCard.CardIssuingNationCode : (int?)null,
                        VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                        AliasOfRegistrationNumber = entity.VehicleIdentification.AliasOfRegistrationNumber,
                        RegistrationNumber = entity.VehicleIdentification.RegistrationNumber,
                        NotNormalizedRegistrationNumber = entity.VehicleIdentification.NotNormalizedRegistrationNumber,
                        EquipmentCurrentDateTime = entity.EquipmentCurrentDateTime,
                        Source = entity.Source
                    })
                    .ToList()
                    .ConvertToBusinessObject(driver);
			}
        }

        /// <summary>
        /// Loads every activity of the vehicle's registration numbers in both slots, with the
        /// card's driver included and no period filter.
        /// </summary>
        public ICollection<VehicleSourceDriverActivity> LoadActivities(Containers.Vehicle.Vehicle vehicle)
        {
            using(_unitOfWork.SetNoTracking()) {
                // The registration numbers stay a lazy sequence. Each of the two slot queries
                // reads their values into its own list.
                var registrationNumbers = vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber);
                var activities = this.GetActivityEntities(registrationNumbers, RelatedDriverData.IncludToResult);
                return activities?.ToList().ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Works like the vehicle overload, but keeps only activities whose span touches
        /// startDate..endDate, with both bounds included.
        /// </summary>
        public ICollection<Containers.DriverActivity.VehicleSourceDriverActivity> LoadActivities(Containers.Vehicle.Vehicle vehicle,
            DateTime startDate, DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var registrationNumbers = vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber);

                // For example, with startDate 08:00 and endDate 10:00, a row from 06:00 to 08:00
                // is kept and so is one from 10:00 to 11:00. A row from 05:00 to 07:59 is dropped.
                var activities = this.GetActivityEntities(registrationNumbers, startDate, endDate, RelatedDriverData.IncludToResult);
                return activities?.ToList().ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Pools the registration numbers of all vehicles into one query per slot. The result holds
        /// the slot 0 rows of every vehicle, ordered by start and then end, followed by the slot 1
        /// rows.
        /// </summary>
        public ICollection<Containers.DriverActivity.VehicleSourceDriverActivity> LoadActivities(List<Containers.Vehicle.Vehicle> vehicles, DateTime startDate, DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var registrationNumbers = vehicles.SelectMany(v => v.VehicleIdentifications).Select(i => i.RegistrationNumber);

                var activities =
                    this.GetActivityEntities(registrationNumbers, startDate, endDate, RelatedDriverData.IncludToResult);
                return activities?.ToList().ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Loads the vehicle activities of several drivers in one query. Rows are matched by stored
        /// card id rather than card number, and DriverId is filled from the card's driver.
        /// </summary>
        public ICollection<Containers.DriverActivity.VehicleSourceDriverActivity> LoadActivities(List<Containers.Driver.Driver> drivers, DateTime startDate, DateTime endDate)
        {
            using(_unitOfWork.SetNoTracking())
            {
                // Card ids of 0 or less are dropped because they are not stored cards. The period
                // filter is strict, so an activity that only touches a bound is not returned.
                var driverCardIds = drivers.SelectMany(d => d.DriverCards.Select(i => i.DriverCardId)).Where(x => x > 0).ToList();
                // Unlike the vehicle reads, slots are not split and no ordering is applied. The
                // filter on DriverCardEntityId means each kept row's card is one of the listed
                // drivers' cards, and DriverId is read from that card row.
                return _unitOfWork.VehicleActivities
                    .IncludeRelation(activity => activity.VehicleIdentification)
                    .IncludeRelation(activity => activity.DriverCard)
                    .IncludeRelation(activity => activity.DriverCard.Driver)
                    .GetAll()
                    .Where(i => i.DriverCardEntityId.HasValue && driverCardIds.Contains(i.DriverCardEntityId.Value))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .Select(entity => new VehicleActivityLightDto
                    {
                        VehicleActivityPresent = true,
                        DriverCardActivityPresent = false,
                        VehicleActivityEntityId = entity.VehicleActivityEntityId,
                        StartTime = entity.StartTime,
                        EndTime = entity.EndTime,
                        Type = entity.Type,
                        Slot = entity.Slot,
                        Crew = entity.Crew,
                        FerryTrainCrossing = entity.FerryTrainCrossing,
                        ManualEntry = entity.ManualEntry,
                        DriverCardEntityId = entity.DriverCardEntityId,
                        DriverCardNumber = entity.DriverCard != null ? entity.DriverCard.CardNumber : null,
                        CardIssuingNationCode = entity.DriverCard != null ? entity.DriverCard.CardIssuingNationCode : (int?)null,
                        VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                        AliasOfRegistrationNumber = entity.VehicleIdentification.AliasOfRegistrationNumber,
                        RegistrationNumber = entity.VehicleIdentification.RegistrationNumber,
                        NotNormalizedRegistrationNumber = entity.VehicleIdentification.NotNormalizedRegistrationNumber,
                        EquipmentCurrentDateTime = entity.EquipmentCurrentDateTime,
                        Source = entity.Source,
                        DriverId = entity.DriverCard.DriverEntityId
                    })
                    .ToList()
                    .ConvertToBusinessObject();
                
            }
        }

        /// <summary>
        /// Matches rows through the registration number of their vehicle identification, so rows of
        /// every identification that shares one of these numbers are removed. No no-tracking scope
        /// is opened here.
        /// </summary>
        public void DeleteImportedActivities(Containers.Vehicle.Vehicle vehicle,
            DateTime startDate, DateTime endDate)
        {
            // For example, with a period from 08:00 to 10:00, an imported row from 07:00 to 08:00
            // stays because its end is not after 08:00. An imported row from 09:00 to 12:00 is
            // removed.
            var registrationNumbers = vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber.Value).ToList();
            // Only imported activities that overlap the period strictly are removed, and the
            // change is saved right away, unlike the other write methods.
            _unitOfWork.VehicleActivities.DeleteByExpression(x => registrationNumbers.Contains(x.VehicleIdentification.RegistrationNumber) && x.Source == (int)DriverActivity.SourceType.File && x.EndTime > startDate && x.StartTime < endDate);
            _unitOfWork.SaveChanges();
        }

        /// <summary>
        /// Private overload used by AddOrUpdate. It returns the activities of both slots for all
        /// periods, and the caller chooses whether the card's driver relation is included.
        /// </summary>
        private ICollection<VehicleSourceDriverActivity> LoadActivities(Containers.Vehicle.Vehicle vehicle, RelatedDriverData relatedDriverData)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var registrationNumbers = vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber);
                var activities = this.GetActivityEntities(registrationNumbers, relatedDriverData);
                return activities?.ToList().ConvertToBusinessObject();
            }
        }

        /// <summary>
        /// Returns each calendar day on which at least one activity of the vehicle starts, one
        /// entry per day, with no time part.
        /// </summary>
        public List<DateTime> GetActivityDays(Containers.Vehicle.Vehicle vehicle)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var registrationNumbers = vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber);
                // Uses the default without driver data, because only StartTime is read from the
                // rows. Days follow the order in which they are first met: slot 0 days in
                // ascending order, then days seen only in slot 1. For example, slot 0 starts on
                // the 3rd and 5th and slot 1 on the 2nd and 3rd, which gives the 3rd, 5th and 2nd.
                var activities = this.GetActivityEntities(registrationNumbers);

                // Activities are grouped by the calendar day of their start time, so an activity
                // that crosses midnight counts only for the day it started.
                return activities?.ToList()
                    .GroupBy(i => new { i.StartTime.Year, i.StartTime.Month, i.StartTime.Day })
                    .Select(x => new { x.Key.Year, x.Key.Month, x.Key.Day })
                    .ToList()
                    .Select(i => new DateTime(i.Year, i.Month, i.Day))
                    .ToList();
            }
        }

        /// <summary>
        /// Merges the incoming activities for the vehicle with the stored ones, then stages the
        /// resulting inserts, updates and deletions on the unit of work.
        /// </summary>
        public void AddOrUpdate(Containers.Vehicle.Vehicle vehicle, ICollection<VehicleSourceDriverActivity> activities)
        {
            // Stored activities are loaded without driver data because the merge only needs the
            // activity fields. None of these calls saves changes; the caller's unit of work must
            // commit them.
            var mergeResult = VehicleActivityMerge
                    .Merge(this.LoadActivities(vehicle, RelatedDriverData.NotIncludToResult), activities);

            // New elements are inserted as converted entities. A null or empty list skips the
            // call.
            if(mergeResult.NewAddElements != null && mergeResult.NewAddElements.Any())
                this.AddRange(mergeResult.NewAddElements);
            // A changed element whose start equals its end has zero length after merging. It is
            // deleted rather than updated, so the two filters split ChangedElements with no
            // overlap.
            if(mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any(e => e.StartTime != e.EndTime))
                this.UpdateRange(mergeResult.ChangedElements.Where(e => e.StartTime != e.EndTime).ToList());
            // Elements whose merged span is empty are deleted by their ActivityId. For example, an
            // element merged to 09:00–09:00 is deleted here, while one merged to 09:00–09:30 is
            // updated above.
            if(mergeResult.ChangedElements != null && mergeResult.ChangedElements.Any(e => e.StartTime == e.EndTime))
                this.DeleteRange(mergeResult.ChangedElements.Where(e => e.StartTime == e.EndTime).ToList());
        }

        /// <summary>
        /// Converts the activities to entities and hands them to the activity set as one batch. The
        /// list is materialized first, so the conversion runs once.
        /// </summary>
        private void AddRange(ICollection<VehicleSourceDriverActivity> activities)
        {
            var entities = activities.ConvertToEntity().ToList();
            _unitOfWork.VehicleActivities.Add(entities);
        }

        /// <summary>
        /// Public, unlike AddRange and DeleteRange, so callers can write changed activities
        /// directly. Like the other staging calls it does not call SaveChanges.
        /// </summary>
        public void UpdateRange(ICollection<VehicleSourceDriverActivity> activities)
        {
            var entities = activities.ConvertToEntity().ToList();
            _unitOfWork.VehicleActivities.Update(entities);
        }

        /// <summary>
        /// Points every listed activity at the driver's last valid card by writing that single
        /// column through UpdateByExpression, one batch at a time. SaveChanges is not called here.
        /// </summary>
        public void UpdateDriver(List<VehicleSourceDriverActivity> activities, Containers.Driver.Driver driver)
        {
            // Null or empty input returns before the driver is read or any update is issued.
            if(activities == null || !activities.Any())
                return;

            // The column name is taken from the entity property by expression, so renaming the
            // property keeps this update in step.
            var _propertyName = ExpressionExtender.GetPropertyName(() => new VehicleActivityEntity().DriverCardEntityId);

            // When the driver has no valid last card, null is written into DriverCardEntityId for
            // every listed activity.
            var driverCardEntityId = driver.LastValidDriverCard?.DriverCardId;

 
            // Only ActivityId is taken from each activity. The list is replaced by its remainder
            // after every batch.
            var remainingIds = activities.Select(x => x.ActivityId).ToList();

            // Ids are sent in batches of 500 so each UpdateByExpression carries a bounded Contains
            // list. For example, 1,250 ids run as 500, 500 and 250.
            const int batchSize = 500;
            while (remainingIds.Any())
            {
                // Take and Skip on the same list cut off the next batch and keep the rest, and the
                // loop ends when the rest is empty.
                var toUpdateIds = remainingIds.Take(batchSize).ToList();
                remainingIds = remainingIds.Skip(batchSize).ToList();

                // Each batch builds a fresh toUpdateIds list. The list captured by the expression
                // therefore stays unchanged after the call.
                _unitOfWork.VehicleActivities.UpdateByExpression(x => toUpdateIds.Contains(x.VehicleActivityEntityId),
                    _propertyName, driverCardEntityId);
            }
        }

        /// <summary>
        /// Deletes rows whose VehicleActivityEntityId equals one of the ActivityId values.
        /// AddOrUpdate calls it only with a non-empty list.
        /// </summary>
        private void DeleteRange(ICollection<VehicleSourceDriverActivity> activities)
        {
            var idsToDelete = activities.Select(x => x.ActivityId).ToList();
            _unitOfWork.VehicleActivities.DeleteByExpression(x => idsToDelete.Contains(x.VehicleActivityEntityId));
        }

        /// <summary>
        /// Reads every activity of the registration numbers with no period filter. Driver data is
        /// left out unless the caller asks for it.
        /// </summary>
        private List<VehicleActivityLightDto> GetActivityEntities(IEnumerable<Containers.Vehicle.VehicleRegistrationNumber> vehicleRegistrationNumbers, RelatedDriverData relatedDriverData = RelatedDriverData.NotIncludToResult)
        {
            // Slot 0 and slot 1 are read separately and concatenated, so the result is ordered
            // within each slot, not across both.
            var activities = GetSlotActivities(vehicleRegistrationNumbers, relatedDriverData).ToList();
            var secondActivities = GetSlotActivities(vehicleRegistrationNumbers, relatedDriverData, 1).ToList();

            activities.AddRange(secondActivities);
            return activities;
        }

        private List<VehicleActivityLightDto> GetActivityEntities(IEnumerable<Containers.Vehicle.VehicleRegistrationNumber> vehicleRegistrationNumbers, DateTime startDate, DateTime endDate, RelatedDriverData relatedDriverData = RelatedDriverData.NotIncludToResult)
        {
            // Both slot queries keep activities that touch either bound of the period, since the
            // comparisons are inclusive. An activity ending exactly at startDate is returned here
            // but excluded by the driver-based overload, which uses strict comparisons.
            var activities = GetSlotActivities(vehicleRegistrationNumbers, relatedDriverData).Where(a => a.EndTime >= startDate && a.StartTime <= endDate).ToList();
            // The period filter is added to the IQueryable returned by GetSlotActivities, so it
            // becomes part of the database query instead of running after loading.
            var secondActivities = GetSlotActivities(vehicleRegistrationNumbers, relatedDriverData, 1).Where(a => a.EndTime >= startDate && a.StartTime <= endDate).ToList();

            activities.AddRange(secondActivities);
            return activities;

        }


        /// <summary>
        /// Loads rows from the driver activity set, not the vehicle activity set, for the vehicle's
        /// registration numbers over all time. It runs one ordered query per slot and leaves out
        /// manual entries.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadDriverActivities(Containers.Vehicle.Vehicle vehicle)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var result = new List<VehicleSourceDriverActivity>();
                // The rows of each slot come back ordered by start and then end, and are converted
                // before the limiting step.
                var driverFirst = this.LoadDriverActivitiesBaseQuery(vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber)).ToList().ConvertToBusinessObject().ToList();
                var driverSecond = this.LoadDriverActivitiesBaseQuery(vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber), 1).ToList().ConvertToBusinessObject().ToList();
                // The limiting step runs on each slot's list on its own before the two lists are
                // joined.
                driverFirst = driverFirst.LimitDriverAllInfinityActivity();
                driverSecond = driverSecond.LimitDriverAllInfinityActivity();

                result.AddRange(driverFirst);
                result.AddRange(driverSecond);
                return result.ToList();
            }

        }

        /// <summary>
        /// Works like the overload above, but each slot keeps only the rows overlapping the period
        /// plus the nearest row on each side, as built by the private LoadDriverActivities.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadDriverActivities(Containers.Vehicle.Vehicle vehicle, DateTime startDate, DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var result = new List<VehicleSourceDriverActivity>();
                var driverFirst = LoadDriverActivities(vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber).ToList(),
                    startDate, endDate).ToList().ConvertToBusinessObject().ToList();
                var driverSecond = LoadDriverActivities(vehicle.VehicleIdentifications.Select(i => i.RegistrationNumber).ToList(),
                    startDate, endDate, 1).ToList().ConvertToBusinessObject().ToList();
                driverFirst = driverFirst.LimitDriverAllInfinityActivity();
                driverSecond = driverSecond.LimitDriverAllInfinityActivity();

                result.AddRange(driverFirst);
                result.AddRange(driverSecond);
                return result.ToList();
            }

        }

        /// <summary>
        /// Pools the registration numbers of all vehicles. The nearest row before and after the
        /// period is therefore chosen once per slot across all vehicles, not once per vehicle.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadDriverActivities(List<Containers.Vehicle.Vehicle> vehicles, DateTime startDate, DateTime endDate)
        {
            using (_unitOfWork.SetNoTracking())
            {
                var result = new List<VehicleSourceDriverActivity>();
                var driverFirst = LoadDriverActivities(
                    vehicles.SelectMany(v => v.VehicleIdentifications).Select(i => i.RegistrationNumber).ToList(),
                    startDate, endDate).ToList().ConvertToBusinessObject().ToList();
                var driverSecond = LoadDriverActivities(
                    vehicles.SelectMany(v => v.VehicleIdentifications).Select(i => i.RegistrationNumber).ToList(),
                    startDate, endDate, 1).ToList().ConvertToBusinessObject().ToList();
                driverFirst = driverFirst.LimitDriverAllInfinityActivity();
                driverSecond = driverSecond.LimitDriverAllInfinityActivity();

                result.AddRange(driverFirst);
                result.AddRange(driverSecond);
                return result.ToList();
            }

        }

        /// <summary>
        /// For example, take rows 06:00–08:00, 08:00–10:00 and 12:00–14:00 in one slot and a period
        /// from 09:00 to 13:00. The first part gives 06:00–08:00 and the middle gives 08:00–10:00
        /// and 12:00–14:00. The last part gives nothing, because no row starts at or after 13:00.
        /// </summary>
        private IQueryable<VehicleActivityLightDto> LoadDriverActivities(List<Containers.Vehicle.VehicleRegistrationNumber> vehicleRegistrationNumbers,
            DateTime startDate, DateTime endDate, int slot = 0)
        {
            // Returns up to one activity before the period, everything overlapping it, and up to
            // one activity after it. The descending order on the first query makes Take(1) pick
            // the latest activity ending at or before startDate. Union removes rows that are
            // identical in every projected field.
            return LoadDriverActivitiesBaseQuery(vehicleRegistrationNumbers, slot, true).Where(a => a.EndTime <= startDate).Take(1)
                .Union(LoadDriverActivitiesBaseQuery(vehicleRegistrationNumbers, slot)
                .Where(a => a.EndTime > startDate && a.StartTime < endDate))
                .Union(LoadDriverActivitiesBaseQuery(vehicleRegistrationNumbers, slot).Where(a => a.StartTime >= endDate).Take(1));
        }

        /// <summary>
        /// Base query over the driver activity set for the given registration numbers and one slot.
        /// Manually entered rows are left out, and DriverCardActivityPresent is false for NoData
        /// rows.
        /// </summary>
        private IQueryable<VehicleActivityLightDto> LoadDriverActivitiesBaseQuery(IEnumerable<Containers.Vehicle.VehicleRegistrationNumber> vehicleRegistrationNumbers,
            int slot = 0, bool orderDescending = false)
        {
            // The values are copied into a list so that the Contains in the filter works against a
            // fixed set.
            var registrationNumbers = vehicleRegistrationNumbers.Select(i => i.Value).ToList();
            // Only the vehicle identification is included, and the card and driver fields are read
            // inside the projection. VehicleActivityEntityId, VehicleActivityPresent and Source
            // are not set by this projection. EquipmentCurrentDateTime comes from the vehicle
            // identification here, while GetSlotActivities takes it from the activity row.
            var activities = _unitOfWork.DriverActivities
                .IncludeRelation(activity => activity.VehicleIdentification)
                .GetAll()
                .Where(entity => registrationNumbers.Contains(entity.VehicleIdentification.RegistrationNumber) && entity.Slot == slot && !entity.ManualEntry)
                .Select(entity => new VehicleActivityLightDto
                {
                    DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                    StartTime = entity.StartTime,
                    EndTime = entity.EndTime,
                    Type = entity.Type,
                    Slot = entity.Slot,
                    Crew = entity.Crew,
                    FerryTrainCrossing = entity.FerryTrainCrossing,
                    ManualEntry = entity.ManualEntry,
                    DriverCardEntityId = entity.DriverCardEntityId,
                    DriverCardNumber = entity.DriverCard != null ? entity.DriverCard.CardNumber : null,
                    CardIssuingNationCode = entity.DriverCard != null ? entity.DriverCard.CardIssuingNationCode : (int?)null,
                    VehicleIdentificationEntityId = entity.VehicleIdentification.VehicleIdentificationEntityId,
                    AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                    RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty,
                    EquipmentCurrentDateTime = entity.VehicleIdentification != null ? entity.VehicleIdentification.EquipmentCurrentDateTime : null,
                    RelatedDriverName = entity.DriverCard != null ? entity.DriverCard.Driver.Name : string.Empty,
                    RelatedDriverSurname = entity.DriverCard != null ? entity.DriverCard.Driver.Surname : string.Empty
                });

            // Only the before-period part of the private LoadDriverActivities asks for descending
            // order, which lets its Take(1) pick the nearest earlier row. Every other caller gets
            // ascending order by start and then end.
            return orderDescending
                    ? activities.OrderByDescending(v => v.StartTime).ThenByDescending(v => v.EndTime)
                    : activities.OrderBy(v => v.StartTime).ThenBy(v => v.EndTime);
        }

        /// <summary>
        /// Chooses whether GetSlotActivities adds the card's driver relation to the query. The
        /// driver name fields are projected either way.
        /// </summary>
        private enum RelatedDriverData
        {
            IncludToResult
            , NotIncludToResult
        }
        
        /// <summary>
        /// Builds, but does not run, the ordered vehicle activity query for one slot. Callers add
        /// their own filters and then materialize it.
        /// </summary>
        private IQueryable<VehicleActivityLightDto> GetSlotActivities(IEnumerable<Containers.Vehicle.VehicleRegistrationNumber> vehicleRegistrationNumbers, RelatedDriverData relatedDriverData, int slot = 0)
        {
            var registrationNumbers = vehicleRegistrationNumbers.Select(i => i.Value).ToList();
            var baseQuery = _unitOfWork.VehicleActivities
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.DriverCard);
            // Only IncludToResult adds the driver relation. AddOrUpdate and GetActivityDays use
            // the other value.
            if (relatedDriverData == RelatedDriverData.IncludToResult)
                baseQuery = baseQuery.IncludeRelation(activity => activity.DriverCard.Driver);

            // IsModifiedByUser is true for every row imported from a file, whatever its stored
            // flag. VehicleActivityPresent is false for NoData rows.
            var activities = baseQuery.GetAll()
                .Where(i => registrationNumbers.Contains(i.VehicleIdentification.RegistrationNumber) && i.Slot == slot)
                .Select(entity => new VehicleActivityLightDto
                {
                    VehicleActivityEntityId = entity.VehicleActivityEntityId,
                    VehicleActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                    StartTime = entity.StartTime,
                    EndTime = entity.EndTime,
                    Type = entity.Type,
                    Slot = entity.Slot,
                    Crew = entity.Crew,
                    FerryTrainCrossing = entity.FerryTrainCrossing,
                    ManualEntry = entity.ManualEntry,
                    IsModifiedByUser = entity.Source == (int)DriverActivity.SourceType.File || entity.IsModifiedByUser,
                    DriverCardEntityId = entity.DriverCardEntityId,
                    DriverCardNumber = entity.DriverCard != null ? entity.DriverCard.CardNumber : null,
                    CardIssuingNationCode = entity.DriverCard != null ? entity.DriverCard.CardIssuingNationCode : (int?)null,
                    VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                    AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                    RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty,
                    EquipmentCurrentDateTime = entity.EquipmentCurrentDateTime,
                    RelatedDriverName = entity.DriverCard != null ? entity.DriverCard.Driver.Name : string.Empty,
                    RelatedDriverSurname = entity.DriverCard != null ? entity.DriverCard.Driver.Surname : string.Empty,
                    Source = entity.Source
                })
                .OrderBy(v => v.StartTime).ThenBy(v => v.EndTime);
            return activities;
        }



        /// <summary>
        /// Deletes the vehicle's activities by vehicle identification id rather than by
        /// registration number. For example, with a limit of 00:00, a row ending at exactly 00:00
        /// is removed and one ending at 00:01 stays.
        /// </summary>
        public void DeleteOldActivities(Containers.Vehicle.Vehicle vehicle, DateTime? timeLimit)
        {
            var vehicleIdentificationIds = vehicle.VehicleIdentifications.Select(i => i.VehicleIdentificationId).ToList();
            // With no identifications there is nothing to match, so the method returns early and
            // no delete query is issued.
            if (!vehicleIdentificationIds.Any())
                return;

            // With no time limit, every activity of the vehicle's identifications is deleted. With
            // a limit, only those ending at or before it are deleted. Nothing is saved here.
            if(!timeLimit.HasValue)
                _unitOfWork.VehicleActivities.DeleteByExpression(x => 
                    vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));
            else
                _unitOfWork.VehicleActivities.DeleteByExpression(x => 
                    x.EndTime <= timeLimit && 
                    vehicleIdentificationIds.Any(y => y == x.VehicleIdentificationEntityId));

        }
    }
}
