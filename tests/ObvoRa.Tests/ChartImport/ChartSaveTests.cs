/*
 * Checks how DriverTachographChartStorage stores a newly read chart and resaves a stored one, on
 * the databases of DatabaseFixture. The constructor runs before each test. It fills a fresh Unity
 * container and makes it the static UnityContainerHelper.Container, points the scans directory at
 * a temp folder, makes sure a homeland country exists and stores the test's driver. Each test then
 * writes in one unit of work, commits, and reads the outcome back on another connection. Sharing
 * the DataAccess collection with DatabaseTests keeps xUnit from running the two classes in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Models.LoadedObjects;
using ObvoRa.DataModel.Storage;
using ObvoRa.Tests.DataAccess;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace ObvoRa.Tests.ChartImport
{
    /// <summary>A read chart stored by DriverTachographChartStorage, on the database stand-in.</summary>
    [Collection("DataAccess")]
    public class ChartSaveTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// UTC midnight; the chart activities run from 8 to 10 hours after it.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// A new container per test instance; the constructor makes it global through
        /// UnityContainerHelper.
        /// </summary>
        private readonly IUnityContainer _container = new UnityContainer();
        private readonly IUnitOfWorkFactory _factory;
        private readonly IModelCreator _modelCreator;
        /// <summary>
        /// DriverId is 0 before storing. ChartMissingFromTheStore reads DriverId.Value after
        /// DriverStorage.Add, so it relies on Add setting the stored id.
        /// </summary>
        private readonly Driver _driver = new Driver { DriverId = 0, Name = "Jan", Surname = "Wykres", DriverCards = new ObservableCollection<DriverCardDetails>() };

        public ChartSaveTests(DatabaseFixture databases)
        {
            // Set before the registrations and resolves, so code reaching the container through
            // the static helper sees this test's registrations. Being static, it is replaced by
            // every test constructor.
            UnityContainerHelper.Container = _container;
            _container.RegisterInstance<IObvoRaContextFactory>(databases.Company);
            _container.RegisterInstance<IAdministrationTachoContextFactory>(databases.Administration);
            // Both are singletons within this container, so the factory and model creator resolved
            // below are the same instances any later resolve returns.
            _container.RegisterType<IModelCreator, ModelCreatorImpl>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterInstance<ObvoRa.DataModel.Interfaces.ILoggedUserService>(new ObvoRa.Tests.Timesheet.NoLoggedUser());
            _factory = _container.Resolve<IUnitOfWorkFactory>();
            _modelCreator = _container.Resolve<IModelCreator>();
            // Sets the scans-directory configuration to a folder under the temp path before any
            // chart is saved.
            _modelCreator.Create<ScansFileDirectoryStorageConfiguration, ConfigurationName>().Value = Path.Combine(Path.GetTempPath(), "obvora-scans");
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                // The fixture database outlives one test while this constructor runs for each, so
                // the homeland country is added only when none exists yet.
                if (!unitOfWork.CountriesEntries.Find(x => x.Homeland).Any())
                    unitOfWork.CountriesEntries.Add(new CountryDictionaryEntity { CountryName = "Polska", CountryCode = "PL", NationId = 40, Homeland = true, Currency = new CurrencyDictionaryEntity { CurrencyCode = "PLN", CurrencyName = "złoty" } });
                // Committed before the driver is added, so the country is stored first.
                unitOfWork.Commit();
                // A new driver row per test, so charts saved for _driver belong to this test
                // alone.
                new DriverStorage(unitOfWork).Add(_driver);
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Reads the chart row on a separate connection, so the assertion sees what was committed
        /// and not the writer's tracked state.
        /// </summary>
        private DriverTachographChartEntity Stored(long chartId)
        {
            using (var unitOfWork = _factory.CreateNewConnection(false))
                return unitOfWork.DriverTachographCharts.GetAll().Single(c => c.DriverTachographChartEntityId == chartId);
        }

        [Theory]
        [InlineData(ReadChartStatus.Completed, DriverTachographChartStatus.Verified)]
        [InlineData(ReadChartStatus.Warning, DriverTachographChartStatus.Data)]
        public void ChartIsVerifiedOnlyWhenItsReadingCompleted(ReadChartStatus readStatus, DriverTachographChartStatus stored)
        {
            // A 1×1 bitmap and one two-hour driving activity are all the chart carries.
            var chart = new LoadedTachoChartInfo { FileName = "chart.jpg", Driver = _driver, ReadStatus = readStatus, ChartImage = new Bitmap(1, 1),
                ProcessedActivities = new List<DriverActivity> { new DriverActivity { Type = DriverActivity.ActivityTypes.Driving, StartTime = Day.AddHours(8), EndTime = Day.AddHours(10) } } };
            long chartId;
            using (var unitOfWork = _factory.GetConnectionForCurrentThread(true))
            {
                // SaveNewTachographChart returns the new chart's id, used to read it back after
                // the commit.
                chartId = new DriverTachographChartStorage(unitOfWork, _modelCreator, new CountriesDictionary(_factory)).SaveNewTachographChart(chart);
                unitOfWork.Commit();
            }

            Assert.Equal(stored, Stored(chartId).Status);
        }

        [Fact]
        public void ChartOfADriverWithNoId_IsStoredWithNoDriver()
        {
            // This driver was never stored and has no DriverId, so the stored chart is expected to
            // carry no driver id.
            var chart = new LoadedTachoChartInfo { FileName = "unassigned.jpg", Driver = new Driver { Name = "Bez", Surname = "Kierowcy" }, ReadStatus = ReadChartStatus.Warning, ChartImage = new Bitmap(1, 1),
                ProcessedActivities = new List<DriverActivity> { new DriverActivity { Type = DriverActivity.ActivityTypes.Driving, StartTime = Day.AddHours(8), EndTime = Day.AddHours(10) } } };
            long chartId;
            using (var unitOfWork = _factory.GetConnectionForCurrentThread(true))
            {
                chartId = new DriverTachographChartStorage(unitOfWork, _modelCreator, new CountriesDictionary(_factory)).SaveNewTachographChart(chart);
                unitOfWork.Commit();
            }

            Assert.Null(Stored(chartId).DriverEntityId);
        }

        [Fact]
        public void VehicleUseStoredInLocalTime_KeepsItsTimesWhenTheChartIsSavedAgain()
        {
            // W plus the current ticks modulo 10^15, zero-padded to 15 digits by D15, so each run
            // gets a different number; ticks ending in 000000012345678 give W000000012345678.
            var card = new DriverCardDetails { CardNumber = new DriverCardNumber("W" + (DateTime.Now.Ticks % 1000000000000000).ToString("D15"), 40), CardValidTo = Day.AddYears(3), CardHolderSurname = "Lokalny", CardHolderFirstNames = "Jan" };
            var driver = new Driver { DriverId = 0, Name = "Jan", Surname = "Lokalny", DriverCards = new ObservableCollection<DriverCardDetails> { card } };
            var chart = new LoadedTachoChartInfo { FileName = "local.jpg", Driver = driver, ReadStatus = ReadChartStatus.Completed, ChartImage = new Bitmap(1, 1),
                ProcessedActivities = new List<DriverActivity> { new DriverActivity { Type = DriverActivity.ActivityTypes.Driving, StartTime = Day.AddHours(8), EndTime = Day.AddHours(10) } } };
            long chartId;
            using (var unitOfWork = _factory.GetConnectionForCurrentThread(true))
            {
                // Driver and card are stored and committed first, so card.DriverCardId holds the
                // stored id that the vehicle-use row refers to.
                new DriverStorage(unitOfWork).Add(driver);
                unitOfWork.Commit();
                chartId = new DriverTachographChartStorage(unitOfWork, _modelCreator, new CountriesDictionary(_factory)).SaveNewTachographChart(chart);
                // Activities are tied to the new chart before they are stored.
                chart.ProcessedActivities.ForEach(a => a.DriverTachographChartId = chartId);
                new TachographChartActivityStorage(unitOfWork, driver).AddRange(chart.ProcessedActivities);
                // The vehicle use has unspecified-kind times from 9 to 11 and the
                // TachographChartInLocal source, unlike the UTC chart day.
                unitOfWork.VehiclesUsed.Add(new VehiclesUsedEntity { DriverTachographChartEntityId = chartId, DriverCardEntityId = card.DriverCardId, StartTime = new DateTime(2024, 3, 4, 9, 0, 0), EndTime = new DateTime(2024, 3, 4, 11, 0, 0),
                    OdometerBegin = 100, OdometerEnd = 200, Source = (int)VehiclesUsedSource.TachographChartInLocal, CreatedBy = "tester", ModifiedBy = "tester" });
                unitOfWork.Commit();
            }

            using (var unitOfWork = _factory.GetConnectionForCurrentThread(true))
            {
                var storage = new DriverTachographChartStorage(unitOfWork, _modelCreator, new CountriesDictionary(_factory));
                // Loads the stored chart's details and saves them straight back, with no change in
                // between.
                storage.UpdateExistingChart(storage.LoadChartDetails(driver, new List<long> { chartId }).Single());
                unitOfWork.Commit();
            }

            using (var unitOfWork = _factory.CreateNewConnection(false))
                Assert.Equal(new DateTime(2024, 3, 4, 9, 0, 0), unitOfWork.VehiclesUsed.GetAll().Single(v => v.DriverTachographChartEntityId == chartId).StartTime);
        }

        [Fact]
        public void ChartMissingFromTheStore_IsStoredAsData()
        {
            // Id -1 matches no stored chart; the empty activity and vehicle lists leave
            // UpdateExistingChart nothing else to store.
            var details = new TachographChartDetailsModel { TachographChartId = -1, Driver = _driver, Violations = new ObvoRa.DataModel.TachographChartImport.TachographChartViolations(),
                ActivitiesFromChart = new List<DriverActivity>(), VehiclesUsedFromChart = new List<VehiclesUsed>() };
            using (var unitOfWork = _factory.GetConnectionForCurrentThread(true))
            {
                new DriverTachographChartStorage(unitOfWork, _modelCreator, new CountriesDictionary(_factory)).UpdateExistingChart(details);
                unitOfWork.Commit();
            }

            using (var unitOfWork = _factory.CreateNewConnection(false))
                Assert.Equal(DriverTachographChartStatus.Data, unitOfWork.DriverTachographCharts.GetAll().Single(c => c.DriverEntityId == _driver.DriverId.Value).Status);
        }
    }
}
