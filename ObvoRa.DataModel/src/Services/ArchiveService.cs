/*
 * Deletes stored data for one vehicle or one driver, either all of it or only records older than a
 * cut-off date, with six flags choosing which kinds of data go. Each public DeleteOldRecords call
 * gets a unit of work for the current thread, runs private helpers in a fixed order, and commits
 * only if InterruptSignal is still false at the end. Each helper returns early when its flag is
 * off or an interrupt was seen, and gets its own unit of work from the same factory. After a
 * commit, a Polish summary line built from the flags is written to the archive log. The vehicle
 * path also returns the ids of related drivers.
 */
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Services
{
    /// <summary>
    /// Derives from Caliburn.Micro's PropertyChangedBase so the Delete* flags can be bound and
    /// report changes. The flags stay on the instance between calls, so each DeleteOldRecords call
    /// uses whatever settings are current at that moment.
    /// </summary>
    public class ArchiveService : PropertyChangedBase
    {
        public ArchiveService(IUnitOfWorkFactory unitOfWorkFactory, IViolationUpdater violationUpdater, IModelCreator modelCreator, ILoggedUserService loggedUserService)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _violationUpdater = violationUpdater;
            _modelCreator = modelCreator;
            // The log service is built here from the injected model creator and logged-user
            // service, not injected itself. It is written to only after a committed deletion.
            _archiveLogService = new ArchiveLogService(modelCreator, loggedUserService);
        }

        /// <summary>
        /// Read before and between the deletion steps. Once it is true, each later step returns at
        /// its next check, the outer commit is skipped and no log line is written. It raises no
        /// change notification, and this class never resets it.
        /// </summary>
        public bool InterruptSignal { get; set; }


        /// <summary>
        /// Activities, timesheets, trips and contracts default to on; the driver and vehicle record
        /// flags below default to off.
        /// </summary>
        private bool _deleteActivities = true;
        public bool DeleteActivities
        {
            get { return _deleteActivities; }
            set
            {
                _deleteActivities = value;
                NotifyOfPropertyChange(() => DeleteActivities);
            }
        }

        private bool _deleteTimesheet = true;
        public bool DeleteTimesheet
        {
            get { return _deleteTimesheet; }
            set
            {
                _deleteTimesheet = value;
                NotifyOfPropertyChange(() => DeleteTimesheet);
            }
        }

        private bool _deleteTrips = true;
        public bool DeleteTrips
        {
            get { return _deleteTrips; }
            set
            {
                _deleteTrips = value;
                NotifyOfPropertyChange(() => DeleteTrips);
            }
        }

        private bool _deleteContracts = true;
        public bool DeleteContracts
        {
            get { return _deleteContracts; }
            set
            {
                _deleteContracts = value;
                NotifyOfPropertyChange(() => DeleteContracts);
            }
        }

        /// <summary>
        /// Honoured only when timeLimit is null, because whole driver records are never removed by
        /// a dated cleanup (see DeleteDriverRecord).
        /// </summary>
        private bool _deleteDrivers;
        public bool DeleteDrivers
        {
            get { return _deleteDrivers; }
            set
            {
                _deleteDrivers = value;
                NotifyOfPropertyChange(() => DeleteDrivers);
            }
        }

        /// <summary>
        /// Like DeleteDrivers, this is honoured only when timeLimit is null.
        /// </summary>
        private bool _deleteVehicles;
        public bool DeleteVehicles
        {
            get { return _deleteVehicles; }
            set
            {
                _deleteVehicles = value;
                NotifyOfPropertyChange(() => DeleteVehicles);
            }
        }

        /// <summary>
        /// Returns the list from GetRelatedDriversForVehicle, which is empty when DeleteActivities
        /// is off. The list is returned even when the run is interrupted and nothing is committed.
        /// </summary>
        public List<int> DeleteOldRecords(Vehicle vehicle, DateTime? timeLimit)
        {
            List<int> relatedDrivers = new List<int>();
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                // Collected before any deletion, so the lookup runs against data that
                // DeleteOldActivities has not yet removed.
                relatedDrivers.AddRange(GetRelatedDriversForVehicle(vehicle, timeLimit));
                DeleteOldActivities(vehicle, timeLimit);
                DeleteVehicleRecord(vehicle, timeLimit);
                // Returning inside the using block disposes the unit of work without Commit, and
                // it also skips the log line below.
                if (InterruptSignal) return relatedDrivers;
                unitOfWork.Commit();
            }

            _archiveLogService.AddMessageToLog(FormatLog(vehicle, timeLimit));
            return relatedDrivers;
        }

        /// <summary>
        /// Time-based cleanups of activities, trips, timesheets and contracts run first, and the
        /// driver record is removed last. Unlike the vehicle overload, nothing is returned.
        /// </summary>
        public void DeleteOldRecords(Driver driver, DateTime? timeLimit)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                DeleteOldActivities(driver, timeLimit);
                DeleteOldTrips(driver, timeLimit);
                DeleteOldTimesheets(driver, timeLimit);
                DeleteOldContracts(driver, timeLimit);
                DeleteDriverRecord(driver, timeLimit);
                if (InterruptSignal) return;
                unitOfWork.Commit();
            }
            _archiveLogService.AddMessageToLog(FormatLog(driver, timeLimit));
        }

        #region Helper methods

        /// <summary>
        /// The text lists the enabled flags, not what was actually found and deleted. For example,
        /// with timeLimit null and only DeleteDrivers, DeleteContracts and DeleteTrips on, the
        /// result ends in "(dane kierowcy, umowy, delegacje)". With every flag off, it ends in "
        /// ()".
        /// </summary>
        private string FormatLog(Driver driver, DateTime? timeLimit)
        {
            string result = $"Usuwanie danych kierowcy {driver.FullName}";
            if (timeLimit.HasValue)
            {
                // Only the date part in yyyy-MM-dd form is written, so any time of day in
                // timeLimit does not show in the log.
                result += " wcześniejszych niż " + timeLimit.Value.ToString("yyyy-MM-dd");
            }

            result += " (";
            // Uses the same condition that DeleteDriverRecord checks, so the log mentions driver
            // data only when that step could run.
            if (DeleteDrivers && !timeLimit.HasValue)
            {
                result += "dane kierowcy";
            }
            if (DeleteActivities)
            {
                // A separator is added only when something already follows "(", which prevents a
                // leading comma.
                if(result.Last() != '(')
                {
                    result += ", ";
                }
                result += "aktywności";
            }
            if (DeleteContracts)
            {
                if (result.Last() != '(')
                {
                    result += ", ";
                }
                result += "umowy";
            }
            if (DeleteTimesheet)
            {
                if (result.Last() != '(')
                {
                    result += ", ";
                }
                result += "ewidencje";
            }
            if (DeleteTrips)
            {
                if (result.Last() != '(')
                {
                    result += ", ";
                }
                result += "delegacje";
            }

            result += ")";
            return result;
        }

        /// <summary>
        /// Only the vehicle record and activities are listed, because the vehicle path reads no
        /// other flags.
        /// </summary>
        private string FormatLog(Vehicle vehicle, DateTime? timeLimit)
        {
            string result = $"Usuwanie danych pojazdu {vehicle.RegistrationNumber}";
            if (timeLimit.HasValue)
            {
                result += " wcześniejszych niż " + timeLimit.Value.ToString("yyyy-MM-dd");
            }
            result += " (";
            if (DeleteVehicles && !timeLimit.HasValue)
            {
                result += "dane pojazdu";
            }
            if (DeleteActivities)
            {
                if (result.Last() != '(')
                {
                    result += ", ";
                }
                result += "aktywności";
            }
            result += ")";
            return result;
        }


        /// <summary>
        /// Runs only when DeleteDrivers is on, there is no cut-off and no interrupt has been seen.
        /// </summary>
        private void DeleteDriverRecord(Driver driver, DateTime? timeLimit)
        {
            if (!DeleteDrivers || timeLimit != null || InterruptSignal) return;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                DriverStorage driverStorage = new DriverStorage(unitOfWork);
                // Every card in driver.DriverCards is removed through the same storage object that
                // later deletes the driver.
                foreach (DriverCardDetails card in driver.DriverCards)
                {
                    driverStorage.DeleteDriverCard(driver, card);
                }
                if (InterruptSignal) return;

                // Next, in order, the driver's group memberships, foreign work declarations,
                // active-driver log links and timesheet template links are removed, with an
                // interrupt check after each.
                DriversGroupStorage driversGroupStorage = new DriversGroupStorage(unitOfWork);
                driversGroupStorage.RemoveRelationWithDriverForAllGroups(driver);
                if (InterruptSignal) return;

                ForeignWorkDeclarationStorage foreignWorkDeclarationStorage = new ForeignWorkDeclarationStorage(unitOfWork);
                foreignWorkDeclarationStorage.DeleteAllForDriver(driver);
                if (InterruptSignal) return;

                ActiveDriverLogStorage activeDriverLogStorage = new ActiveDriverLogStorage(unitOfWork);
                activeDriverLogStorage.DeleteRelationWithDriver(driver);
                if (InterruptSignal) return;

                TimesheetScheduleTemplateStorage timesheetScheduleTemplateStorage = new TimesheetScheduleTemplateStorage(unitOfWork);
                timesheetScheduleTemplateStorage.DetachDriverFromTemplates(driver);
                if (InterruptSignal) return;

                // The driver row is deleted last. An interrupt at any earlier check returns before
                // this line, so the row stays in place.
                driverStorage.DeleteDriver(driver);
            }
        }

        /// <summary>
        /// Follows the same gating as DeleteDriverRecord, using DeleteVehicles. Group relations and
        /// locks are removed before the vehicle itself.
        /// </summary>
        private void DeleteVehicleRecord(Vehicle vehicle, DateTime? timeLimit)
        {
            if (!DeleteVehicles || timeLimit != null || InterruptSignal) return;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                if (InterruptSignal) return;

                VehiclesGroupStorage vehiclesGroupStorage = new VehiclesGroupStorage(unitOfWork);
                vehiclesGroupStorage.RemoveRelationWithVehicleForAllGroups(vehicle);
                if (InterruptSignal) return;

                VehicleLocksStorage vehicleLocksStorage = new VehicleLocksStorage(unitOfWork);
                vehicleLocksStorage.DeleteOldLocks(vehicle);
                if (InterruptSignal) return;

                VehicleStorage vehicleStorage = new VehicleStorage(unitOfWork);
                vehicleStorage.DeleteVehicle(vehicle);
            }
        }

        /// <summary>
        /// Passes timeLimit unchanged to TripStorage; these storage helpers leave the handling of a
        /// null limit to the storage.
        /// </summary>
        private void DeleteOldTrips(Driver driver, DateTime? timeLimit)
        {
            if (!DeleteTrips || InterruptSignal) return;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                TripStorage tripsStorage = new TripStorage(unitOfWork);
                tripsStorage.DeleteOldTrips(driver, timeLimit);
            }
        }

        private void DeleteOldTimesheets(Driver driver, DateTime? timeLimit)
        {
            if (!DeleteTimesheet || InterruptSignal) return;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                // This storage is bound to the driver and also receives the factory and model
                // creator, unlike most storages here.
                TimesheetStorage timesheetStorage = new TimesheetStorage(unitOfWork, _unitOfWorkFactory, _modelCreator, driver);
                timesheetStorage.DeleteOldTimesheets(timeLimit);
            }
        }

        private void DeleteOldContracts(Driver driver, DateTime? timeLimit)
        {
            if (!DeleteContracts || InterruptSignal) return;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                // The contract storage is bound to the driver, so only timeLimit is passed to the
                // delete call.
                DriverContractStorage driverContractStorage = new DriverContractStorage(unitOfWork, driver);
                driverContractStorage.DeleteOldContracts(timeLimit);
            }
        }

        /// <summary>
        /// Deletes the driver's activity-related tables in a fixed order with the same timeLimit,
        /// checking for an interrupt after each one. It then handles derived data according to
        /// whether a cut-off was given.
        /// </summary>
        private void DeleteOldActivities(Driver driver, DateTime? timeLimit)
        {
            if (!DeleteActivities || InterruptSignal) return;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                DriverActivityStorage driverActivityStorage = new DriverActivityStorage(unitOfWork);
                driverActivityStorage.DeleteOldActivities(driver, timeLimit);
                if (InterruptSignal) return;

                OutOfScopeStorage outOfScopeStorage = new OutOfScopeStorage(unitOfWork, driver);
                outOfScopeStorage.DeleteOldOutOfScopes(timeLimit);
                if (InterruptSignal) return;

                DriverPlacesStorage driverPlacesStorage = new DriverPlacesStorage(unitOfWork);
                driverPlacesStorage.DeleteOldDriverPlaces(driver, timeLimit);
                if (InterruptSignal) return;

                VehiclesUsedStorage vehiclesUsedStorage = new VehiclesUsedStorage(unitOfWork);
                vehiclesUsedStorage.DeleteOldVehiclesUsed(driver, timeLimit);
                if (InterruptSignal) return;

                DriverGnssPlaceRecordsStorage driverGnssPlaceRecordsStorage = new DriverGnssPlaceRecordsStorage(unitOfWork);
                driverGnssPlaceRecordsStorage.DeleteOldGnssPlaces(driver, timeLimit);
                if (InterruptSignal) return;

                UserModifiedDriverActivityStorage userModifiedDriverActivityStorage = new UserModifiedDriverActivityStorage(unitOfWork, driver);
                userModifiedDriverActivityStorage.DeleteOldDriverActivities(timeLimit);
                if (InterruptSignal) return;

                UserModifiedDriverPlaceStorage userModifiedDriverPlaceStorage = new UserModifiedDriverPlaceStorage(unitOfWork, driver);
                userModifiedDriverPlaceStorage.DeleteOldDriverPlaces(timeLimit);
                if (InterruptSignal) return;

                UserModifiedOutOfScopeStorage userModifiedOutOfScopeStorage = new UserModifiedOutOfScopeStorage(unitOfWork, driver);
                userModifiedOutOfScopeStorage.DeleteOldOutOfScopes(timeLimit);
                if (InterruptSignal) return;

                DriverTachographChartStorage driverTachographChartStorage = new DriverTachographChartStorage(unitOfWork, _modelCreator, new CountriesDictionary(_unitOfWorkFactory));
                driverTachographChartStorage.DeleteOldTachographCharts(driver, timeLimit);
                if (InterruptSignal) return;

                GpsDataStorage gpsDataStorage = new GpsDataStorage(unitOfWork);
                gpsDataStorage.DeleteOldGpsData(driver, timeLimit);
                if (InterruptSignal) return;

                TmsDataStorage tmsDataStorage = new TmsDataStorage(unitOfWork);
                tmsDataStorage.DeleteOldTmsData(driver, timeLimit);
                if (InterruptSignal) return;

                DriverDaysStorage driverDaysStorage = new DriverDaysStorage(unitOfWork, driver);
                driverDaysStorage.DeleteOldDriverDays(timeLimit);
                if (InterruptSignal) return;

                // Pushes this unit of work's pending deletions before the branch below, which
                // either recomputes violations through this unit of work or removes derived rows.
                unitOfWork.StoreInMemoryChanges();
                // With a cut-off, some activity data remains, so violations for the driver are
                // updated through _violationUpdater. Without one, all merged activities,
                // violations and events for the driver are deleted instead.
                if (timeLimit != null)
                {
                    _violationUpdater.Update(driver, false, true, unitOfWork);
                }
                else
                {
                    MergedDriverActivityStorage mergedDriverActivityStorage = new MergedDriverActivityStorage(unitOfWork);
                    mergedDriverActivityStorage.DeleteAllMergedActivities(driver);
                    if (InterruptSignal) return;

                    ViolationStorage violationStorage = new ViolationStorage(unitOfWork);
                    violationStorage.DeleteAllViolations(driver);
                    if (InterruptSignal) return;

                    EventStorage eventStorage = new EventStorage(unitOfWork);
                    eventStorage.DeleteAllEvents(driver);
                }
            }
        }

        /// <summary>
        /// Does not check InterruptSignal. It returns driver ids from
        /// VehicleStorage.GetAllRaltedDrivers for this vehicle and limit, or an empty list when
        /// DeleteActivities is off.
        /// </summary>
        private List<int> GetRelatedDriversForVehicle(Vehicle vehicle, DateTime? timeLimit)
        {
            if (!DeleteActivities) return new List<int>();
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                VehicleStorage vehicleStorage = new VehicleStorage(unitOfWork);
                return vehicleStorage.GetAllRaltedDrivers(vehicle, timeLimit);
            }
        }

        /// <summary>
        /// Deletes the vehicle's activity-related tables in a fixed order with the same timeLimit,
        /// from activities through TMS data, checking for an interrupt after each.
        /// </summary>
        private void DeleteOldActivities(Vehicle vehicle, DateTime? timeLimit)
        {
            if (!DeleteActivities || InterruptSignal) return;
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                VehicleActivityStorage vehicleActivityStorage = new VehicleActivityStorage(unitOfWork);
                vehicleActivityStorage.DeleteOldActivities(vehicle, timeLimit);
                if (InterruptSignal) return;

                VehicleOutOfScopeStorage vehicleOutOfScopeStorage = new VehicleOutOfScopeStorage(unitOfWork);
                vehicleOutOfScopeStorage.DeleteOldOutOfScopes(vehicle, timeLimit);
                if (InterruptSignal) return;

                VehiclePlacesStorage vehiclePlacesStorage = new VehiclePlacesStorage(unitOfWork);
                vehiclePlacesStorage.DeleteOldVehiclePlaces(vehicle, timeLimit);
                if (InterruptSignal) return;

                VehicleSourceGnssPlaceRecordsStorage vehicleSourceGnssPlaceRecordsStorage = new VehicleSourceGnssPlaceRecordsStorage(unitOfWork, vehicle);
                vehicleSourceGnssPlaceRecordsStorage.DeleteOldGnssPlaces(timeLimit);
                if (InterruptSignal) return;

                VehiclesUsedStorage vehiclesUsedStorage = new VehiclesUsedStorage(unitOfWork);
                vehiclesUsedStorage.DeleteOldVehiclesUsed(vehicle, timeLimit);
                if (InterruptSignal) return;

                VehicleOdometerValuesStorage vehicleOdometerValuesStorage = new VehicleOdometerValuesStorage(unitOfWork);
                vehicleOdometerValuesStorage.DeleteOldVehicleOdometers(vehicle, timeLimit);
                if (InterruptSignal) return;

                VehicleEventStorage vehicleEventStorage = new VehicleEventStorage(unitOfWork);
                vehicleEventStorage.DeleteOldEvents(vehicle, timeLimit);
                if (InterruptSignal) return;

                VehicleFaultStorage vehicleFaultStorage = new VehicleFaultStorage(unitOfWork);
                vehicleFaultStorage.DeleteOldFaults(vehicle, timeLimit);
                if (InterruptSignal) return;

                VehicleSourceCardStorage vehicleSourceCardStorage = new VehicleSourceCardStorage(unitOfWork, vehicle);
                vehicleSourceCardStorage.DeleteOldCardActivities(vehicle, timeLimit);
                if (InterruptSignal) return;

                GpsDataStorage gpsDataStorage = new GpsDataStorage(unitOfWork);
                gpsDataStorage.DeleteOldGpsData(vehicle, timeLimit);
                if (InterruptSignal) return;

                TmsDataStorage tmsDataStorage = new TmsDataStorage(unitOfWork);
                tmsDataStorage.DeleteOldTmsData(vehicle, timeLimit);
                if (InterruptSignal) return;

                if (InterruptSignal) return;

                // Reached only when no interrupt was seen. It pushes the pending deletions before
                // the unit of work is disposed, and the outer call decides whether to commit.
                unitOfWork.StoreInMemoryChanges();
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Supplies every unit of work in this class. It is also passed to TimesheetStorage and
        /// CountriesDictionary.
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        /// <summary>
        /// Used only in driver cleanups with a cut-off, to recompute violations after activity data
        /// is removed.
        /// </summary>
        private readonly IViolationUpdater _violationUpdater;
        private readonly IModelCreator _modelCreator;

        private readonly IArchiveLogService _archiveLogService;


        #endregion
    }
}
