/*
 * Writes vehicles from a load model into storage through one unit of work per call, obtained for
 * the current thread, and sorts each saved vehicle into a new list or a modified list. Both lists
 * live on the instance and grow across calls. SaveToStorage first stores each vehicle's related
 * drivers as inactive records, rewrites the driver ids inside the vehicle's collections, saves the
 * vehicle and stages the changes in memory. After the loop it inserts and deactivates the ignored
 * vehicles and stores the matching card files. It returns refreshable driver models for the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.OutOfScopes;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Models.CardReading
{
    /// <summary>
    /// DriverSaver must be assigned before SaveToStorage runs, because
    /// SaveToStorageAndGetDriversOnVehicle calls it without a null check.
    /// </summary>
    public class VehicleSaver : IVehicleSaver
    {
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IViolationUpdater violationUpdater;
        private readonly IMergedActivitiesSaver _mergedActivitiesSaver;

        /// <summary>
        /// Nothing in this class clears these lists, so repeated saves on one instance keep
        /// appending to them.
        /// </summary>
        private readonly List<Vehicle> _newObjects = new List<Vehicle>();
        private readonly List<Vehicle> _modifiedObjects = new List<Vehicle>();

        public VehicleSaver(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory,
            IViolationUpdater violationUpdater, IMergedActivitiesSaver mergedActivitiesSaver)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            this.violationUpdater = violationUpdater;
            _mergedActivitiesSaver = mergedActivitiesSaver;
        }

        public IDriverSaver DriverSaver { get; set; }

        /// <summary>
        /// May be null, in which case SaveCardFilesToStorage stores nothing.
        /// </summary>
        public ICardFileLoadModel<VehicleCardFile> VehicleCardFileLoadModel { get; set; }
        public IEnumerable<Vehicle> NewObjects => _newObjects;
        public IEnumerable<Vehicle> ModifiedObjects => _modifiedObjects;

        /// <summary>
        /// Stores only the identity of each existing vehicle through AddOrUpdateOnlyId and commits
        /// once after the loop. The full save in SaveToStorage uses in-memory staging instead.
        /// </summary>
        public void SaveToStorageBeforeDriversProcessing(IObjectsLoadModel<VehicleLarge, Vehicle> objectsLoadModel,
            Action<SavingInfo> percentageAction)
        {
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var progress = 0;
                foreach (var vehicle in objectsLoadModel.Existing)
                {
                    var largeObject = objectsLoadModel.GetDetails(vehicle);

                    // The percentage is computed before the save. With 4 existing vehicles the
                    // steps are (int)(1/4.0*100)=25, then 50, 75 and 100. An empty collection
                    // never enters the loop, so there is no division by zero.
                    percentageAction.Invoke(
                        new SavingInfo((int)(++progress / (double)objectsLoadModel.Existing.Count * 100),
                        string.Format(Resources.BeforeVehicleSave, largeObject.Vehicle.RegistrationNumber.AliasOfRegistrationNumber)));

                    var vehicleLarge = new VehicleLargeStorage(unitOfWork);
                    var result = vehicleLarge.AddOrUpdateOnlyId(largeObject);

                    // Any status other than Add or Update leaves the vehicle out of both lists.
                    if (result == AddOrUpdateStatus.Add)
                    {
                        _newObjects.Add(largeObject.Vehicle);
                    }

                    if (result == AddOrUpdateStatus.Update)
                    {
                        _modifiedObjects.Add(largeObject.Vehicle);
                    }
                }

                unitOfWork.Commit();
            }
        }

        public IEnumerable<IRefreshableWithId> SaveToStorage(IObjectsLoadModel<VehicleLarge, Vehicle> objectsLoadModel,
            Action<SavingInfo> percentageAction, bool isPro)
        {
            var refrechables = new List<IRefreshableWithId>();
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var progress = 0;
                foreach (var vehicle in objectsLoadModel.Existing)
                {
                    var largeObject = objectsLoadModel.GetDetails(vehicle);

                    percentageAction.Invoke(
                        new SavingInfo((int)(++progress /(double)objectsLoadModel.Existing.Count * 100),
                        string.Format(Resources.SavingVehicleData, largeObject.Vehicle.RegistrationNumber.AliasOfRegistrationNumber)));

                    // Drivers are stored first so that they carry ids, which
                    // SaveToStorage(largeObject, ...) needs when it rewrites the driver
                    // references.
                    var driversOnVehicle = SaveToStorageAndGetDriversOnVehicle(largeObject, unitOfWork);

                    var result = SaveToStorage(largeObject, driversOnVehicle, unitOfWork);

                    if (result == AddOrUpdateStatus.Add)
                    {
                        _newObjects.Add(largeObject.Vehicle);
                    }

                    if (result == AddOrUpdateStatus.Update)
                    {
                        _modifiedObjects.Add(largeObject.Vehicle);
                    }

                    // the commit cannot be used as unit of work is based on ObjectContext
                    unitOfWork.StoreInMemoryChanges();

                    // A driver who appears on several vehicles gets its refreshable entries added
                    // once for each vehicle.
                    var driversToRefresh = GetToRefreshAfterSave(driversOnVehicle);
                    refrechables.AddRange(driversToRefresh);
                }

                // A null percentage reports the finalizing step without a numeric progress value.
                percentageAction.Invoke(new SavingInfo(null, Resources.FinalizingVehicleDataSave));

                // we need to add all vehicles with set inactive status due to their relation to any driver
                AddInactiveObjectsToStorageIfNotExist(objectsLoadModel.Ignored, unitOfWork);
                // Runs after the inactive insert so that every ignored registration number already
                // exists when DeactivateExistingObjectsInStorage loads it.
                DeactivateExistingObjectsInStorage(objectsLoadModel.Ignored, unitOfWork);

                SaveCardFilesToStorage(objectsLoadModel.Existing, VehicleCardFileLoadModel, unitOfWork);

                // Ignored vehicles end up in both lists: their reloaded copies were added to
                // _newObjects above, and the input instances are added here.
                _modifiedObjects.AddRange(objectsLoadModel.Ignored);
            }

            return refrechables;
        }

        /// <summary>
        /// Builds, for each driver, an OutOfScopeModel only if the model creator already holds one
        /// for that driver, plus a new ViolationsModel every time.
        /// </summary>
        private List<IRefreshableWithId> GetToRefreshAfterSave(ICollection<Driver> drivers)
        {
            var refreshables = new List<IRefreshableWithId>();

            foreach (var driver in drivers)
            {
                // Poskytujeme jednak OutOfScopeModel...
                if (_modelCreator.IsCreated<OutOfScopeModel, Driver>(driver))
                {
                    var driverOutOfScopeModel = _modelCreator.Create<OutOfScopeModel, Driver>(driver);
                    refreshables.Add(driverOutOfScopeModel);
                }

                // ...jednak i ViolationsModel
                refreshables.Add(new ViolationsModel(_unitOfWorkFactory, violationUpdater, _mergedActivitiesSaver, driver));
            }

            return refreshables;
        }

        /// <summary>
        /// Mutates the caller's vehicles by setting IsActive to false, then inserts only those
        /// missing from storage. It reloads every vehicle by registration number so the returned
        /// instances carry ids. Vehicles that already existed are also appended to _newObjects.
        /// </summary>
        public ICollection<Vehicle> AddInactiveObjectsToStorageIfNotExist(ICollection<Vehicle> toAddObjects,
            IUnitOfWork unitOfWork)
        {
            var vehicleStorage = new VehicleStorage(unitOfWork);
            foreach (var vehicle in toAddObjects)
            {
                vehicle.IsActive = false;
                vehicleStorage.AddIfNotExist(vehicle);
            }

            // VehicleId is set only in second step - but this returns only vehicles with id
            var saved = new List<Vehicle>();
            foreach (var inward in toAddObjects)
            {
                var savedVehicle = vehicleStorage.Load(inward.RegistrationNumber);
                saved.Add(savedVehicle);
            }

            _newObjects.AddRange(saved);

            return saved;
        }

        /// <summary>
        /// Same two-step insert and reload as the inactive variant, except that the input vehicles
        /// are marked active.
        /// </summary>
        public ICollection<Vehicle> AddObjectsToStorageIfNotExist(ICollection<Vehicle> toAddObjects,
            IUnitOfWork unitOfWork)
        {
            var vehicleStorage = new VehicleStorage(unitOfWork);
            foreach (var vehicle in toAddObjects)
            {
                vehicle.IsActive = true;
                vehicleStorage.AddIfNotExist(vehicle);
            }

            // VehicleId is set only in second step - but this returns only vehicles with id
            var saved = new List<Vehicle>();
            foreach (var inward in toAddObjects)
            {
                var savedVehicle = vehicleStorage.Load(inward.RegistrationNumber);
                saved.Add(savedVehicle);
            }

            _newObjects.AddRange(saved);

            return saved;
        }

        /// <summary>
        /// Touches only vehicles that storage reports as active. If the stored vehicle's id matches
        /// one in _newObjects, it goes through DeactivateExistingVehicle. Otherwise its flag is
        /// cleared and it is saved through AddOrUpdate. Inactive stored vehicles are left as they
        /// are.
        /// </summary>
        private void DeactivateExistingObjectsInStorage(ICollection<Vehicle> toAddObjects,
            IUnitOfWork unitOfWork)
        {
            var vehicleStorage = new VehicleStorage(unitOfWork);

            // we need to deactivate only existing vehicle that is not refreshed right now
            foreach (var vehicle in toAddObjects)
            {
                var fromStorageVehicle = vehicleStorage.Load(vehicle.RegistrationNumber);

                if (fromStorageVehicle.IsActive)
                {
                    if (_newObjects.Any(x => fromStorageVehicle.VehicleId.Value == x.VehicleId.Value))
                    {
                        vehicleStorage.DeactivateExistingVehicle(fromStorageVehicle);
                    }
                    else
                    {
                        fromStorageVehicle.IsActive = false;
                        vehicleStorage.AddOrUpdate(fromStorageVehicle);
                    }
                }
            }
        }

        private ICollection<Driver> SaveToStorageAndGetDriversOnVehicle(VehicleLarge largeObject, IUnitOfWork unitOfWork)
        {
            // The drivers come from the vehicle's activity data, and the returned collection is
            // the one DriverSaver produced after storing them.
            var activityRelatedDrivers = DriverFromVehicleActivityParser.GetActivityRelatedDrivers(largeObject).ToList();
            return DriverSaver.AddInactiveObjectsToStorageIfNotExist(activityRelatedDrivers, unitOfWork);
        }

        private AddOrUpdateStatus SaveToStorage(VehicleLarge largeObject, ICollection<Driver> driversOnVehicle, IUnitOfWork unitOfWork)
        {
            // all relation driver ids are set to zero, because driver ids where not set.
            // we need to set driver ids correctly based on his card number
            largeObject.DriverActivities.ActualizeDriverIdBasedOnDriverCardNumber(driversOnVehicle);
            largeObject.DriverPlaces.ActualizeDriverIdBasedOnDriverCardNumber(driversOnVehicle);
            largeObject.DriverCardActivities.ActualizeDriverIdBasedOnDriverCardNumber(driversOnVehicle);
            largeObject.DriverOutOfScopes.ActualizeDriverIdBasedOnDriverCardNumber(driversOnVehicle);

            // GNSS place records hold driver references too, so they get the same id rewrite by
            // card number.
            largeObject.GnssPlaceRecords.ActualizeDriverIdBasedOnDriverCardNumber(driversOnVehicle);

            var vehicleStorage = new VehicleLargeStorage(unitOfWork);
            // Receives the resolved drivers along with the vehicle, and its status decides which
            // of the two lists the caller adds the vehicle to.
            var result = vehicleStorage.AddOrUpdate(largeObject, driversOnVehicle);

            return result;
        }

        private void SaveCardFilesToStorage(ICollection<Vehicle> existingObjects, ICardFileLoadModel<VehicleCardFile> vehicleCardFileLoadModel, IUnitOfWork unitOfWork)
        {
            // Nothing is done when no card model is set or no card files were loaded.
            if (vehicleCardFileLoadModel == null || !vehicleCardFileLoadModel.LoadedCardFiles.Any())
            {
                return;
            }

            var toSaveCardFiles = new List<VehicleCardFile>();
            foreach (var vehicle in existingObjects)
            {
                // A card file is taken when its registration number value equals any
                // identification registration number of the vehicle. A file that matches two
                // existing vehicles is therefore collected twice.
                var cardFiles = vehicleCardFileLoadModel.LoadedCardFiles
                                                        .Where(cardFile => vehicle.VehicleIdentifications.Any(vehicleId => vehicleId.RegistrationNumber.Value == cardFile.VehicleRegistrationNumber.Value)).ToList();

                toSaveCardFiles.AddRange(cardFiles);
            }

            var cardFileStorage = new CardFileStorage(unitOfWork);
            foreach (var cardFile in toSaveCardFiles)
            {
                // Each file is added under its own registration number through the same unit of
                // work as the vehicles, without a separate commit here.
                cardFileStorage.Add(cardFile, cardFile.VehicleRegistrationNumber);
            }
        }
    }
}
