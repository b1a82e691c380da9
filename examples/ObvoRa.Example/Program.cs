/*
 * Reads the tachograph files named on the command line, saves them to the company database and
 * then prints, for each saved driver, merged activities, violations, a monthly timesheet and
 * trips. The order is fixed: the database is created first, then the Unity container is built and
 * published, then files are loaded and committed, and only then are violations refreshed and
 * reports run. Load models and savers are wired to each other in pairs, and the loader's events
 * fill them before anything is committed. Each report step goes through Run, so one failing step
 * is printed and the next one still runs.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Services.Rss;
using ObvoRa.DataModel.Violation;
using Unity;
using ActivityTypes = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes;

namespace ObvoRa.Example
{
    /// <summary>
    /// Reads tachograph downloads (driver card and vehicle unit files) given on the command line, saves them
    /// into the company database as the Transics service's FileLoader does, then prints each driver's
    /// violations, the month's timesheet and the trips. Usage: mono ObvoRa.Example.exe data/C_....ddd data/V_....ddd
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // With no file arguments it prints usage and returns 1, before anything touches the
            // database.
            if (args.Length == 0) { Console.WriteLine("Użycie: ObvoRa.Example.exe <plik karty kierowcy .ddd> <plik tachografu .ddd> ..."); return 1; }
            var environment = new ExampleEnvironment();
            // The database must exist before any unit of work opens, so this runs before the
            // container is built.
            CreateDatabaseIfMissing(environment);

            // The registrations of ObvoRa.TransicsDataCollectorService's Bootstrapper; the licence is the product's own check (the HASP stand-in finds no key).
            var container = new UnityContainer();
            // Assigned before any registration or Resolve, so anything reading
            // UnityContainerHelper.Container gets this container.
            UnityContainerHelper.Container = container;
            // One ExampleEnvironment object serves as both the context factory and the logged-user
            // service.
            container.RegisterInstance<IObvoRaContextFactory>(environment).RegisterInstance<ILoggedUserService>(environment);
            container.RegisterSingleton<IModelCreator, ModelCreatorImpl>().RegisterSingleton<IUnitOfWorkFactory, UnitOfWorkFactory>();
            container.RegisterSingleton<ICountryHelper, CountryHelper>().RegisterSingleton<IMergedActivitiesSaver, MergedActivitiesSaver>();
            container.RegisterSingleton<IVehicleActivitiesLoader, VehicleActivitiesLoader>().RegisterSingleton<IActivitiesLoader, ActivitiesLoader>();
            container.RegisterSingleton<IDriverPlacesLoader, DriverPlacesLoader>().RegisterSingleton<IViolationCalculator, ViolationCalculator>();
            container.RegisterSingleton<IViolationUpdater, ViolationUpdater>().RegisterSingleton<IProductLicenseManager, ProductLicenseManager>();
            container.RegisterSingleton<IApplicationInfo, ApplicationInfo>().RegisterSingleton<ILicenseVerifierService, LicenseVerifierService>();
            container.RegisterSingleton<IRssFeedReader, RssFeedReader>();
            var factory = container.Resolve<IUnitOfWorkFactory>();

            // LoadAndSave yields each new or modified driver once.
            foreach (var driver in LoadAndSave(container, factory, args.ToList()))
            {
                // Expects every saved driver to have at least one card; First() would throw here,
                // outside Run, and end the program.
                Console.WriteLine($"Kierowca {driver.FullName}, karta {driver.DriverCards.First().CardNumber.Value}");
                // The merge commits in its own unit of work before violations and reports read the
                // activities.
                Run("Scalanie czynności z karty i tachografu", () => InUnitOfWork(factory, () => container.Resolve<IMergedActivitiesSaver>().SaveMergedActivities(driver)));
                Run("Naruszenia", () =>
                {
                    var violations = container.Resolve<IViolationCalculator>().Calculate(driver).Violations;
                    violations.ForEach(v => Console.WriteLine($"  {v.Type} {v.StartTime:yyyy-MM-dd HH:mm} - {v.EndTime:yyyy-MM-dd HH:mm} {v.ChargeSymbol}"));
                    Console.WriteLine($"  razem: {violations.Count}");
                });
                // Takes the latest start time among activities that are not NoData. With none,
                // DefaultIfEmpty yields DateTime.MinValue, so the month becomes year 1, month 1.
                // For example, a last start on the 17th at 14:30 gives midnight on the 1st of that
                // month.
                var last = container.Resolve<IActivitiesLoader>().LoadAllDriverActivities(driver).Where(a => a.Type != ActivityTypes.NoData).Select(a => a.StartTime).DefaultIfEmpty().Max();
                var month = new DateTime(last.Year, last.Month, 1);
                Run($"Ewidencja czasu pracy {month:yyyy-MM}", () => Reports.PrintTimesheet(container, driver, month));
                Run("Podróże", () => Reports.PrintTrips(container, environment, driver, month));
            }
            return 0;
        }

        /// <summary>Creates the company database from the EF model, with the reference data of the migrations' Seed.</summary>
        private static void CreateDatabaseIfMissing(ExampleEnvironment environment)
        {
            // A null initializer stops EF from creating or checking the database on first use, so
            // existence and creation are handled only below.
            Database.SetInitializer<TachoContext>(null);
            using (var context = environment.CreateContext())
            {
                // An existing database is left as it is; the seed data is only written when the
                // database is created.
                if (context.Database.Exists()) return;
                Console.WriteLine("Tworzenie bazy danych firmy z modelu EF...");
                ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
                // The migrations Configuration type and its entry method are not public, so they
                // are found by name and invoked on a new instance.
                var configuration = typeof(TachoContext).Assembly.GetType("ObvoRa.DataAccess.Implementation.Migrations.Configuration");
                configuration.GetMethod("InsertInitialTripsConfigurationEntries", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Activator.CreateInstance(configuration), new object[] { context });
                // Exchange rates, minimal country rates and trip allowances fill the reference
                // tables that trips use.
                new CurrencyExchangeRateConfiguration(context).InitQuarterExchangeRate();
                new MinimalCountryRateConfiguration(context).InitMinimalCountryRates();
                new TripsAllowanceConfiguration(context).InitTripsAllowances();
            }
        }

        /// <summary>ObvoRa.TransicsDataCollectorService's FileLoader.Load and LoadedDataSaveHelper.SaveAndNotify: read, save, refresh violations (ViolationUpdater).</summary>
        private static List<Driver> LoadAndSave(IUnityContainer container, IUnitOfWorkFactory factory, List<string> files)
        {
            // The driver and vehicle load models point at each other, and both links are set
            // before any load event fires.
            var driverLoadModel = new DriverLoadModel(factory);
            var vehicleLoadModel = new VehicleLoadModel(factory) { DriverLoadModel = driverLoadModel };
            driverLoadModel.VehicleLoadModel = vehicleLoadModel;
            var driverFiles = new CardFileLoadModel<DriverCardFile>();
            var vehicleFiles = new CardFileLoadModel<VehicleCardFile>();
            var loader = new AsynchronousFileLoader(new VehicleSpeedLoader());
            // Prints each file's name with its read status and any error.
            loader.ReadFilesEvent += (sender, e) => Console.WriteLine($"{System.IO.Path.GetFileName(e.EventInfo.File)}: {e.EventInfo.Status} {e.EventInfo.Error}");
            loader.DriverLoadedEvent += (sender, e) =>
            {
                Console.WriteLine($"  czynności: {e.Driver.DriverActivities.Count}, miejsca: {e.Driver.DriverPlaces.Count}, pojazdy: {e.Driver.VehiclesUsed.Count}, zdarzenia: {e.Driver.Events.Count}, usterki: {e.Driver.Faults.Count}");
                // The full driver data goes into the model first, then the driver entity and its
                // file information.
                driverLoadModel.SupplyModel(new List<DriverLarge> { e.Driver });
                driverLoadModel.Add(e.Driver.Driver);
                driverFiles.SupplyModel(e.FileInformation);
            };
            loader.VehicleLoadedEvent += (sender, e) =>
            {
                Console.WriteLine($"  pojazd {e.Vehicle.Vehicle.RegistrationNumber.Value}, czynności: {e.Vehicle.DriverActivities.Count}");
                vehicleLoadModel.SupplyModel(new List<VehicleLarge> { e.Vehicle });
                vehicleLoadModel.Add(e.Vehicle.Vehicle);
                vehicleFiles.SupplyModel(e.FileInformation);
            };
            // The handlers above fill the models and file lists that the savers read, so they must
            // have run before CommitChanges.
            loader.Load(files, null);

            var models = container.Resolve<IModelCreator>();
            var updater = container.Resolve<IViolationUpdater>();
            var merger = container.Resolve<IMergedActivitiesSaver>();
            // The savers are cross-linked like the load models and get the collected file lists.
            var driverSaver = new DriverSaver(models, factory, updater, merger) { DriverCardFileLoadModel = driverFiles };
            var vehicleSaver = new VehicleSaver(models, factory, updater, merger) { VehicleCardFileLoadModel = vehicleFiles, DriverSaver = driverSaver };
            driverSaver.VehicleSaver = vehicleSaver;
            var toRefresh = new List<IRefreshableWithId>();
            // As ObvoRa.TransicsDataCollectorService's SaveAndNotify does: drivers and vehicles in one unit of work, committed together.
            InUnitOfWork(factory, () =>
            {
                // Whatever each commit returns is kept, to be refreshed after the shared unit of
                // work commits.
                toRefresh.AddRange(driverLoadModel.CommitChanges(driverSaver, info => { }, false));
                toRefresh.AddRange(vehicleLoadModel.CommitChanges(vehicleSaver, info => { }, false));
            });
            Console.WriteLine("Zapisano w bazie danych.");
            // Refreshing runs in a separate unit of work after the save is committed. It is
            // wrapped in Run, so a failure here is only printed.
            Run("Przeliczanie naruszeń", () => InUnitOfWork(factory, () => toRefresh.ForEach(x => x.RefreshModel())));
            // New and modified drivers can overlap, so grouping by DriverId keeps the first of
            // each.
            return driverSaver.NewObjects.Concat(driverSaver.ModifiedObjects).GroupBy(d => d.DriverId).Select(g => g.First()).ToList();
        }

        private static void InUnitOfWork(IUnitOfWorkFactory factory, Action action)
        {
            // Commit is reached only if the action returns normally; an exception skips it and the
            // unit of work is just disposed.
            using (var unitOfWork = factory.GetConnectionForCurrentThread(true)) { action(); unitOfWork.Commit(); }
        }

        /// <summary>Runs one job and prints where it stops instead of ending the program.</summary>
        internal static void Run(string job, Action action)
        {
            Console.WriteLine(job + ":");
            // Any exception is caught. GetBaseException reports the innermost cause, for example
            // the one inside a TargetInvocationException.
            try { action(); }
            catch (Exception exc) { Console.WriteLine($"  przerwane: {exc.GetBaseException().GetType().Name}: {exc.GetBaseException().Message}"); }
        }
    }
}
