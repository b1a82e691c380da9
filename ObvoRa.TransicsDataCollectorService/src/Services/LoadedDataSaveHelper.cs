/*
 * Writes driver and vehicle data gathered by the load models to the database, then updates alerts
 * for whatever the savers changed. SaveAndNotify links a driver saver and a vehicle saver to each
 * other, commits drivers and then vehicles inside one unit of work, refreshes the affected models
 * and commits. Alerts are then written in two further units of work, one per saver. Progress goes
 * through a callback, with the first share of the range given to drivers and the rest to vehicles.
 * A separate check compares active and new drivers against a license limit.
 */
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Alerts;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.TransicsDataCollectorService.Services
{
    public class LoadedDataSaveHelper
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IModelCreator _modelCreator;

        public LoadedDataSaveHelper(IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _modelCreator = modelCreator;
        }

        /// <summary>
        /// Returns false only when stored active drivers plus drivers judged new by card number
        /// exceed the limit, which is fixed at int.MaxValue here.
        /// </summary>
        public bool CheckActiveDriversLicenseLimit(IDriverLoadModel driverLoadModel)
        {
            var licenseDriverCountLimit = int.MaxValue;
            var activeDrivers = GetActiveDrivers(_unitOfWorkFactory);
            var allNewDrivers = driverLoadModel.Existing.ToList();
            var newDrivers = GetNewDrivers(allNewDrivers, activeDrivers);
            if (activeDrivers.Count + newDrivers.Count > licenseDriverCountLimit)
            {
                return false;
            }
            return true;
        }

        public void SaveAndNotify(IDriverLoadModel driverLoadModel, IVehicleLoadModel vehicleLoadModel,
                ICardFileLoadModel<DriverCardFile> driverCardFileLoadModel,
                ICardFileLoadModel<VehicleCardFile> vehicleCardFileLoadModel,
                Action<SavingInfo> percentageAction,
                IViolationUpdater violationUpdater, IMergedActivitiesSaver mergedActivitiesSaver)
        {
            var driverSaver = new DriverSaver(_modelCreator, _unitOfWorkFactory, violationUpdater, mergedActivitiesSaver);
            var vehicleSaver = new VehicleSaver(_modelCreator, _unitOfWorkFactory, violationUpdater, mergedActivitiesSaver);
            // The savers reference each other for the whole save and are unlinked at the end of
            // the method.
            driverSaver.VehicleSaver = vehicleSaver;
            vehicleSaver.DriverSaver = driverSaver;
            driverSaver.DriverCardFileLoadModel = driverCardFileLoadModel;
            vehicleSaver.VehicleCardFileLoadModel = vehicleCardFileLoadModel;

            var driversCount = driverLoadModel.ExistingCount;
            var vehiclesCount = vehicleLoadModel.ExistingCount;

            var driversPercentage = 50;
            var vehiclesPercentage = 50;

            // Splits the 0–100 progress range by object counts, and both shares stay at 50 when
            // there are no objects. For example, 3 drivers and 1 vehicle give 75 and 25, while 1
            // and 2 give 33 and 66 because of truncation.
            if (driversCount + vehiclesCount != 0)
            {
                driversPercentage = (int)((double)driversCount / (driversCount + vehiclesCount) * 100);
                vehiclesPercentage = (int)((double)vehiclesCount / (driversCount + vehiclesCount) * 100);
            }

            // Both commits and the refresh share this unit of work, and Commit is reached only if
            // every earlier step finishes without throwing.
            using (var obvoRaUnitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var toRefresh = new List<IRefreshableWithId>();
                toRefresh.AddRange(driverLoadModel.CommitChanges(driverSaver, savingInfo =>
                {
                    // Scales the driver saver's own percentage into the drivers' share, so 40%
                    // with a share of 75 reaches the caller as 30. A null percentage passes
                    // through as null.
                    var progress = savingInfo.Percentage == null ? (int?)null : (int)(savingInfo.Percentage.Value * driversPercentage / 100.0);
                    percentageAction.Invoke(new SavingInfo(progress, savingInfo.Text));
                }, false));
                toRefresh.AddRange(vehicleLoadModel.CommitChanges(vehicleSaver, savingInfo =>
                {
                    // Vehicle progress starts after the drivers' share, so 40% with shares of 75
                    // and 25 reaches the caller as 75 + 10 = 85.
                    var progress = savingInfo.Percentage == null
                        ? (int?)null
                        : driversPercentage + (int)(savingInfo.Percentage.Value * vehiclesPercentage / 100.0);
                    percentageAction.Invoke(new SavingInfo(progress, savingInfo.Text));
                }, false));

                RefreshModels(toRefresh, percentageAction);

                obvoRaUnitOfWork.Commit();
            }

            // Alerts are updated after the main commit, each saver in its own unit of work, using
            // the objects that saver recorded as modified.
            AddOrUpdateAlerts(driverSaver, _unitOfWorkFactory, _modelCreator);
            AddOrUpdateAlerts(vehicleSaver, _unitOfWorkFactory, _modelCreator);

            // Clears the cross references set at the start so the two savers no longer point at
            // each other.
            driverSaver.VehicleSaver = null;
            vehicleSaver.DriverSaver = null;
        }

        /// <summary>
        /// Calls RefreshModel once per pair of model id and runtime type, in ascending id order,
        /// and skips later duplicates. Progress uses the element's first position over the whole
        /// list, so 4 entries report 0, 25, 50 and 75 for those refreshed.
        /// </summary>
        private void RefreshModels(List<IRefreshableWithId> toRefresh, Action<SavingInfo> percentageAction)
        {
            var refreshedModels = new Dictionary<int, HashSet<Type>>();
            var ordered = toRefresh.OrderBy(x => x.GetModelId()).ToList();
            foreach (var element in ordered)
            {
                if (!refreshedModels.ContainsKey(element.GetModelId()))
                {
                    refreshedModels[element.GetModelId()] = new HashSet<Type>();
                }
                if (!refreshedModels[element.GetModelId()].Contains(element.GetType()))
                {
                    element.RefreshModel();
                    refreshedModels[element.GetModelId()].Add(element.GetType());
                    percentageAction.Invoke(new SavingInfo((int)((double)ordered.IndexOf(element) / ordered.Count * 100), "Przeliczanie naruszeń"));
                }
            }
        }

        private void AddOrUpdateAlerts(DriverSaver driverSaver, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            var driverAlertUpdater = new DriverAlertUpdater(unitOfWorkFactory, modelCreator);

            // The unit of work is committed even when no driver was modified.
            using (var obvoRaUnitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var alertStorage = new AlertStorage(obvoRaUnitOfWork);
                if (driverSaver.ModifiedObjects.Any())
                {
                    var driversToSave = driverSaver.ModifiedObjects.ToList();
                    driverAlertUpdater.AddOrUpdateAlerts(alertStorage, driversToSave);
                }
                obvoRaUnitOfWork.Commit();
            }
        }

        private void AddOrUpdateAlerts(VehicleSaver vehicleSaver, IUnitOfWorkFactory unitOfWorkFactory, IModelCreator modelCreator)
        {
            var vehicleAlertUpdater = new VehicleAlertUpdater(unitOfWorkFactory, modelCreator);
            using (var obvoRaUnitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var alertStorage = new AlertStorage(obvoRaUnitOfWork);

                if (vehicleSaver.ModifiedObjects.Any())
                {
                    var vehiclesToSave = vehicleSaver.ModifiedObjects.ToList();
                    vehicleAlertUpdater.AddOrUpdateAlerts(alertStorage, vehiclesToSave);
                }

                obvoRaUnitOfWork.Commit();
            }
        }

        private List<Driver> GetNewDrivers(List<Driver> driversToSave, List<Driver> activeDrivers)
        {
            // Gathers every card of every stored active driver, and each driver to save is
            // compared with these cards by card number.
            var driverCardsToSave = activeDrivers.SelectMany(i => i.DriverCards).ToList();

            var newDrivers = new List<Driver>();
            foreach (var driverToSave in driversToSave)
            {
                foreach (var driverCardToSave in driverToSave.DriverCards)
                {
                    if (driverCardsToSave.Any(i => i.CardNumber.Equals(driverCardToSave.CardNumber)))
                    {
                        break;
                    }
                    newDrivers.Add(driverToSave);
                }
            }
            return newDrivers;
        }

        private List<Driver> GetActiveDrivers(IUnitOfWorkFactory unitOfWorkFactory)
        {
            using (var obvoRaUnitOfWork = unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverStorage = new DriverStorage(obvoRaUnitOfWork);
                // Passes true to LoadAll, and the result is materialized into a list before the
                // unit of work is disposed.
                return driverStorage.LoadAll(true).ToList();
            }
        }
    }
}
