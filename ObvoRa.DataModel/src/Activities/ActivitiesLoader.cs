/*
 * Loads a driver's stored merged activities, projects them into lightweight DTOs and turns those
 * into DriverActivity business objects, optionally enriching them with vehicle-sourced data. Each
 * public method opens a thread-bound unit of work with change tracking off, builds a query over
 * the driver's card ids ordered by start then end time, narrows it by time window or manual-entry
 * flag, and materializes it. When vehicle activities are requested, results are grouped per driver
 * and passed through place fixes, work-on-place-change insertion, related-vehicle marking and
 * NoData replacement, all sharing the same unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.Activities;
using ObvoRa.DataModel.Storage;
using DriverActivity = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity;

namespace ObvoRa.DataModel.Activities
{
    public class ActivitiesLoader : IActivitiesLoader
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IVehicleActivitiesLoader _vehicleActivitiesLoader;
        private readonly IModelCreator _modelCreator;

        public ActivitiesLoader(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator,
            IVehicleActivitiesLoader vehicleActivitiesLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _vehicleActivitiesLoader = vehicleActivitiesLoader;
            _modelCreator = modelCreator;
        }

        /// <summary>
        /// No time filter is applied, and the vehicle merge gets DateTime.MinValue to
        /// DateTime.MaxValue, so places and vehicle activities over all time are considered. Unlike
        /// the ranged overloads, an empty result stays empty and gets no NoData placeholder.
        /// </summary>
        public List<DriverActivity> LoadAllDriverActivities(Driver driver, bool includeVehicleActivities = true)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                using (unitOfWork.SetNoTracking())
                {
                    var query = GetQueryForDriver(driver, unitOfWork);

                    var driverActivities = ConvertToBusinessObjects(query);
                    if (includeVehicleActivities)
                    {
                        driverActivities = MergeWithVehicleSourceActivities(new List<Driver> {driver},
                            driverActivities, unitOfWork, DateTime.MinValue, DateTime.MaxValue);
                    }
                    return driverActivities;
                }
            }
        }

        public List<DriverActivity> LoadActivities(Driver driver, DateTime startDate, DateTime endDate,
            bool includeVehicleActivities = true)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                using (unitOfWork.SetNoTracking())
                {
                    // Overlap test with strict comparisons: for a window 09:00–12:00, an activity
                    // 08:00–10:00 is kept (10:00 > 09:00 and 08:00 < 12:00), while one ending
                    // exactly at 09:00 is dropped.
                    var query = GetQueryForDriver(driver, unitOfWork)
                        .Where(x => x.EndTime > startDate && x.StartTime < endDate);

                    var driverActivities = ConvertToBusinessObjects(query);
                    if (includeVehicleActivities)
                    {
                        driverActivities = MergeWithVehicleSourceActivities(new List<Driver> {driver},
                            driverActivities, unitOfWork, startDate, endDate);
                    }
                    // When nothing was found, even after the merge, a single NoData activity
                    // spanning all time is returned, so callers of this overload never receive an
                    // empty list.
                    if (!driverActivities.Any())
                    {
                        driverActivities.Add(new DriverActivity
                        {
                            StartTime = DateTime.MinValue,
                            EndTime = DateTime.MaxValue,
                            Type = DriverActivity.ActivityTypes.NoData
                        });
                    }
                    return driverActivities;
                }
            }
        }

        /// <summary>
        /// Same flow as the single-driver overload, but card ids of all drivers go into one query,
        /// and the NoData placeholder is added once for the whole set, not per driver.
        /// </summary>
        public List<DriverActivity> LoadActivities(List<Driver> drivers, DateTime startDate, DateTime endDate,
            bool includeVehicleActivities = true)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                using (unitOfWork.SetNoTracking())
                {
                    var query = GetQueryForDrivers(drivers, unitOfWork)
                        .Where(x => x.EndTime > startDate && x.StartTime < endDate);

                    var driverActivities = ConvertToBusinessObjects(query);
                    if (includeVehicleActivities)
                    {
                        driverActivities = MergeWithVehicleSourceActivities(drivers,
                            driverActivities, unitOfWork, startDate, endDate);
                    }
                    if (!driverActivities.Any())
                    {
                        driverActivities.Add(new DriverActivity
                        {
                            StartTime = DateTime.MinValue,
                            EndTime = DateTime.MaxValue,
                            Type = DriverActivity.ActivityTypes.NoData
                        });
                    }
                    return driverActivities;
                }
            }
        }

        /// <summary>
        /// Returns only rows flagged as manual entries that overlap the window; no vehicle merge
        /// and no placeholder are applied, so the list can be empty.
        /// </summary>
        public List<DriverActivity> LoadManualEntires(Driver driver, DateTime startDate, DateTime endDate)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                using (unitOfWork.SetNoTracking())
                {
                    var query = GetQueryForDriver(driver, unitOfWork)
                        .Where(x => x.EndTime > startDate && x.StartTime < endDate && x.ManualEntry);

                    return ConvertToBusinessObjects(query);
                }
            }
        }

        /// <summary>
        /// The database query runs inside ExecuteQuery; conversion then happens in memory. Cast
        /// throws InvalidCastException if a converted object is not the DriverActivity container
        /// type.
        /// </summary>
        private List<DriverActivity> ConvertToBusinessObjects(IQueryable<MergedDriverActivityEntity> entities)
        {
            return ExecuteQuery(entities)
                .Select(x => x.ConvertToBusinessObject())
                .Cast<DriverActivity>()
                .ToList();
        }

        /// <summary>
        /// The projection is part of the database query, so only the listed columns are read. Null
        /// checks on VehicleIdentification give empty strings for activities with no linked
        /// vehicle, and DriverCardActivityPresent is false only for NoData rows.
        /// </summary>
        private List<DriverActivityLightDto> ExecuteQuery(IQueryable<MergedDriverActivityEntity> entities)
        {
            return entities
                .Select(entity => new DriverActivityLightDto
                {
                    DriverActivityEntityId = entity.MergedDriverActivityEntityId,
                    UserModifiedActivityId = entity.UserModifiedActivityId,
                    StartTime = entity.StartTime,
                    EndTime = entity.EndTime,
                    Type = entity.Type,
                    Slot = entity.Slot,
                    Crew = entity.Crew,
                    Source = entity.Source,
                    Changed = entity.Changed,
                    IsModifiedByUser = entity.IsModifiedByUser,
                    FerryTrainCrossing = entity.FerryTrainCrossing,
                    ManualEntry = entity.ManualEntry,
                    DriverCardEntityId = entity.DriverCardEntityId,
                    DriverId = entity.DriverCard.Driver.DriverEntityId,
                    CardNumber = entity.DriverCard.CardNumber,
                    Created = entity.Created,
                    Modified = entity.Modified,
                    TachographChartEntityId = entity.DriverTachographChartId,
                    OutOfScopeDriving = entity.OutOfScopeDriving,
                    VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                    AliasOfRegistrationNumber = entity.VehicleIdentification != null
                        ? entity.VehicleIdentification.AliasOfRegistrationNumber
                        : string.Empty,
                    RegistrationNumber = entity.VehicleIdentification != null
                        ? entity.VehicleIdentification.RegistrationNumber
                        : string.Empty,
                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null
                        ? entity.VehicleIdentification.NotNormalizedRegistrationNumber
                        : string.Empty,
                    DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData
                })
                .ToList();
        }

        private List<DriverActivity> MergeWithVehicleSourceActivities(List<Driver> drivers,
            List<DriverActivity> activities, IUnitOfWork unitOfWork, DateTime startDate, DateTime endDate)
        {
            // Empty input returns at once, so no place or vehicle data is loaded; the ranged
            // loaders then add their NoData placeholder.
            if (!activities.Any())
            {
                return activities;
            }
            var storage = new DriverPlacesStorage(unitOfWork);

            // Places, vehicle places and vehicle activities are loaded once for all drivers and
            // filtered per driver in memory inside the loop.
            var driversPlaces = storage.LoadAll(drivers, startDate, endDate).ToList();
            var vehiclesPlaces =
                storage.LoadAllVehiclePlaces(drivers, startDate, endDate).ToList();
            var vehicleActivities = _vehicleActivitiesLoader.LoadVehicleActivities(drivers, startDate, endDate);
            var activityOnPlaces =
                new DriverActivityWorkOnPlaceModel(
                    _modelCreator.Create<PlaceChangeAsWorkConfiguration, ConfigurationName>().Value);

            var results = new List<DriverActivity>();

            // Output is grouped by DriverId in order of each driver's first appearance in the
            // start-time-ordered list, so activities of different drivers are not interleaved.
            foreach (var @group in activities.GroupBy(a => a.DriverId))
            {
                var driverActivities = @group.ToList();
                var places = driversPlaces.Where(p => p.DriverId == @group.Key).ToList();
                var vehiclePlaces = vehiclesPlaces.Where(p => p.DriverId == @group.Key).ToList();

                var fix = new DriverPlaceFix();
                // Manual-entry place fixes run on both place lists before vehiclePlaces is
                // reduced, so the reduction works on the fixed lists.
                fix.FixManualEntryDriverPlace(driverActivities, places);
                fix.FixManualEntryDriverPlace(driverActivities, vehiclePlaces);

                // vehiclePlaces is replaced by the result computed from both lists; only that
                // result feeds the work-on-place-change step.
                vehiclePlaces =
                    DriverActivityNoDataReplacer.GetMissingVehiclePlaces(places, vehiclePlaces);

                // driverActivities is reassigned, so the marking and NoData replacement below work
                // on the list with the inserted work activities.
                driverActivities = activityOnPlaces.AddWorkActivityOnPlaceChange(driverActivities,
                    vehiclePlaces.Cast<DriverPlace>().ToList());

                var vehicleActivitiesForDriver = vehicleActivities.Where(s => s.DriverId == @group.Key).ToList();

                // Related vehicle activities are marked before NoData replacement, which then
                // receives the marked list together with the same per-driver vehicle activities.
                var activitiesWithRelation = RelatedVehicleActivityChecker.MarkRelatedVehicleActivities(driverActivities,
                    vehicleActivitiesForDriver);

                activitiesWithRelation =
                    DriverActivityNoDataReplacer.ReplaceNoDataTypeActivityWithVehicleSourceActivities(
                        activitiesWithRelation,
                        vehicleActivitiesForDriver);

                results.AddRange(activitiesWithRelation);
            }
            return results;
        }

        /// <summary>
        /// Card ids from all drivers are gathered into one list; Contains becomes a set-membership
        /// filter in the query, and a driver set with no cards matches nothing.
        /// </summary>
        private IQueryable<MergedDriverActivityEntity> GetQueryForDrivers(List<Driver> drivers, IUnitOfWork unitOfWork)
        {
            var cardIds =
                drivers.SelectMany(dc => dc.DriverCards)
                    .Select(x => x.DriverCardId)
                    .ToList();
            return unitOfWork.MergedDriverActivities
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.DriverCard)
                .GetAll()
                .Where(x => cardIds.Contains(x.DriverCardEntityId))
                .OrderBy(x => x.StartTime)
                .ThenBy(x => x.EndTime);
        }

        private IQueryable<MergedDriverActivityEntity> GetQueryForDriver(Driver driver, IUnitOfWork unitOfWork)
        {
            // A driver with no cards yields an empty id list, so the query returns no rows.
            var cardIds = driver.DriverCards.Select(x => x.DriverCardId).ToList();
            return unitOfWork.MergedDriverActivities
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.DriverCard.Driver)
                .IncludeRelation(activity => activity.DriverCard)
                .GetAll()
                .Where(x => cardIds.Contains(x.DriverCardEntityId))
                .OrderBy(x => x.StartTime)
                .ThenBy(x => x.EndTime);
        }
    }
}
