/*
 * Loads activities recorded for one or more drivers or vehicles and turns them into ordered
 * activity lists. Each public method reads the one-minute out-of-scope tolerance through the model
 * creator. It then calls a private Load overload, which opens a unit of work and fills a
 * VehicleModelLoadedData with activities and out-of-scope periods, plus tachograph chart and
 * optional driver activities for vehicles. That data goes to ToSlotActivites with the tolerance;
 * every method except the raw one then applies MergeSameTypes and sorts by start time, then end
 * time. The list overloads query all entities at once, split the results by driver or vehicle
 * identification, and slot each entity separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.VehicleActivityModel;
using ObvoRa.DataModel.Exceptions.VehicleActivityModel;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Activities
{
    /// <summary>
    /// Keeps no per-call state beyond its two injected dependencies. Each public call opens and
    /// disposes its own unit of work inside a Load overload, so one instance can serve repeated
    /// calls.
    /// </summary>
    public class VehicleActivitiesLoader : IVehicleActivitiesLoader
    {
        /// <summary>
        /// Source of the unit of work that each Load overload opens in a using block; the unit of
        /// work is disposed before slotting starts.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Supplies the tolerance configuration, which each public method creates anew on every
        /// call instead of caching it.
        /// </summary>
        private readonly IModelCreator _modelCreator;

        public VehicleActivitiesLoader(IUnitOfWorkFactory unitOfWorkFactory,
            IModelCreator modelCreator)
        {
            this._unitOfWorkFactory = unitOfWorkFactory;
            this._modelCreator = modelCreator;
        }

        /// <summary>
        /// Single-driver path: wraps the driver in a one-element list to reuse the driver-list
        /// Load, then slots the whole result at once. Unlike the list overload, it neither groups
        /// by driver nor replaces a DriverId of 0.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadVehicleActivities(Driver driver, DateTime startTime, DateTime endTime)
        {
            // Only the configuration's Value is passed on to ToSlotActivites; the configuration
            // object itself is not kept.
            var outOfScopeOneMinuteToleranceConfiguration =
                _modelCreator
                    .Create<
                        ObvoRa
                            .DataModel
                            .Configurations
                            .OutOfScopeOneMinuteToleranceConfiguration,
                        ObvoRa
                            .DataModel
                            .Configurations
                            .ConfigurationName>();

            // The driver Load fills only activities and out-of-scopes, so slotting here works from
            // those two sources.
            var data =
                Load(
                    (new[] { driver }).ToList(),
                    startTime,
                    endTime)
                .ToSlotActivites(
                    outOfScopeOneMinuteToleranceConfiguration.Value)
                .MergeSameTypes();

            // Sort example: two slots both starting at 08:00, ending at 08:30 and 08:15, come out
            // with the 08:15 one first; ThenBy only decides between equal start times.
            return
                data.OrderBy(x => x.StartTime).ThenBy(x => x.EndTime).ToList();

        }

        /// <summary>
        /// Loads the data for every listed driver in one Load call, then slots each driver
        /// separately, in the order the drivers are given. Each driver's sorted slots are appended
        /// as a block, so the result is ordered within each driver but not across drivers.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadVehicleActivities(List<Driver> drivers, DateTime startTime, DateTime endTime)
        {
            var outOfScopeOneMinuteTolerance =
                _modelCreator
                    .Create
                    <ObvoRa
                        .DataModel
                        .Configurations
                        .OutOfScopeOneMinuteToleranceConfiguration,
                        ObvoRa
                            .DataModel
                            .Configurations
                            .ConfigurationName>()
                    .Value;

            var data =
                Load(
                    drivers,
                    startTime,
                    endTime);

            // Grouping by DriverId lets each driver's records be slotted and merged on their own.
            // ToDictionary cannot meet duplicate keys because GroupBy yields each key once.
            var reducedActivities =
                data
                    .Activities
                    .GroupBy(a => a.DriverId)
                    .ToDictionary(
                    a => a.Key,
                    a => a.ToList());

            // Out-of-scope periods are split the same way, so each driver is slotted only against
            // their own periods.
            var reducedOutOfScope =
                data
                    .OutOfScopes
                    .GroupBy(a => a.DriverId)
                    .ToDictionary(
                    a => a.Key,
                    a => a.ToList());

            var allActivities = new List<VehicleSourceDriverActivity>();

            // Nullable Value throws InvalidOperationException for a driver without an id. A driver
            // listed twice is processed twice, so their slots appear twice in the result.
            var implicitCard
                =
                drivers
                    .Select(
                        d => d.DriverId.Value)
                    .ToList();

            foreach (var driverId in implicitCard)
            {
                // Example: for drivers 5 and 7 with records only for driver 5, driver 7 gets two
                // empty lists and contributes whatever ToSlotActivites produces from no records.
                var vehicleModelLoadedData =
                    new VehicleModelLoadedData
                    {
                        Activities =
                            reducedActivities.ContainsKey(driverId)
                                ? reducedActivities[driverId]
                                : new List<VehicleSourceDriverActivity>(),
                        OutOfScopes =
                            reducedOutOfScope.ContainsKey(driverId)
                                ? reducedOutOfScope[driverId]
                                : new List<VehicleSourceOutOfScope>()
                    };

                var activities =
                    vehicleModelLoadedData.ToSlotActivites(
                        outOfScopeOneMinuteTolerance)
                        .MergeSameTypes();

                // This ordered sequence is deferred, so the loop below and AddRange each enumerate
                // it.
                var outerActivities
                    =
                    activities.OrderBy(x => x.StartTime)
                        .ThenBy(x => x.EndTime);

                // Slots that carry DriverId 0 are assigned the id of the driver being processed.
                var drivenActivities
                    =
                    outerActivities.Where(
                        a => a.DriverId == 0);

                foreach (
                    var drivenActivity in
                    drivenActivities)
                {
                    drivenActivity.DriverId
                        =
                        driverId;
                }

                allActivities.AddRange(outerActivities);
            }

            return allActivities;
        }

        /// <summary>
        /// Loads and slots one vehicle like the ranged LoadVehicleActivities, but skips
        /// MergeSameTypes and returns the GetRawActivities of the slots instead.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadRawVehicleActivities(Vehicle vehicle, DateTime startTime, DateTime endTime, bool includeDriverActivities = true)
        {
            var outOfScopeOneMinuteToleranceConfiguration =
                _modelCreator.Create<ObvoRa.DataModel.Configurations.OutOfScopeOneMinuteToleranceConfiguration, ObvoRa.DataModel.Configurations.ConfigurationName>();

            // includeDriverActivities is passed through; when it is false, Load does not assign
            // DriverActivities.
            var vehicleModelLoadedData =
            Load(
                vehicle,
                startTime,
                endTime,
                includeDriverActivities);

            var activities =
                vehicleModelLoadedData.ToSlotActivites(
                    outOfScopeOneMinuteToleranceConfiguration.Value);

            return
                activities.GetRawActivities().OrderBy(x => x.StartTime).ThenBy(x => x.EndTime).ToList();
        }

        /// <summary>
        /// Loads one vehicle within the range, slots it with the tolerance, applies MergeSameTypes
        /// and sorts by start time, then end time.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadVehicleActivities(Vehicle vehicle, DateTime startTime, DateTime endTime, bool includeDriverActivities = true)
        {
            var outOfScopeOneMinuteToleranceConfiguration =
                _modelCreator.Create<ObvoRa.DataModel.Configurations.OutOfScopeOneMinuteToleranceConfiguration, ObvoRa.DataModel.Configurations.ConfigurationName>();


            var vehicleModelLoadedData =
                Load(
                    vehicle,
                    startTime,
                    endTime,
                    includeDriverActivities);

            var activities =
                vehicleModelLoadedData
                    .ToSlotActivites(
                        outOfScopeOneMinuteToleranceConfiguration.Value)
                        .MergeSameTypes();

            return
                activities.OrderBy(x => x.StartTime).ThenBy(x => x.EndTime)
                    .ToList();
        }

        /// <summary>
        /// Vehicle counterpart of the driver-list overload: one Load for all vehicles, then
        /// slotting per vehicle keyed by VehicleIdentificationId. Results are appended per vehicle
        /// in input order and are not re-sorted across vehicles.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadVehicleActivities(List<Vehicle> vehicles, DateTime startTime, DateTime endTime, bool includeDriverActivities = true)
        {
            var outOfScopeOneMinuteToleranceConfiguration =
                _modelCreator.Create<ObvoRa.DataModel.Configurations.OutOfScopeOneMinuteToleranceConfiguration, ObvoRa.DataModel.Configurations.ConfigurationName>();

            var data =
                Load(
                    vehicles,
                    startTime,
                    endTime,
                    includeDriverActivities);

            // Each source is split by VehicleIdentificationId. A ToDictionary key is unique per
            // group, so no duplicate-key exception can arise.
            var reducedActivities =
                data
                    .Activities
                    .GroupBy(a => a.VehicleIdentificationId)
                    .ToDictionary(
                    a => a.Key,
                    a => a.ToList());

            var reducedOutOfScope =
                data
                    .OutOfScopes
                    .GroupBy(a => a.VehicleIdentificationId)
                    .ToDictionary(
                    a => a.Key,
                    a => a.ToList());


            var reducedDriverActivities =
                data
                    .DriverActivities
                    .GroupBy(a => a.VehicleIdentificationId)
                    .ToDictionary(
                    a => a.Key,
                    a => a.ToList());

            // The vehicle-list Load does not assign Places, and chart activities may also be
            // unset. An empty dictionary here makes every lookup below fall back to an empty list.
            var reducedChartActivities =
                data.TachographChartActivities != null
               ? data
                    .TachographChartActivities
                    .GroupBy(a => a.VehicleIdentificationId)
                    .ToDictionary(
                    a => a.Key,
                    a => a.ToList())
               : new Dictionary<int, List<VehicleSourceDriverActivity>>();

            var reducedPlaces =
              data.Places != null
             ? data
                  .Places
                  .GroupBy(a => a.VehicleIdentificationId)
                  .ToDictionary(
                  a => a.Key,
                  a => a.ToList())
             : new Dictionary<int, List<VehicleSourcePlace>>();


            var allActivities= new List<VehicleSourceDriverActivity>();

            // Each vehicle is keyed only by its last vehicle identification, so loaded records
            // stored under any other identification are never looked up. A vehicle listed twice is
            // processed twice.
            var implicitCard
                =
                vehicles
                    .Select(
                        v => v.LastVehicleIdentification.VehicleIdentificationId)
                        .ToList();

            foreach (var vehicleIdentificationId in implicitCard)
            {
                // Missing keys fall back to empty lists, so ToSlotActivites receives a non-null
                // collection for each of the five sources it is given here.
                var vehicleModelLoadedData =
                    new VehicleModelLoadedData
                    {
                        Activities =
                            reducedActivities.ContainsKey(vehicleIdentificationId)
                            ? reducedActivities[vehicleIdentificationId]
                            : new List<VehicleSourceDriverActivity>(),
                        DriverActivities =
                            reducedDriverActivities.ContainsKey(vehicleIdentificationId)
                            ? reducedDriverActivities[vehicleIdentificationId]
                            : new List<VehicleSourceDriverActivity>(),
                        OutOfScopes =
                            reducedOutOfScope.ContainsKey(vehicleIdentificationId)
                            ? reducedOutOfScope[vehicleIdentificationId]
                            : new List<VehicleSourceOutOfScope>(),
                                TachographChartActivities =
                            reducedChartActivities.ContainsKey(vehicleIdentificationId)
                            ? reducedChartActivities[vehicleIdentificationId]
                            : new List<VehicleSourceDriverActivity>(),
                                Places =
                            reducedPlaces.ContainsKey(vehicleIdentificationId)
                            ? reducedPlaces[vehicleIdentificationId]
                            : new List<VehicleSourcePlace>()

                    };

                var activities =
                    vehicleModelLoadedData
                        .ToSlotActivites(
                            outOfScopeOneMinuteToleranceConfiguration.Value)
                            .MergeSameTypes();

            // Unlike the driver-list overload, no DriverId is rewritten here; slots keep the
            // driver ids they were produced with.
            var outerActivities
                =
                activities.OrderBy(x => x.StartTime)
                    .ThenBy(x => x.EndTime);

                allActivities.AddRange(outerActivities);
            }

            return allActivities;
        }

        /// <summary>
        /// Uses the Load overload without a date range, so none of the storage calls receives start
        /// or end dates.
        /// </summary>
        public List<VehicleSourceDriverActivity> LoadAllVehicleActivities(Vehicle vehicle, bool includeDriverActivities = true)
        {
            var outOfScopeOneMinuteToleranceConfiguration =
                _modelCreator.Create<ObvoRa.DataModel.Configurations.OutOfScopeOneMinuteToleranceConfiguration,ObvoRa.DataModel.Configurations.ConfigurationName>();


            var vehicleModelLoadedData =
                Load(vehicle, includeDriverActivities);

            var activities =
                vehicleModelLoadedData
                    .ToSlotActivites(
                        outOfScopeOneMinuteToleranceConfiguration.Value)
                        .MergeSameTypes();

            return
                activities.OrderBy(x => x.StartTime)
                    .ThenBy(x => x.EndTime).ToList();
        }

        /// <summary>
        /// Opens one unit of work and reads every vehicle source through storages bound to it. The
        /// using block disposes it before the data is returned.
        /// </summary>
        private VehicleModelLoadedData Load(Vehicle vehicle, DateTime startDate, DateTime endDate,
            bool includeDriverActivities = true)
        {
            var returnData = new VehicleModelLoadedData();

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleActivityStorage
                    = new VehicleActivityStorage(unitOfWork);

                var activityStorage
                     = new VehicleOutOfScopeStorage(unitOfWork);



                // Sorted by start, then end, before slotting; ToList makes the query run while the
                // unit of work is still open.
                returnData.Activities
                    =
                    vehicleActivityStorage.LoadActivities(
                        vehicle, startDate, endDate)
                        .OrderBy(activity => activity.StartTime)
                        .ThenBy(activity => activity.EndTime).ToList();

                // Chart activities are sorted again because GetTachographChartActivies
                // concatenates per-driver partitions, which leaves the combined list ordered only
                // within each driver.
                returnData.TachographChartActivities
                    =
                    GetTachographChartActivies(
                            unitOfWork, vehicle, startDate, endDate)
                        .OrderBy(x => x.StartTime)
                        .ThenBy(activity => activity.EndTime).ToList();

                // Out-of-scope periods are loaded for the vehicle without the date range, unlike
                // the activities and chart activities.
                returnData.OutOfScopes
                    =
                    activityStorage
                        .Load(vehicle)
                        .ToList();

                // When includeDriverActivities is false, DriverActivities keeps whatever value
                // VehicleModelLoadedData gives it.
                if (includeDriverActivities)
                {
                    returnData.DriverActivities
                        =
                        vehicleActivityStorage.LoadDriverActivities(
                            vehicle, startDate, endDate);
                }
            }
            return returnData;
        }

        /// <summary>
        /// Same sequence as the single-vehicle ranged overload, but each storage receives the whole
        /// list in one call. Records of all vehicles therefore come back mixed, and the caller
        /// splits them by VehicleIdentificationId.
        /// </summary>
        private VehicleModelLoadedData Load(List<Vehicle> vehicles, DateTime startDate, DateTime endDate,
            bool includeDriverActivities = true)
        {
            var returnData = new VehicleModelLoadedData();

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleActivityStorage
                    = new VehicleActivityStorage(unitOfWork);

                var activityStorage
                     = new VehicleOutOfScopeStorage(unitOfWork);



                returnData.Activities
                    =
                    vehicleActivityStorage.LoadActivities(
                        vehicles, startDate, endDate)
                        .OrderBy(activity => activity.StartTime)
                        .ThenBy(activity => activity.EndTime).ToList();

                returnData.TachographChartActivities
                    =
                    GetTachographChartActivies(
                            unitOfWork, vehicles, startDate, endDate)
                        .OrderBy(x => x.StartTime)
                        .ThenBy(activity => activity.EndTime).ToList();


                // Out-of-scopes are requested for the vehicle list alone, with no date range.
                returnData.OutOfScopes
                    =
                    activityStorage
                        .Load(vehicles)
                        .ToList();

                if (includeDriverActivities)
                {
                    returnData.DriverActivities
                        =
                        vehicleActivityStorage.LoadDriverActivities(
                            vehicles, startDate, endDate);
                }
            }
            return returnData;
        }

        /// <summary>
        /// Variant without a range: activities, chart activities, out-of-scopes and optional driver
        /// activities are all requested for the vehicle alone.
        /// </summary>
        private VehicleModelLoadedData Load(Vehicle vehicle, bool includeDriverActivities = true)
        {
            var returnData = new VehicleModelLoadedData();

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleActivityStorage
                    = new VehicleActivityStorage(unitOfWork);

                var activityStorage
                     = new VehicleOutOfScopeStorage(unitOfWork);



                returnData.Activities
                    =
                    vehicleActivityStorage.LoadActivities(
                            vehicle)
                        .OrderBy(activity => activity.StartTime)
                        .ThenBy(activity => activity.EndTime).ToList();

                returnData.TachographChartActivities
                    =
                        GetTachographChartActivies(
                                unitOfWork, vehicle)
                            .OrderBy(x => x.StartTime)
                            .ThenBy(activity => activity.EndTime).ToList();

                returnData.OutOfScopes
                    =
                    activityStorage
                        .Load(vehicle)
                        .ToList();

                if (includeDriverActivities)
                {
                    returnData.DriverActivities
                        =
                        vehicleActivityStorage.LoadDriverActivities(
                            vehicle);
                }
            }
            return returnData;
        }


        /// <summary>
        /// Chart load for one vehicle with no range; the vehicle is bound to the storage through
        /// its constructor.
        /// </summary>
        private List<VehicleSourceDriverActivity> GetTachographChartActivies(
               IUnitOfWork unitOfWork,
               Vehicle vehicle)
        {
            var tachographChartActivityStorage
                 = new TachographChartActivityStorage(
                     unitOfWork, vehicle);

            var rawActivities
                = tachographChartActivityStorage.LoadTachographChartVehicleActivities();


            var overwrittenActivities = new List<VehicleSourceDriverActivity>();

            // One merger instance serves every partition in the loop below.
            var vehicleOverlappingActivityMerge
                = new VehicleOverlappingActivityMerge();

            // Each driver's records are sorted and merged on their own, so
            // VehicleOverlappingActivityMerge only resolves overlaps within one driver.
            foreach (var partition in
                rawActivities.GroupBy(e => e.DriverId))
            {
                var overwrittenByCardAndVehicleCorrection =
                    vehicleOverlappingActivityMerge
                        .Merge(
                        partition.OrderBy(x => x.StartTime)
                        .ThenBy(x => x.EndTime).ToList()).ToList();

                overwrittenActivities
                    .AddRange(overwrittenByCardAndVehicleCorrection);
            }

            // NoData slots are dropped only after merging, so they still go into Merge but are
            // never returned.
            return overwrittenActivities.Where(x => x.Type != DriverActivity.ActivityTypes.NoData).ToList();
        }

        /// <summary>
        /// The storage is created without a vehicle and receives the whole vehicle list plus the
        /// range in one call. Records are therefore partitioned by DriverId and vehicle
        /// identification during merging.
        /// </summary>
        private List<VehicleSourceDriverActivity> GetTachographChartActivies(
                  IUnitOfWork unitOfWork,
                  List<Vehicle> vehicles,
                  DateTime startDate,
                  DateTime endDate)
        {
            var tachographChartActivityStorage
                 = new TachographChartActivityStorage(
                     unitOfWork);

            var rawActivities
                = tachographChartActivityStorage.LoadTachographChartVehicleActivities(vehicles, startDate, endDate);


            var overwrittenActivities = new List<VehicleSourceDriverActivity>();

            var vehicleOverlappingActivityMerge
                = new VehicleOverlappingActivityMerge();

            // The anonymous-type key compares DriverId and VehicleIdentificationId by value, so
            // each driver and identification pair forms its own partition.
            foreach (var partition in
                rawActivities.GroupBy(e => new { e.DriverId, e.VehicleIdentificationId }))
            {
                var overwrittenByCardAndVehicleCorrection =
                    vehicleOverlappingActivityMerge
                        .Merge(
                        partition.OrderBy(x => x.StartTime)
                        .ThenBy(x => x.EndTime).ToList()).ToList();

                overwrittenActivities
                    .AddRange(overwrittenByCardAndVehicleCorrection);
            }

            // The result is ordered only within each partition; the calling Load sorts it again.
            return overwrittenActivities.Where(x => x.Type != DriverActivity.ActivityTypes.NoData).ToList();
        }

        /// <summary>
        /// Ranged chart load for one vehicle: the vehicle goes to the constructor and the range
        /// goes to the load call. Partitioning uses DriverId alone.
        /// </summary>
        private List<VehicleSourceDriverActivity> GetTachographChartActivies(
                 IUnitOfWork unitOfWork,
                 Vehicle vehicle,
                 DateTime startDate,
                 DateTime endDate)
        {
            var tachographChartActivityStorage
                 = new TachographChartActivityStorage(
                     unitOfWork, vehicle);

            var rawActivities
                = tachographChartActivityStorage.LoadTachographChartVehicleActivities(startDate, endDate);


            var overwrittenActivities = new List<VehicleSourceDriverActivity>();

            var vehicleOverlappingActivityMerge
                = new VehicleOverlappingActivityMerge();

            foreach (var partition in
                rawActivities.GroupBy(e => e.DriverId))
            {
                var overwrittenByCardAndVehicleCorrection =
                    vehicleOverlappingActivityMerge
                        .Merge(
                        partition.OrderBy(x => x.StartTime)
                        .ThenBy(x => x.EndTime).ToList()).ToList();

                overwrittenActivities
                    .AddRange(overwrittenByCardAndVehicleCorrection);
            }

            return overwrittenActivities.Where(x => x.Type != DriverActivity.ActivityTypes.NoData).ToList();
        }


        /// <summary>
        /// Driver-based load: only Activities and OutOfScopes are filled, and no chart, place or
        /// driver-activity data is read. Unlike the vehicle overloads, out-of-scopes here are
        /// limited to the date range.
        /// </summary>
        private VehicleModelLoadedData Load(List<Driver> drivers, DateTime startDate, DateTime endDate)
        {
            var returnData = new VehicleModelLoadedData();

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var vehicleActivityStorage
                    = new VehicleActivityStorage(unitOfWork);

                var activityStorage
                     = new VehicleOutOfScopeStorage(unitOfWork);

                // ToList inside the using block runs the query before the unit of work is
                // disposed.
                returnData.Activities
                    =
                    vehicleActivityStorage.LoadActivities(
                        drivers, startDate, endDate)
                        .OrderBy(activity => activity.StartTime)
                        .ThenBy(activity => activity.EndTime).ToList();

                returnData.OutOfScopes
                    =
                    activityStorage
                        .Load(drivers, startDate, endDate)
                        .ToList();
            }
            return returnData;
        }

    }
}
