/*
 * Writes drivers read from card files into storage within one unit of work per SaveToStorage call.
 * For each existing driver it first stores the vehicles referenced by its activity through
 * VehicleSaver, then persists the driver with its out-of-scope records and timesheets, and gathers
 * the models that must be refreshed afterwards. Ignored drivers are inserted as inactive when
 * missing and deactivated when stored as active. Matching card files are saved at the end. Added
 * and updated drivers accumulate in NewObjects and ModifiedObjects across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.OutOfScopes;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using ObvoRa.Localization.Properties;
using Driver = ObvoRa.DataModel.Containers.Driver.Driver;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class DriverSaver : IDriverSaver
    {
        /// <summary>
        /// Neither list is cleared anywhere here, so results from earlier SaveToStorage calls on
        /// the same instance stay in them.
        /// </summary>
        private readonly List<Driver> _newObjects = new List<Driver>();
        private readonly List<Driver> _modifiedObjects = new List<Driver>();
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IViolationUpdater violationUpdater;
        private readonly IMergedActivitiesSaver _mergedActivitiesSaver;

        public DriverSaver(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, IViolationUpdater violationUpdater, IMergedActivitiesSaver mergedActivitiesSaver)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            this.violationUpdater = violationUpdater;
            _mergedActivitiesSaver = mergedActivitiesSaver;
        }

        /// <summary>
        /// Used without a null check for every existing driver, so it must be assigned before
        /// SaveToStorage runs with a non-empty Existing collection.
        /// </summary>
        public IVehicleSaver VehicleSaver { get; set; }

        /// <summary>
        /// Optional: when it is null, card files are not saved.
        /// </summary>
        public ICardFileLoadModel<DriverCardFile> DriverCardFileLoadModel { get; set; }

        public IEnumerable<Driver> NewObjects
        {
            get { return this._newObjects; }
        }

        public IEnumerable<Driver> ModifiedObjects
        {
            get { return this._modifiedObjects; }
        }

        /// <summary>
        /// Returns every model created for refresh, one set per existing driver, in processing
        /// order; progress is reported through percentageAction before each driver and once more
        /// before finalizing.
        /// </summary>
        public IEnumerable<IRefreshableWithId> SaveToStorage(
            IObjectsLoadModel<DriverLarge, Driver> objectsLoadModel, Action<SavingInfo> percentageAction, bool isPro)
        {
            var toRefresh = new List<IRefreshableWithId>();
            using (IUnitOfWork unitOfWork = this._unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                int index = 0;
                foreach (Driver existing in objectsLoadModel.Existing)
                {
                    var driverLarge = objectsLoadModel.GetDetails(existing);
                    // The index is incremented before the division and both operands are doubles,
                    // so with 4 drivers the reports are 25, 50, 75 and 100 instead of 0 from
                    // integer division.
                    percentageAction(new SavingInfo((int)((double)++index / (double)objectsLoadModel.Existing.Count * 100), String.Format(Resources.SavingDriverData, driverLarge.Driver.FullName)));
                    // Both out-of-scope snapshots are taken before the driver is saved below, so
                    // they reflect the state prior to this import.
                    var modelOutOfScopeModel = new OutOfScopeModel(_unitOfWorkFactory,driverLarge.Driver);
                    var driverOutOfScop = new OutOfScopeStorage(unitOfWork,driverLarge.Driver);
                    var listOfStoredRecords = driverOutOfScop.LoadOutOfScopes().ToList();
                    var listProperties = modelOutOfScopeModel.OutOfScopes.ToList();

                    // Only the Add and Update statuses are recorded; any other status leaves the
                    // driver out of both lists.
                    AddOrUpdateStatus status = SaveToStorage(driverLarge, unitOfWork, isPro);
                    SaveToUserModifiedOutOfScopeStorage(driverLarge, unitOfWork,listOfStoredRecords,listProperties);
                    if (status == AddOrUpdateStatus.Add)
                        this._newObjects.Add(driverLarge.Driver);
                    if (status == AddOrUpdateStatus.Update)
                        this._modifiedObjects.Add(driverLarge.Driver);
                    var timeSheetStorege = new TimesheetStorage(unitOfWork, this._unitOfWorkFactory, _modelCreator, driverLarge.Driver);
                    timeSheetStorege.UpdateOutOfDateParts();
                    var itemsToRefresh = GetToRefreshAfterSave(driverLarge);
                    toRefresh.AddRange(itemsToRefresh);
                    ((IManagedUnitOfWork)unitOfWork).StoreInMemoryChanges();
                }
                
                // A null percentage accompanies the finalizing message, since the remaining steps
                // are not counted.
                percentageAction(new SavingInfo(null, Resources.FinalizingDriverDataSave));
                this.AddInactiveObjectsToStorageIfNotExist(objectsLoadModel.Ignored, unitOfWork);
                // Runs after the inactive-insert step, so every ignored driver is already present
                // in storage when it is loaded here.
                this.DeactivateExistingObjectsInStorage(objectsLoadModel.Ignored, unitOfWork, isPro);
                this.SaveCardFilesToStorage(objectsLoadModel.Existing, this.DriverCardFileLoadModel, unitOfWork);
                // All ignored drivers are reported as modified, so one newly inserted by the
                // inactive-insert step appears in both lists.
                this._modifiedObjects.AddRange(objectsLoadModel.Ignored);
            }
            return toRefresh;
        }

        /// <summary>
        /// The out-of-scope model is included only when the model creator already holds one for
        /// this driver, whereas a new violations model is always built.
        /// </summary>
        private List<IRefreshableWithId> GetToRefreshAfterSave(DriverLarge largeObject)
        {
            var toRefresh = new List<IRefreshableWithId>();
            var driver = largeObject.Driver;
            if (_modelCreator.IsCreated<OutOfScopeModel, Driver>(driver))
            {
                var outOfScopeModel = _modelCreator.Create<OutOfScopeModel, Driver>(driver);
                toRefresh.Add(outOfScopeModel);
            }

            toRefresh.Add(new ViolationsModel(_unitOfWorkFactory, this.violationUpdater, _mergedActivitiesSaver, driver));
            return toRefresh;
        }
        
        /// <summary>
        /// The IsActive flag is cleared on the caller's driver objects themselves; only the list is
        /// copied. Example: ignored drivers A with stored card X and B with unstored card Y;
        /// AddIfNotExist returns A, so X is marked as already stored, LoadAll returns both, and
        /// only B is added to NewObjects. The stored drivers are returned.
        /// </summary>
        public ICollection<Driver> AddInactiveObjectsToStorageIfNotExist(ICollection<Driver> toAddObjects, IUnitOfWork unitOfWork)
        {
            DriverStorage driverStorage = new DriverStorage(unitOfWork);
            var drivers = toAddObjects.ToList();
            drivers.ForEach(i => i.IsActive = false);
            IEnumerable<DriverCardNumber> cardNumbers = drivers.SelectMany((i) => i.DriverCards).Select((i) => i.CardNumber);
            // AddIfNotExist returns the drivers whose cards were already stored.
            var alreadyStoredCardNumbers = driverStorage.AddIfNotExist(drivers).SelectMany(d => d.DriverCards).Select(c => c.CardNumber.Value).ToList();
            var savedDrivers = driverStorage.LoadAll(cardNumbers);
            _newObjects.AddRange(savedDrivers.Where(d => !d.DriverCards.Any(c => alreadyStoredCardNumbers.Contains(c.CardNumber.Value))));
            return savedDrivers;
        }

        /// <summary>
        /// Drivers already inactive are left unchanged and get no log; each one switched off is
        /// saved and logged with the first day of the current local month as its period.
        /// </summary>
        private void DeactivateExistingObjectsInStorage(ICollection<Driver> toAddObjects, IUnitOfWork unitOfWork, bool isPro)
        {
            DriverStorage driverStorage = new DriverStorage(unitOfWork);
            var activeDriverLogStorage = new ActiveDriverLogStorage(unitOfWork);
            foreach (var driver in toAddObjects)
            {
                var storedDriver = driverStorage.Load(driver.DriverCards.Select(i => i.CardNumber));
                if (storedDriver.IsActive)
                {
                    storedDriver.IsActive = false;
                    driverStorage.AddOrUpdate(storedDriver);
                    {
                        activeDriverLogStorage.AddLog(new ActiveDriverLog
                        {
                            Driver = storedDriver,
                            DriverName = storedDriver.Name,
                            DriverSurname = storedDriver.Surname,
                            IsActive = false,
                            Period = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                            IsPro = isPro
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Vehicles seen in the driver's activity are stored first, so the vehicle identification
        /// ids in activities, used vehicles, events and faults can be looked up by registration
        /// number before the driver is written; the returned status tells whether it was added or
        /// updated.
        /// </summary>
        private AddOrUpdateStatus SaveToStorage(DriverLarge largeObject, IUnitOfWork unitOfWork, bool isPro)
        {
            var toSaveVehicles = VehicleFromDriverActivityParser.GetActivityRelatedVehicles(largeObject).ToList();
            var savedVehicles = VehicleSaver.AddObjectsToStorageIfNotExist(toSaveVehicles, unitOfWork); 
            largeObject.DriverActivities.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(savedVehicles);
            largeObject.VehiclesUsed.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(savedVehicles);
            largeObject.Events.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(savedVehicles);
            largeObject.Faults.ActualizeVehicleIdentificationIdBasedOnVehicleRegistrationNumber(savedVehicles);
            DriverLargeStorage driverLargeStorage = new DriverLargeStorage(unitOfWork);
            return driverLargeStorage.AddOrUpdate(largeObject,isPro);
        }

       
        /// <summary>
        /// Does nothing when the imported driver carries no out-of-scope records; otherwise hands
        /// the imported list together with both earlier snapshots to the writer.
        /// </summary>
        private void SaveToUserModifiedOutOfScopeStorage(
            DriverLarge largeObject, IUnitOfWork unitOfWork, List<OutOfScope> allRecordsInStorage, List<OutOfScope> allRecordsInOutOfScopeModel)
        {
            if (largeObject.DriverOutOfScopes != null && largeObject.DriverOutOfScopes.Any())
            {
                
                var driverOutOfScopeStorage = new UserModifiedOutOfScopeStorage(unitOfWork, largeObject.Driver);
                var outOfScopesWriter = new ImportedOutOfScopesWriter(driverOutOfScopeStorage);
                var allStoredUserModifiedOutOfScopes = largeObject.DriverOutOfScopes.ToList();

                outOfScopesWriter.AddNewOutOfScope(allStoredUserModifiedOutOfScopes, allRecordsInStorage, allRecordsInOutOfScopeModel);
                
            }
        }

        /// <summary>
        /// Skips entirely when no card file model was set or nothing was loaded.
        /// </summary>
        private void SaveCardFilesToStorage(ICollection<Driver> existingObjects, ICardFileLoadModel<DriverCardFile> driverCardFileLoadModel, IUnitOfWork unitOfWork)
        {
            if (driverCardFileLoadModel == null || !driverCardFileLoadModel.LoadedCardFiles.Any())
                return;

            var toAddFiles = new List<DriverCardFile>();
            foreach (var driver in existingObjects)
            {
                // A file belongs to a driver when its card number string equals the number of any
                // of that driver's cards.
                var loadedCardFiles = driverCardFileLoadModel.LoadedCardFiles.Where(cardFile => driver.DriverCards.Any(card => card.CardNumber.Value == cardFile.DriverCardNumber.Value)).ToList();
                toAddFiles.AddRange(loadedCardFiles);
            }
            var cardFileStorage = new CardFileStorage(unitOfWork);
            foreach (DriverCardFile file in toAddFiles)
                cardFileStorage.Add(file, file.DriverCardNumber);
        }
    }
}
