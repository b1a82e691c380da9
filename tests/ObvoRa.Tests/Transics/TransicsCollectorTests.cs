using System;
using System.IO;
using System.Linq;
using System.Threading;
using NLog;
using NLog.Config;
using NLog.Targets;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Violation;
using ObvoRa.Tests.CardFiles;
using ObvoRa.Tests.Services;
using ObvoRa.TransicsDataCollectorService.Configuration;
using ObvoRa.TransicsDataCollectorService.Infrastructure;
using ObvoRa.TransicsDataCollectorService.Services;
using Unity;
using Xunit;

namespace ObvoRa.Tests.Transics
{
    /// <summary>
    /// ObvoRa.TransicsDataCollectorService's collector, built as HostService.Start builds it, downloads a driver card file and a vehicle unit
    /// file from the Transics stand-in into the company database, then finds nothing new on the next cycles.
    /// </summary>
    [Collection("ObvoRaServices")]
    public class TransicsCollectorTests
    {
        private readonly ServiceDatabases _databases;

        public TransicsCollectorTests(ServiceDatabases databases) => _databases = databases;

        /// <summary>The service's settings (ConfigurationReader reads them from appSettings).</summary>
        private class Settings : IConfigurationReader
        {
            public string TransicsServiceUrl { get; set; }
            public int TransicsSystemNr => 1;
            public string TransicsDispatcher => "obvora";
            public string TransicsPassword => "obvora";
            public string TransicsIntegrator => "ObvoRa";
            public string TransicsLanguage => "PL";
            /// <summary>
            /// One second between cycles lets three cycles finish well within the 60-second wait.
            /// </summary>
            public TimeSpan DownloadInterval => TimeSpan.FromSeconds(1);
            public string DownloadFolder { get; set; }
        }

        [Fact]
        public void Collector_LoadsDriverAndVehicleFiles_ThenNothingNew()
        {
            // The ticks suffix gives each run its own folder, so files from earlier runs are never
            // served or counted.
            var folder = Path.Combine(Path.GetTempPath(), "transics" + DateTime.UtcNow.Ticks);
            Directory.CreateDirectory(Path.Combine(folder, "drivers"));
            Directory.CreateDirectory(Path.Combine(folder, "vehicles"));
            // One file in each folder, matching the first cycle's expected "plików kierowców 1,
            // plików pojazdów 1".
            File.WriteAllBytes(Path.Combine(folder, "drivers", "C_20240305_1200_J_KOWALSKI_P0000012345678.ddd"), CardFileLoadTests.DriverCardFile("P0000012345678 0", "KOWALSKI", false));
            File.WriteAllBytes(Path.Combine(folder, "vehicles", "V_20240305_1200_WX12345.ddd"), CardFileLoadTests.VehicleUnitFile("WX12345", "P0000012345678 0", "KOWALSKI"));
            // The card number matches the one in the driver card file, and TX-1 is the ExternalId
            // the driver is later looked up by.
            File.WriteAllText(Path.Combine(folder, "drivers.txt"), "TX-1;Jan;Kowalski;P0000012345678 0;2028-03-04\n");
            var url = $"http://127.0.0.1:{ServiceDatabases.FreePort()}/TransicsService/";
            // The test counts cycles from these captured lines; the rule covers only the collector
            // service's loggers.
            var log = new MemoryTarget { Layout = "${level} ${message} ${exception:format=tostring}" };
            var config = new LoggingConfiguration();
            config.AddRuleForAllLevels(log, "ObvoRa.TransicsDataCollectorService.*");
            LogManager.Configuration = config;
            // Started before the try block, so the finally block only closes a host that exists.
            var host = ObvoRa.Stubs.TransicsService.Program.Start(url, folder, "1", "obvora", "obvora");
            // Left null until construction succeeds, so the finally block's service?.Stop() does
            // nothing if building the collector throws.
            TransicsDataService service = null;
            try
            {
                // HostService.Start: the Bootstrapper's registrations, then the parts resolved from the container.
                var container = new UnityContainer();
                new Bootstrapper(container).ConfigureApplicationContainer();
                // Registered after the Bootstrapper's own registrations, so the collector gets
                // these settings instead of the ones read from appSettings.
                container.RegisterInstance<IConfigurationReader>(new Settings { TransicsServiceUrl = url, DownloadFolder = Path.Combine(folder, "download") });
                // The collector reaches the fixture's company database only if the
                // IUnitOfWorkFactory resolved below uses this same context factory.
                container.Resolve<ObvoRa.DataAccess.Implementation.IObvoRaContextFactory>().DatabaseName = _databases.CompanyDatabase;
                // Loaded files are kept under folder/store, where the test later counts the two
                // .ddd files.
                container.Resolve<IModelCreator>().Create<FileLoadDirectoryStorageConfiguration, ConfigurationName>().Value = Path.Combine(folder, "store");
                service = new TransicsDataService(container.Resolve<IModelCreator>(), container.Resolve<IUnitOfWorkFactory>(), container.Resolve<IConfigurationReader>(),
                    container.Resolve<ICountryHelper>(), container.Resolve<IViolationUpdater>(), container.Resolve<IMergedActivitiesSaver>(), container.Resolve<IVehicleSpeedLoader>());
                service.Run();

                // Polls every 100 ms for at most 600 rounds (60 seconds), stopping as soon as
                // three cycles have logged their summary line.
                Func<int> cycles = () => log.Logs.Count(l => l.Contains("Pobrano z Transics"));
                for (var i = 0; i < 600 && cycles() < 3; i++) Thread.Sleep(100);
                service.Stop();
                var logs = string.Join("\n", log.Logs);
                // The whole log is the failure message, so a failed run shows what each cycle
                // reported.
                Assert.True(cycles() >= 3, logs);
                Assert.False(logs.Contains("Błąd"), logs);
                Assert.Contains("Pobrano z Transics: kierowców 1, plików kierowców 1, plików pojazdów 1.", logs);
                // Only the first cycle loads files; every later cycle sees the driver again but no
                // new files. With three cycles, two lines must read "plików kierowców 0, plików
                // pojazdów 0".
                Assert.Equal(cycles() - 1, log.Logs.Count(l => l.Contains("Pobrano z Transics: kierowców 1, plików kierowców 0, plików pojazdów 0.")));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(folder, "store"), "*.ddd", SearchOption.AllDirectories).Length);

                using (var unitOfWork = _databases.Open())
                {
                    // Single fails on zero or several matches, so these lookups also prove that
                    // later cycles added no duplicate driver, vehicle or card.
                    var driver = unitOfWork.Drivers.Find(d => d.ExternalId == "TX-1").Single();
                    var vehicle = unitOfWork.VehicleIdentifications.Find(v => v.RegistrationNumber == "WX12345").Single();
                    var card = unitOfWork.DriverCards.Find(c => c.DriverEntityId == driver.DriverEntityId).Single();
                    Assert.Equal(8, unitOfWork.DriverActivities.Find(a => a.DriverCardEntityId == card.DriverCardEntityId).Count());
                    Assert.Equal(7, unitOfWork.VehicleActivities.Find(a => a.VehicleIdentificationEntityId == vehicle.VehicleIdentificationEntityId).Count());
                    Assert.NotEmpty(unitOfWork.Violations.Find(v => v.DriverEntityId == driver.DriverEntityId));
                }
            }
            finally
            {
                service?.Stop();
                host.Close();
                // Clearing the configuration detaches the memory target, so later tests do not log
                // into it.
                LogManager.Configuration = null;
            }
        }
    }
}
