/*
 * Loads tachograph files into the database. The path list is filtered by extension, the matching
 * files are copied to the store, and then they are read by an asynchronous loader whose per-driver
 * and per-vehicle events fill linked load models. Those models, with the card file models, are
 * handed to LoadedDataSaveHelper, which writes them and reports progress to the debug log. The
 * load models must be cross-linked and the event handlers attached before the loader runs.
 */
using NLog;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Violation;
using ObvoRa.TransicsDataCollectorService.Infrastructure;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ObvoRa.TransicsDataCollectorService.Services
{
    public class FileLoader
    {
        private readonly IModelCreator _modelCreator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IViolationUpdater violationUpdater;
        private readonly IMergedActivitiesSaver _mergedActivitiesSaver;
        private readonly IVehicleSpeedLoader _vehicleSpeedLoader;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();

        public FileLoader(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, IViolationUpdater violationUpdater,
            IMergedActivitiesSaver mergedActivitiesSaver, IVehicleSpeedLoader vehicleSpeedLoader)
        {
            _modelCreator = modelCreator;
            _unitOfWorkFactory = unitOfWorkFactory;
            this.violationUpdater = violationUpdater;
            _mergedActivitiesSaver = mergedActivitiesSaver;
            _vehicleSpeedLoader = vehicleSpeedLoader;
        }

        /// <summary>
        /// Does nothing for a null list or when no path matches. Processing also stops silently if
        /// the copy step returns null.
        /// </summary>
        public void Load(List<string> files)
        {
            if (files == null)
                return;

            // Keeps only paths that end in one of the listed extensions, ignoring case, so "A.DDD"
            // passes and "a.txt" is dropped.
            var rx = new Regex(@".*.(ddd|dtc|dtg|tgd|talbezo|v1b|c1b)$", RegexOptions.IgnoreCase);
            var toCopy = files.Where(f => rx.IsMatch(f)).ToList();

            if (toCopy.Count == 0)
            {
                _logger.Debug("Nie znaleziono plików (ddd|dtc|dtg|tgd|talbezo|v1b|c1b).");
                return;
            }

            _logger.Debug($"Przetwarzanie plików: {toCopy.Count}...");

            var copier = new CopyFileToStoreService(_modelCreator);
            var copyResult = copier.Copy(toCopy);

            var driverLoadModel = new DriverLoadModel(_unitOfWorkFactory);
            var vehicleLoadModel = new VehicleLoadModel(_unitOfWorkFactory);

            var driverCardFileLoadModel = new CardFileLoadModel<DriverCardFile>();
            var vehicleCardFileLoadModel = new CardFileLoadModel<VehicleCardFile>();
            driverLoadModel.VehicleLoadModel = vehicleLoadModel;
            vehicleLoadModel.DriverLoadModel = driverLoadModel;


            if (copyResult != null)
            { 
                // The handlers below must be attached before Load is called. Otherwise drivers and
                // vehicles read from the files would not reach the models.
                var fileLoader = new AsynchronousFileLoader(_vehicleSpeedLoader, null);

                fileLoader.DriverLoadedEvent += (sender, args) =>
                {
                    // Each driver event supplies the full driver record, registers the driver
                    // entity and records the card file it came from. Vehicle events do the same
                    // for vehicles.
                    driverLoadModel.SupplyModel(new List<DriverLarge> {args.Driver});
                    driverLoadModel.Add(args.Driver.Driver);
                    driverCardFileLoadModel.SupplyModel(args.FileInformation);
                };
                fileLoader.VehicleLoadedEvent += (sender, args) =>
                {
                    vehicleLoadModel.SupplyModel(new List<VehicleLarge> { args.Vehicle });
                    vehicleLoadModel.Add(args.Vehicle.Vehicle);
                    vehicleCardFileLoadModel.SupplyModel(args.FileInformation);
                };

                // The filtered path list is passed here, not the copy result. The copy result only
                // decides whether loading happens at all.
                fileLoader.Load(toCopy, null);

                _logger.Debug("Zapis danych bo bazy...");

                var helper = new LoadedDataSaveHelper(_unitOfWorkFactory, _modelCreator);
                helper.SaveAndNotify(driverLoadModel, vehicleLoadModel,
                    driverCardFileLoadModel, vehicleCardFileLoadModel, 
                    info => _logger.Debug($"[{info.Percentage}] {info.Text}"), violationUpdater, _mergedActivitiesSaver);
            }
        }
    }
}
