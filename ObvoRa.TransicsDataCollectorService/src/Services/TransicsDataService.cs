using NLog;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using ObvoRa.TransicsDataCollectorService.Configuration;
using ObvoRa.TransicsDataCollectorService.TransicsService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ObvoRa.TransicsDataCollectorService.Services
{
    /// <summary>
    /// On every interval logs in to Transics, downloads the drivers and the driver and vehicle
    /// readout files newer than the saved cursors, writes the files to the download folder and
    /// loads them through FileLoader. The cursors (MaxIdentifier.xml in the download folder)
    /// advance only after a successful load, so a failed cycle downloads the same files again.
    /// </summary>
    public class TransicsDataService
    {
        private const string MaxIdentifierFileName = "MaxIdentifier.xml";

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IConfigurationReader _configurationReader;
        private readonly ICountryHelper _countryHelper;
        private readonly FileLoader _fileLoader;
        private readonly ILogger _logger = LogManager.GetCurrentClassLogger();
        private CancellationTokenSource _cancellation;

        public TransicsDataService(IModelCreator modelCreator, IUnitOfWorkFactory unitOfWorkFactory, IConfigurationReader configurationReader,
            ICountryHelper countryHelper, IViolationUpdater violationUpdater, IMergedActivitiesSaver mergedActivitiesSaver,
            IVehicleSpeedLoader vehicleSpeedLoader)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _configurationReader = configurationReader;
            _countryHelper = countryHelper;
            _fileLoader = new FileLoader(modelCreator, unitOfWorkFactory, violationUpdater, mergedActivitiesSaver, vehicleSpeedLoader);
        }

        /// <summary>
        /// Returns at once; the cycles run on the thread pool until Stop. A failed cycle is logged
        /// and the next one starts after the interval.
        /// </summary>
        public async void Run()
        {
            _cancellation = new CancellationTokenSource();
            var token = _cancellation.Token;
            while (true)
            {
                try
                {
                    await Task.Run(() => Collect());
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Błąd pobierania danych z Transics.");
                }

                var interval = _configurationReader.DownloadInterval;
                _logger.Info($"Następne pobieranie danych z Transics za {interval.TotalSeconds} sekund.");
                try
                {
                    await Task.Delay(interval, token);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// A cycle in progress finishes; no new one starts.
        /// </summary>
        public void Stop()
        {
            _cancellation?.Cancel();
        }

        private void Collect()
        {
            var folder = Directory.CreateDirectory(_configurationReader.DownloadFolder).FullName;
            var maxIdentifier = LoadMaxIdentifier(folder);
            var login = new Login
            {
                SystemNr = _configurationReader.TransicsSystemNr,
                Dispatcher = _configurationReader.TransicsDispatcher,
                Password = _configurationReader.TransicsPassword,
                Integrator = _configurationReader.TransicsIntegrator,
                Language = _configurationReader.TransicsLanguage
            };

            // Readout files travel base64 in one message, so the default 64 KB limits are lifted.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            var client = new ServiceSoapClient(binding, new EndpointAddress(_configurationReader.TransicsServiceUrl));
            List<DriverInfo> drivers;
            TachoFile[] driverFiles, vehicleFiles;
            try
            {
                _logger.Debug($"Pobieranie danych z Transics ({_configurationReader.TransicsServiceUrl})...");
                // The sync operations are called: Mono does not pair the Task ones with their operations.
                drivers = (Check(client.Get_Drivers(login, new PersonSelection())).Drivers ?? new Person[0])
                    .Select(p => new DriverInfo(p.Name, p.Surname, p.CardNumber, p.TransicsId, p.ValidityDate)).ToList();
                driverFiles = Check(client.Get_DriverTachoReadoutFiles(login,
                    new DriverTachoReadoutSelection { AfterId = maxIdentifier.DriverFiles })).Files ?? new TachoFile[0];
                vehicleFiles = Check(client.Get_VehicleTachoReadoutFiles(login,
                    new VehicleTachoReadoutSelection { AfterId = maxIdentifier.VehicleFiles })).Files ?? new TachoFile[0];
                client.Close();
            }
            catch
            {
                client.Abort();
                throw;
            }

            _logger.Info($"Pobrano z Transics: kierowców {drivers.Count}, plików kierowców {driverFiles.Length}, plików pojazdów {vehicleFiles.Length}.");
            if (driverFiles.Length + vehicleFiles.Length > 0)
            {
                var files = WriteFiles(Path.Combine(folder, "drivers"), driverFiles)
                    .Concat(WriteFiles(Path.Combine(folder, "vehicles"), vehicleFiles)).ToList();
                _fileLoader.Load(files);

                if (driverFiles.Length > 0)
                {
                    maxIdentifier.DriverFiles = Math.Max(maxIdentifier.DriverFiles, driverFiles.Max(f => f.Id));
                    maxIdentifier.LastDriverFilesDate = driverFiles.Max(f => f.ReadoutDate);
                }
                if (vehicleFiles.Length > 0)
                {
                    maxIdentifier.VehicleFiles = Math.Max(maxIdentifier.VehicleFiles, vehicleFiles.Max(f => f.Id));
                    maxIdentifier.LastVehicleFilesDate = vehicleFiles.Max(f => f.ReadoutDate);
                }
                SaveMaxIdentifier(folder, maxIdentifier);
            }

            UpdateDriverExternalIds(drivers);
        }

        /// <summary>
        /// Throws on the first error Transics reports (a wrong login among them); warnings are only
        /// logged.
        /// </summary>
        private T Check<T>(T result) where T : ExecutionResult
        {
            if (result == null)
                throw new InvalidOperationException("Transics nie zwrócił wyniku.");
            foreach (var warning in result.Warnings ?? new Warning[0])
                _logger.Warn($"Transics: {warning.Code} {warning.Message}");
            var error = result.Errors?.FirstOrDefault();
            if (error != null)
                throw new InvalidOperationException($"Transics: {error.Code} {error.Message}");
            return result;
        }

        /// <summary>
        /// The Id prefix keeps files of the same name apart; only the name part of FileName is used.
        /// </summary>
        private static IEnumerable<string> WriteFiles(string directory, TachoFile[] files)
        {
            if (files.Length > 0)
                Directory.CreateDirectory(directory);
            foreach (var file in files.OrderBy(f => f.Id))
            {
                var path = Path.Combine(directory, file.Id + "_" + Path.GetFileName(file.FileName));
                File.WriteAllBytes(path, file.Data ?? new byte[0]);
                yield return path;
            }
        }

        /// <summary>
        /// Gives the Transics id to the driver holding the card, unless some driver has that id
        /// already.
        /// </summary>
        private void UpdateDriverExternalIds(List<DriverInfo> drivers)
        {
            var toUpdate = drivers.Where(d => !string.IsNullOrEmpty(d.TransicsId) && !string.IsNullOrEmpty(d.CardNumber)).ToList();
            if (toUpdate.Count == 0)
                return;

            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                var driverStorage = new DriverStorage(unitOfWork);
                foreach (var info in toUpdate)
                {
                    if (driverStorage.GetDriverEntityByExternalId(info.TransicsId) != null)
                        continue;
                    var driver = driverStorage.GetDriverEntityBySsnOrCardNumber(null, info.CardNumber);
                    if (driver == null)
                        continue;
                    _logger.Info($"Kierowca {driver.FullName} ({info.Surname} {info.Name}, karta {info.CardNumber}): identyfikator Transics {info.TransicsId}.");
                    driver.ExternalId = info.TransicsId;
                    driverStorage.AddOrUpdate(driver);
                }
                unitOfWork.Commit();
            }
        }

        private static MaxIdentifier LoadMaxIdentifier(string folder)
        {
            var path = Path.Combine(folder, MaxIdentifierFileName);
            if (!File.Exists(path))
                return new MaxIdentifier();
            using (var stream = File.OpenRead(path))
                return (MaxIdentifier)new XmlSerializer(typeof(MaxIdentifier)).Deserialize(stream);
        }

        /// <summary>
        /// Written to a temporary file first, so a crash never leaves a half-written cursor file.
        /// </summary>
        private static void SaveMaxIdentifier(string folder, MaxIdentifier maxIdentifier)
        {
            var path = Path.Combine(folder, MaxIdentifierFileName);
            var temporaryPath = path + ".tmp";
            using (var stream = File.Create(temporaryPath))
                new XmlSerializer(typeof(MaxIdentifier)).Serialize(stream, maxIdentifier);
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temporaryPath, path);
        }
    }
}
