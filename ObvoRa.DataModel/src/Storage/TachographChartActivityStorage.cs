/*
 * Reads and writes tachograph chart activity rows through the unit of work, scoped to a single
 * driver, a single vehicle, or lists of either passed in. Which constructor is used decides which
 * of Driver and Vehicle is set, and the methods that take no list read that property. Every load
 * follows the same path. It opens a no-tracking scope, projects the rows to DriverActivityLightDto
 * inside the database query, and materializes the result with ToList. It then converts each DTO to
 * a business object in memory. Date-range overloads keep activities whose interval overlaps the
 * window rather than lying fully inside it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Storage
{
    /// <summary>
    /// Storage for tachograph chart activities; callers must construct it with a driver before
    /// using the driver-scoped AddRange or parameterless driver load, and with a vehicle before
    /// using the parameterless vehicle loads.
    /// </summary>
    public class TachographChartActivityStorage
    {
        /// <summary>
        /// Shared by every method; the activity repository and the no-tracking switch both come
        /// from it.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;

        /// <summary>
        /// Driver-scoped instance, required by AddRange and the parameterless
        /// LoadTachographChartActivities, which read Driver.DriverId.
        /// </summary>
        public TachographChartActivityStorage(IUnitOfWork unitOfWork, Containers.Driver.Driver driver)
        {
            _unitOfWork = unitOfWork;
            Driver = driver;
        }

        /// <summary>
        /// Leaves Driver and Vehicle null, so only the overloads that take explicit driver or
        /// vehicle lists can be used.
        /// </summary>
        public TachographChartActivityStorage(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        /// <summary>
        /// Vehicle-scoped instance; the parameterless vehicle queries filter on this vehicle's last
        /// identification.
        /// </summary>
        public TachographChartActivityStorage(IUnitOfWork unitOfWork, Vehicle vehicle)
        {
            _unitOfWork = unitOfWork;
            Vehicle = vehicle;
        }

        public Containers.Driver.Driver Driver { get; private set; }
        public Vehicle Vehicle { get; private set; }

        /// <summary>
        /// Add DriverActivities
        /// </summary>
        public void AddRange(ICollection<DriverActivity> tachographChartActivities)
        {
            // Each activity is converted to an entity first, so the owning driver is stamped on
            // the entities and not on the passed-in business objects.
            var activityEntities = tachographChartActivities.Select(activity => activity.ConvertToTachographChartActivityEntity()).ToList();
            // DriverId is cast to int, so a driver without an id throws here before anything is
            // added; every entity in the batch gets the same owner.
            activityEntities.ForEach(activity => activity.DriverEntityId = (int)Driver.DriverId);
            _unitOfWork.TachographChartActivities.Add(activityEntities);
        }

        /// <summary>
        /// Load DriverActivities
        /// </summary>
        public List<DriverActivity> LoadTachographChartActivities()
        {
            // The query is executed with ToList inside this scope, so it runs while no-tracking is
            // in effect rather than after the scope has been disposed.
            using (_unitOfWork.SetNoTracking())
            {
                // The projection is translated to SQL, so only the listed columns are read. A
                // missing VehicleIdentification yields empty registration strings instead of
                // nulls. DriverCardActivityPresent is true for every Type except NoData.
                var entityQuery = _unitOfWork.TachographChartActivities
                    .IncludeRelation(activity => activity.VehicleIdentification)
                    .GetAll()
                    .Where(entity => entity.DriverEntityId == Driver.DriverId)
                    .Select(entity => new DriverActivityLightDto
                    {
                        DriverActivityEntityId = entity.TachographChartActivityEntityId,
                        TachographChartEntityId = entity.DriverTachographChartEntityId,
                        StartTime = entity.StartTime,
                        EndTime = entity.EndTime,
                        Type = entity.Type,
                        Crew = entity.Crew,
                        ManualEntry = entity.ManualEntry,
                        Created = entity.Created,
                        Modified = entity.Modified,
                        DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                        FerryTrainCrossing = entity.FerryTrainCrossing,
                        VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                        AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                        RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                        NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty
                    });

                // Sorting happens in memory on the converted objects. Activities with the same
                // StartTime are ordered by EndTime, so 08:00–09:00 comes before 08:00–10:00.
                return entityQuery
                    .ToList()
                    .Select(entity => entity.ConvertToTachographChartBusinessObject())
                    .OrderBy(activity => activity.StartTime)
                    .ThenBy(activity => activity.EndTime)
                    .ToList();
            }
        }

        /// <summary>
        /// Load DriverActivities
        /// </summary>
        public List<DriverActivity> LoadTachographChartActivities(List<Containers.Driver.Driver> drivers, DateTime startDate, DateTime endDate)
        {
            // Value throws if any driver has no id. An empty drivers list gives an empty id list,
            // which matches no rows, so the result is empty.
            var ids = drivers.Select(d => d.DriverId.Value).ToList();
            using (_unitOfWork.SetNoTracking())
            {
                // The ids list is sent to the database as an IN filter. The date test keeps any
                // activity that overlaps the window: with startDate 09:00 and endDate 12:00,
                // 08:00–10:00 is kept and 08:00–09:00 is dropped because its EndTime is not after
                // 09:00. Ordering is done in SQL before the projection, and the later in-memory
                // Select keeps that order.
                return _unitOfWork.TachographChartActivities
                    .IncludeRelation(activity => activity.VehicleIdentification)
                    .GetAll()
                    .Where(activity => ids.Contains(activity.Driver.DriverEntityId))
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate)
                    .OrderBy(activity => activity.StartTime)
                    .ThenBy(activity => activity.EndTime)
                    .Select(entity => new DriverActivityLightDto
                    {
                        DriverActivityEntityId = entity.TachographChartActivityEntityId,
                        TachographChartEntityId = entity.DriverTachographChartEntityId,
                        StartTime = entity.StartTime,
                        EndTime = entity.EndTime,
                        DriverId = entity.DriverEntityId,
                        Type = entity.Type,
                        Crew = entity.Crew,
                        ManualEntry = entity.ManualEntry,
                        Created = entity.Created,
                        Modified = entity.Modified,
                        DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                        FerryTrainCrossing = entity.FerryTrainCrossing,
                        VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                        AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                        RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                        NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty
                    })
                    .ToList()
                    .Select(entity => entity.ConvertToTachographChartBusinessObject())
                    .ToList();
            }
        }

        /// <summary>
        /// Returns an unexecuted query so callers can add filters that are still translated to SQL;
        /// callers run it inside their own no-tracking scope. Only activities recorded under each
        /// vehicle's LastVehicleIdentification match, not those under earlier identifications of
        /// the same vehicle.
        /// </summary>
        private IQueryable<DriverActivityLightDto> LoadTachographChartVehicleActivitiesQuery(List<Vehicle> vehicles)
        {
            // Throws if any vehicle has a null LastVehicleIdentification.
            var ids = vehicles.Select(d => d.LastVehicleIdentification.VehicleIdentificationId).ToList();
            // Driver is included and projected as well, so each vehicle-sourced activity carries
            // the driver's id, name and surname. VehicleActivityPresent and
            // DriverCardActivityPresent are both derived from the same Type test against NoData.
            return _unitOfWork.TachographChartActivities
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.Driver)
                .GetAll()
                .Where(activity => ids.Contains(
                    (int)activity.VehicleIdentificationEntityId))
                .OrderBy(activity => activity.StartTime)
                .ThenBy(activity => activity.EndTime)
                .Select(entity => new DriverActivityLightDto
                {
                    DriverActivityEntityId = entity.TachographChartActivityEntityId,
                    TachographChartEntityId = entity.DriverTachographChartEntityId,
                    DriverId = entity.Driver.DriverEntityId,
                    DriverName = entity.Driver.Name,
                    DriverSurname = entity.Driver.Surname,
                    StartTime = entity.StartTime,
                    EndTime = entity.EndTime,
                    Type = entity.Type,
                    Crew = entity.Crew,
                    ManualEntry = entity.ManualEntry,
                    Created = entity.Created,
                    Modified = entity.Modified,
                    VehicleActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                    DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                    FerryTrainCrossing = entity.FerryTrainCrossing,
                    VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                    AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                    RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty
                });
        }

        /// <summary>
        /// Requires the vehicle-scoped constructor; the query reads
        /// Vehicle.LastVehicleIdentification.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadTachographChartVehicleActivities()
        {
            using (_unitOfWork.SetNoTracking())
            {
                // The order set in the query is kept, since conversion happens after ToList
                // without re-sorting.
                var entityQuery = LoadTachographChartVehicleActivitiesQuery();
                return entityQuery
                    .ToList()
                    .Select(entity => entity.ConvertToVehicleTachographChartBusinessObject())
                    .ToList();
            }
        }

        /// <summary>
        /// Load DriverActivities
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadTachographChartVehicleActivities(List<Vehicle> vehicles, DateTime startDate, DateTime endDate)
        {
            // Same overlap rule as the driver overload, applied to the projected DTO's times.
            using (_unitOfWork.SetNoTracking())
            {
                // This Where is composed onto the IQueryable after the Select. StartTime and
                // EndTime map directly to entity columns, so the filter is still evaluated in the
                // database.
                var entityQuery = LoadTachographChartVehicleActivitiesQuery(vehicles)
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate);

                return entityQuery
                    .ToList()
                    .Select(entity => entity.ConvertToVehicleTachographChartBusinessObject())
                    .ToList();
            }
        }

        /// <summary>
        /// Load DriverActivities
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadTachographChartVehicleActivities(DateTime startDate, DateTime endDate)
        {
            // Date-filtered variant of the parameterless vehicle load; it also needs Vehicle to be
            // set.
            using (_unitOfWork.SetNoTracking())
            {
                // Uses the single-vehicle query, then narrows it to activities overlapping
                // startDate–endDate.
                var entityQuery = LoadTachographChartVehicleActivitiesQuery()
                    .Where(a => a.EndTime > startDate && a.StartTime < endDate);

                return entityQuery
                    .ToList()
                    .Select(entity => entity.ConvertToVehicleTachographChartBusinessObject())
                    .ToList();
            }
        }

        /// <summary>
        /// Builds the query for the Vehicle property's last identification. The projection is the
        /// same as the list-based query, so both produce DTOs shaped alike for
        /// ConvertToVehicleTachographChartBusinessObject.
        /// </summary>
        private IQueryable<DriverActivityLightDto> LoadTachographChartVehicleActivitiesQuery()
        {
            // Vehicle.LastVehicleIdentification is read inside the expression, so a null Vehicle
            // fails once the query is built or executed, not at construction.
            return _unitOfWork.TachographChartActivities
                .IncludeRelation(activity => activity.VehicleIdentification)
                .IncludeRelation(activity => activity.Driver)
                .GetAll()
                .Where(activity => activity.VehicleIdentificationEntityId == Vehicle.LastVehicleIdentification.VehicleIdentificationId)
                .OrderBy(activity => activity.StartTime)
                .ThenBy(activity => activity.EndTime)
                .Select(entity => new DriverActivityLightDto
                {
                    DriverActivityEntityId = entity.TachographChartActivityEntityId,
                    TachographChartEntityId = entity.DriverTachographChartEntityId,
                    DriverId = entity.Driver.DriverEntityId,
                    DriverName = entity.Driver.Name,
                    DriverSurname = entity.Driver.Surname,
                    StartTime = entity.StartTime,
                    EndTime = entity.EndTime,
                    Type = entity.Type,
                    Crew = entity.Crew,
                    ManualEntry = entity.ManualEntry,
                    Created = entity.Created,
                    Modified = entity.Modified,
                    VehicleActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                    DriverCardActivityPresent = entity.Type != (int)DriverActivity.ActivityTypes.NoData,
                    FerryTrainCrossing = entity.FerryTrainCrossing,
                    VehicleIdentificationEntityId = entity.VehicleIdentificationEntityId,
                    AliasOfRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.AliasOfRegistrationNumber : string.Empty,
                    RegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.RegistrationNumber : string.Empty,
                    NotNormalizedRegistrationNumber = entity.VehicleIdentification != null ? entity.VehicleIdentification.NotNormalizedRegistrationNumber : string.Empty
                });
        }
    }
}
