/*
 * Runs the monthly timesheet chain on the shared DataAccess database: loading, preparing days and
 * events, amounts, lump-sum settlement, schedule, leave and net salary. The program's own classes
 * are wired through a Unity container. Each test stores a new driver with a contract and March
 * 2024 activities through StoreDriver, loads the month with TimesheetLoader and runs a
 * TimesheetGenerator built by Generator. Because the licence double refuses everything, the chain
 * stops with a "no key" error at its payroll step. The tests assert that error, check what was
 * computed before it and run later calculators by hand. The net-salary tests get past the gate
 * with GivenPayroll.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Calculators;
using ObvoRa.DataModel.Models.Drivers;
using ObvoRa.DataModel.Timesheet.TimesheetEvents;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Timesheet;
using ObvoRa.DataModel.Models.Versions;
using ObvoRa.DataModel.Services.Rss;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Timesheet;
using ObvoRa.DataModel.Timesheet.Models;
using ObvoRa.DataModel.Timesheet.Payroll;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Violation;
using ObvoRa.Tests.DataAccess;
using Unity;
using Unity.Lifetime;
using Xunit;
using ActivityTypes = ObvoRa.DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes;

namespace ObvoRa.Tests.Timesheet
{
    /// <summary>Licence double that refuses everything (no key, no features).</summary>
    public class RefusingLicence : ILicenseVerifierService
    {
        /// <summary>
        /// A new empty feature list on every read, a driver limit of 0, and false from each check.
        /// </summary>
        public List<Feature> AvailableFeatures => new List<Feature>();
        public int DriverLimit => 0;
        public bool CheckLicense(ProductFeature productFeature) => false;
        public bool CheckLicense(ProductLimit productLimit) => false;
        public bool CheckLicenseForTab(string tab) => false;
        public bool IsServiceLicense() => false;
    }

    /// <summary>No user logged in and no forced licence.</summary>
    public class NoLoggedUser : ObvoRa.DataModel.Interfaces.ILoggedUserService
    {
        /// <summary>
        /// Logging in is ignored, so GetLoggedUser and GetCompany stay null and IsUserAdmin stays
        /// false for any code that asks.
        /// </summary>
        public void LogUser(ObvoRa.DataModel.Containers.Administration.User loggedUser, ObvoRa.DataModel.Containers.Administration.CompanyConfiguration company) { }
        public void LogUser(ObvoRa.DataModel.Containers.Administration.User loggedUser, ObvoRa.DataModel.Containers.Administration.CompanyConfiguration company, int? forcedLicense) { }
        public ObvoRa.DataModel.Containers.Administration.User GetLoggedUser() => null;
        public ObvoRa.DataModel.Containers.Administration.CompanyConfiguration GetCompany() => null;
        public void RefreshCompany(ObvoRa.DataModel.Containers.Administration.CompanyConfiguration company) { }
        public int? GetForcedLicense() => null;
        public bool IsUserAdmin() => false;
    }

    /// <summary>The monthly timesheet jobs, joined as the program joins them, on the database stand-in.</summary>
    [Collection("DataAccess")]
    public class TimesheetJobsTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// 1 March 2024, a Friday. StoreDriver counts activity offsets in hours from this midnight,
        /// and Value counts days from it.
        /// </summary>
        private static readonly DateTime March = new DateTime(2024, 3, 1);
        /// <summary>
        /// Static, so it keeps counting across the instances xUnit creates for each test.
        /// Incremented atomically in StoreDriver so every stored card gets a distinct number in the
        /// shared database.
        /// </summary>
        private static int _cardSeed = 500;
        /// <summary>
        /// A fresh container per test instance; the constructor makes it the process-wide
        /// UnityContainerHelper.Container, replacing the previous test's.
        /// </summary>
        private readonly IUnityContainer _container = new UnityContainer();
        /// <summary>
        /// Resolved once the registrations are in place, so both are the container's single
        /// instances.
        /// </summary>
        private readonly IUnitOfWorkFactory _factory;
        private readonly IModelCreator _creator;

        public TimesheetJobsTests(DatabaseFixture databases)
        {
            // Published as the global container before anything is registered or resolved. The
            // company and administration context factories come from the class fixture's
            // databases.
            UnityContainerHelper.Container = _container;
            _container.RegisterInstance<IObvoRaContextFactory>(databases.Company);
            _container.RegisterInstance<IAdministrationTachoContextFactory>(databases.Administration);
            // With ContainerControlledLifetimeManager, each of these types is built once per
            // container, and every later Resolve in a test returns that same object.
            _container.RegisterType<IAdministrationUnitOfWorkFactory, AdministrationUnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IModelCreator, ModelCreatorImpl>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICountryHelper, CountryHelper>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IVehicleActivitiesLoader, VehicleActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IMergedActivitiesSaver, MergedActivitiesSaver>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IActivitiesLoader, ActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IDriverPlacesLoader, DriverPlacesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICountriesDictionary, CountriesDictionary>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IRssFeedReader, RssFeedReader>(new ContainerControlledLifetimeManager());
            // The licence and logged-user doubles are registered as instances, so anything the
            // container builds gets the refusing licence and no user.
            _container.RegisterInstance<ILicenseVerifierService>(new RefusingLicence());
            _container.RegisterInstance<ObvoRa.DataModel.Interfaces.ILoggedUserService>(new NoLoggedUser());
            _container.RegisterType<IProductLicenseManager, ProductLicenseManager>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ObvoRa.DataModel.AppInfo.IApplicationInfo, ObvoRa.DataModel.AppInfo.ApplicationInfo>(new ContainerControlledLifetimeManager());
            _factory = _container.Resolve<IUnitOfWorkFactory>();
            _creator = _container.Resolve<IModelCreator>();
            // The database outlives each test instance. The base rows are added only when no
            // homeland country exists yet, so repeated constructors don't duplicate them; the
            // commit runs either way.
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                if (!unitOfWork.CountriesEntries.GetAll().Any(x => x.Homeland))
                {
                    unitOfWork.CountriesEntries.Add(new CountryDictionaryEntity { CountryName = "Polska", CountryCode = "PL", NationId = 40, Homeland = true, Currency = new CurrencyDictionaryEntity { CurrencyCode = "PLN", CurrencyName = "złoty" } });
                    // The Europe entry uses the nation id the countries storage defines for
                    // Europe, and brings the EUR currency that the foreign-country test later
                    // looks up by code.
                    unitOfWork.CountriesEntries.Add(new CountryDictionaryEntity { CountryName = "Europa", CountryCode = "EU", NationId = CountriesDictionaryStorage.EuropeNationId, Currency = new CurrencyDictionaryEntity { CurrencyCode = "EUR", CurrencyName = "euro" } });
                    // Settlement periods counted from 1 January 2020, before every contract start
                    // used in these tests.
                    new TimesheetSettlementPeriodConfigurationStorage(unitOfWork).AddOrUpdate(new ObvoRa.DataModel.Timesheet.Configuration.TimesheetSettlementPeriodConfiguration(new DateTime(2020, 1, 1)));
                    // Polish minimal wage from 1 January 2024.
                    unitOfWork.MinimalCountryRateConfigurations.Add(new MinimalCountryRateConfigurationEntity { Values = new List<MinimalCountryRateConfigurationValuesEntity> { new MinimalCountryRateConfigurationValuesEntity { DateFrom = new DateTime(2024, 1, 1), RateValue = 4242m } } });
                }
                unitOfWork.Commit();
            }
        }

        /// <summary>
        /// Stores a driver with one card, adds the contract and activities, then saves the merged
        /// activities, and returns the driver object used throughout. Each tuple is an activity
        /// type with a start and end in hours from March; for example (Driving, 77, 83) is 4 March
        /// 5:00 to 11:00. With no tuples it stores only the driver and the contract.
        /// </summary>
        private Driver StoreDriver(DriverContract contract, params (ActivityTypes Type, double From, double To)[] activities)
        {
            // The card number is "S" plus the counter padded to 15 digits, so 501 gives
            // S000000000000501. The card is valid until March 2027, which covers every month the
            // tests load.
            var card = new DriverCardDetails { CardNumber = new DriverCardNumber("S" + System.Threading.Interlocked.Increment(ref _cardSeed).ToString("D15"), 41), CardValidTo = March.AddYears(3), CardHolderSurname = "Nowak", CardHolderFirstNames = "Adam" };
            var driver = new Driver { DriverId = 0, Name = "Adam", Surname = "Nowak", DriverCards = new ObservableCollection<DriverCardDetails> { card } };
            // The driver is committed in a unit of work of its own before a second one adds the
            // contract and activities that refer to it.
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                new DriverStorage(unitOfWork).Add(driver);
                unitOfWork.Commit();
            }
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                new DriverContractStorage(unitOfWork, driver).AddContract(contract);
                var related = activities.Select(a =>
                {
                    // Every activity is put on the driver slot and tied to the stored card's
                    // number and id.
                    var activity = new RelatedDriverActivity { Type = a.Type, StartTime = March.AddHours(a.From), EndTime = March.AddHours(a.To), Slot = DriverActivity.TachoSlot.Driver };
                    activity.SetRelatedDriver(card.CardNumber, card.DriverCardId);
                    return activity;
                }).ToList();
                new DriverActivityStorage(unitOfWork).AddOrUpdate(driver, related);
                unitOfWork.Commit();
            }
            // The merge runs on the unit of work bound to the current thread, and that unit of
            // work is committed after the saver returns.
            using (var unitOfWork = _factory.GetConnectionForCurrentThread())
            {
                _container.Resolve<IMergedActivitiesSaver>().SaveMergedActivities(driver);
                unitOfWork.Commit();
            }
            return driver;
        }

        /// <summary>
        /// A basic contract from 1 January 2024, settled monthly at 6000, full time at the default
        /// weekly hours, with home tax residence and PIT included. Each call returns a new object
        /// that the tests then adjust.
        /// </summary>
        private static DriverContract Contract()
        {
            var contract = new DriverContract
            {
                StartDate = new DateTime(2024, 1, 1), Type = DriverContractEntity.ContractType.Basic, Settlement = DriverContractEntity.SettlementType.Month,
                ContractRate = 6000m, WeekWorkTimeHours = DriverContract.DefaultWeekWorkTimeHours, WorkTime = new WorkTimeFraction { NumeratorPart = 1, DenominatorPart = 1 }, HomelandTaxResidence = true, IncludePit = true
            };
            DriverContractsModel.InitAdditionalRates(contract); // as a new contract in the program
            return contract;
        }

        /// <summary>
        /// A new generator per call. It is built from the container's loaders and from fresh
        /// models, with the refusing licence, an empty id set and false as the last arguments. Its
        /// MonthPayrollModel covers only this driver, from 1 to 31 March.
        /// </summary>
        private TimesheetGenerator Generator(Driver driver) => new TimesheetGenerator(_factory, _creator, new ViolationRetriever(_factory),
            _container.Resolve<IActivitiesLoader>(), _container.Resolve<IDriverPlacesLoader>(), _container.Resolve<ICountriesDictionary>(),
            new DriverActivityForAllVehiclesValidator(), new QuarterExchangeRateModel(_factory), _container.Resolve<AvailableVersionsModel>(),
            new TripCountryChangesFinder(_factory, _creator), new MonthPayrollModel(new List<Driver> { driver }, March, March.AddMonths(1).AddDays(-1), _factory, _creator),
            new RefusingLicence(), new HashSet<int>(), false) { TimesheetDriver = driver };

        /// <summary>
        /// Reads one day's TimeSpan from an event, where day is the day of March: 4 gives 4 March.
        /// A date the event holds no entry for throws KeyNotFoundException.
        /// </summary>
        private static TimeSpan Value<T>(TimesheetPartModel part, int day) where T : TimesheetEventBase<TimeSpan>
            => part.GetEvent<T>().TimesheetDateToValue[March.AddDays(day - 1)].CellValue.Value;

        [Fact]
        public void PrepareTimesheetDataRunsTheChainUpToTheLicenceGateAndEraserClearsTheMonth()
        {
            // Monday 4 March 5:00-19:00 driving and work (14 h); Wednesday 6 March 8:00-13:00 driving with a 1 h rest (duty); Friday 8 March 22:00 - Saturday 2:00 driving at night.
            var contract = Contract();
            contract.NettoType = NettoRateType.WorkDayRate;
            contract.ContractNettoRate = 250m;
            contract.LumpSumRates.NightRate.Value = 50m; // night work lump sum per month
            // Traced in hours from 1 March: rest until 4 March 5:00, then driving 5:00-11:00 and
            // work 11:00-19:00. Rest until 6 March 8:00, then driving 8:00-10:00, rest 10:00-11:00
            // and driving 11:00-13:00. Rest until 8 March 22:00, driving until 9 March 2:00, then
            // rest for the rest of the month.
            var driver = StoreDriver(contract, (ActivityTypes.Rest, 0, 77), (ActivityTypes.Driving, 77, 83), (ActivityTypes.Work, 83, 91),
                (ActivityTypes.Rest, 91, 128), (ActivityTypes.Driving, 128, 130), (ActivityTypes.Rest, 130, 131), (ActivityTypes.Driving, 131, 133),
                (ActivityTypes.Rest, 133, 190), (ActivityTypes.Driving, 190, 194), (ActivityTypes.Rest, 194, 24 * 31));
            // The configuration and settlement period are built by the creator as the program
            // builds them, and the loader gives the March timesheet.
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            var loader = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration);
            var timesheet = loader.Load(March);
            // Activities from 23 February to 8 April: a week on each side of the month.
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, March.AddDays(-7), March.AddMonths(1).AddDays(7));

            // The chain runs to its payroll step, whose average-salary threshold reads the licence number: no key, so it stops there.
            var generator = Generator(driver);
            // Record.Exception captures the refusal instead of failing the test, so the
            // half-processed timesheet can still be checked. If the chain ever ran through, gate
            // would be null and reading Message would throw.
            var gate = Record.Exception(() => generator.PrepareTimesheetData(timesheet, activities, configuration));
            Assert.Contains("no key", gate.Message);

            var part = timesheet.ActiveTimesheetPart;
            Assert.True(part.IsPrepared);
            // Days are indexed from 0: [3] is Monday 4 March and [2] is Sunday 3 March.
            Assert.Equal(DriverDayType.P, part.TimesheetPartDays[3].DayType);
            Assert.False(part.TimesheetPartDays[2].IsWorkingDay);                        // Sunday
            // Equivalent schedule: Monday's 14 h is planned at the 12 h maximum, 1 March keeps the rest of the 168 h norm.
            Assert.Equal(TimeSpan.FromHours(12), Value<PlannedScheduledWorkTimeTimesheetEvent>(part, 4));
            Assert.Equal(TimeSpan.FromHours(4), Value<PlannedScheduledWorkTimeTimesheetEvent>(part, 1));
            // The planned time summed over every day of the month must equal the March norm: 21
            // working days × 8 h = 168 h.
            Assert.Equal(TimeSpan.FromHours(168), part.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue.Values.Aggregate(TimeSpan.Zero, (t, c) => t + c.CellValue.Value));
            // The 2 h over it are returned as free time one and a half times, on the next day.
            Assert.Equal(TimeSpan.FromHours(2), Value<ReturnedOvertimeTimesheetEvent>(part, 4));
            // 2 h of overtime × 1.5 = 3 h of free time, placed on 5 March.
            Assert.Equal(TimeSpan.FromHours(3), Value<FreeTimeForOvertimeTimesheetEvent>(part, 5));
            // All 4 h of the 22:00-2:00 drive are counted on 8 March, the day the drive starts.
            Assert.Equal(TimeSpan.FromHours(4), Value<NightWorkTimeEvent>(part, 8));
            // The 1 h rest between the two drives on 6 March is counted as duty.
            Assert.Equal(TimeSpan.FromHours(1), Value<Duty50TimesheetEvent>(part, 6));
            // Rest is what the day leaves of 24 h, also when the rests are worked out again.
            new ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions.TimesheetRestsCalculator(new DriverContractReaderModel(_factory, driver)).Process(timesheet, configuration, activities);
            // Monday's 14 h of driving and work leave 24 - 14 = 10 h of rest.
            Assert.Equal(TimeSpan.FromHours(10), Value<RestsTimesheetEvent>(part, 4));

            // The amounts run too and stop at the same gate only in the net step: 4 night hours at the default 20 zł,
            // 2 overtime hours at 6000/168, 1 duty hour at the default 50 % of it.
            Assert.Contains("no key", Record.Exception(() => generator.CalculateAmounts(timesheet, activities, configuration)).Message);
            // The additional amounts of every part amount are flattened into one list, so each
            // Single below also proves that its component appears only once.
            var amounts = part.PartAmounts.SelectMany(x => x.AllAdditionalAmounts).ToList();
            // 4 night hours × 20 = 80.
            Assert.Equal(80m, amounts.Single(x => x.AmountComponentType == TimesheetAmountComponentType.NightWork).Amount);
            // 6000 / 168 = 35.714. 71.42 is 2 × 35.71, so the hour rate is rounded to two places
            // before it is multiplied.
            Assert.Equal(71.42m, amounts.Single(x => x.AmountComponentType == TimesheetAmountComponentType.Overtime50).Amount);
            // Half of 35.71 is 17.855, which rounds to 17.86 for the single duty hour.
            Assert.Equal(17.86m, amounts.Single(x => x.AmountComponentType == TimesheetAmountComponentType.Duty50).Amount);
            // Lump-sum settlement: the 80 zł of night work against the 50 zł night lump sum leaves 30 zł to pay.
            var settlement = new LumpSumSettlementModel(_factory, _creator);
            settlement.InitModelForTimesheet(driver, part, LumpSumAmountsCoveredOptions.ShowSettlementOnEveryMonth);
            var settled = Assert.Single(settlement.SummaryTable);
            // The settlement counts the same 4 night hours as the night event.
            Assert.Equal(TimeSpan.FromHours(4), settled.NightWorkHours.CalculatedHours);
            Assert.Equal(30m, settled.DifferenceAmount);

            // Expected net at a day rate: only the three days with work of their own (4, 6 and 8 March) are paid.
            Assert.Equal(750m, new TimesheetExpectedNettoModel(_factory, new DriverContractReaderModel(_factory, driver), _container.Resolve<IActivitiesLoader>()).GetExpectedNettoForPart(driver, part));

            // A day off for a holiday (Wn) can't be given on a Sunday; Good Friday (29 March) is a working day and takes it.
            var verdict = new ObvoRa.DataModel.Timesheet.Verifiers.TimesheetDayTypesVerifier(_factory, timesheet, driver)
                .VerifyNewDaysType(new List<ObvoRa.DataModel.Timesheet.TimesheetDaySettings> { part.TimesheetPartDays[2], part.TimesheetPartDays[28] }, DriverDayType.Wn);
            // Of 3 and 29 March, only 29 March is accepted. The Sunday comes back as an error that
            // names its date in yyyy-MM-dd form.
            Assert.Equal(new[] { 29 }, verdict.DaysToChange.Select(x => x.DayDate.Day));
            Assert.Contains(verdict.Errors, e => e.Contains("2024-03-03"));

            // Clearing goes through the same loader and returns the month as an unprepared part
            // with no days.
            var cleared = new TimesheetEraser(configuration, loader).ClearTimesheetPart(timesheet, March);
            Assert.False(cleared.ActiveTimesheetPart.IsPrepared);
            Assert.Empty(cleared.ActiveTimesheetPart.TimesheetPartDays);
        }

        [Fact]
        public void ADayTypeTheUserSetSurvivesARecalculation()
        {
            // Monday 4 March 8 h of work; the user makes Tuesday, a working day without work, a day off.
            var driver = StoreDriver(Contract(), (ActivityTypes.Rest, 0, 77), (ActivityTypes.Work, 77, 85), (ActivityTypes.Rest, 85, 24 * 31));
            // The offsets above put the work on 4 March from 5:00 to 13:00, and every other day
            // has only rest.
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(March);
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, March.AddDays(-7), March.AddMonths(1).AddDays(7));
            var generator = Generator(driver);
            Assert.Contains("no key", Record.Exception(() => generator.PrepareTimesheetData(timesheet, activities, configuration)).Message);
            // [4] is Tuesday 5 March, a working day with no activity.
            var tuesday = timesheet.ActiveTimesheetPart.TimesheetPartDays[4];
            tuesday.DayType = DriverDayType.W;
            // The day is marked as changed by the user, and the second PrepareTimesheetData on the
            // same timesheet must keep that change.
            tuesday.TypeModificationSource = TimesheetDayChange.ByUser;

            Assert.Contains("no key", Record.Exception(() => generator.PrepareTimesheetData(timesheet, activities, configuration)).Message);
            // The day is fetched again because the recalculation may replace the day objects, so
            // the check is on whatever now sits at the index.
            tuesday = timesheet.ActiveTimesheetPart.TimesheetPartDays[4];
            Assert.Equal((DriverDayType.W, TimesheetDayChange.ByUser), (tuesday.DayType, tuesday.TypeModificationSource));
        }

        [Fact]
        public void MinimalBreaksLeaveEachRestPieceOnceWhenTheLimitRunsOut()
        {
            // Monday 4 March: 6 h of work, a 1.5 h rest, 4.25 h of work; only the minimal break is mapped, to work.
            var driver = StoreDriver(Contract(), (ActivityTypes.Rest, 0, 77), (ActivityTypes.Work, 77, 83), (ActivityTypes.Rest, 83, 84.5), (ActivityTypes.Work, 84.5, 88.75), (ActivityTypes.Rest, 88.75, 24 * 31));
            // The offsets above give work 5:00-11:00, rest 11:00-12:30 and work 12:30-16:45 on 4
            // March.
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            configuration.MapOnlyMinimalBreaks = true;
            configuration.BreaksMapping = BreaksMappingDestination.Work;
            var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(March);
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, March.AddDays(-7), March.AddMonths(1).AddDays(7));
            Assert.Contains("no key", Record.Exception(() => Generator(driver).PrepareTimesheetData(timesheet, activities, configuration)).Message);

            // Two breaks recorded in the rest: the first uses up the minimal break, the second stays in the day unsettled, once.
            var monday = timesheet.ActiveTimesheetPart.TimesheetPartDays[3];
            // The day's activities are replaced by the one 1.5 h rest, and its breaks by two
            // pieces inside it (11:00-11:45 and 12:00-12:30). Then the breaks calculator runs on
            // its own.
            monday.DayActivitiesWithoutRests = new List<TimesheetCalculatorDriverActivity> { new TimesheetCalculatorDriverActivity(ActivityTypes.Rest, March.AddHours(83), March.AddHours(84.5)) };
            monday.DayBreaksEvents = new List<TimesheetCalculatorBreak>
            {
                new TimesheetCalculatorBreak { StartTime = March.AddHours(83), EndTime = March.AddHours(83.75) },
                new TimesheetCalculatorBreak { StartTime = March.AddHours(84), EndTime = March.AddHours(84.5) }
            };
            new ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions.TimesheetBreaksCalculator(new DriverContractReaderModel(_factory, driver), _creator).Process(timesheet, configuration, activities);
            // The total stays 1.5 h: mapping the breaks neither drops the rest piece nor counts it
            // twice.
            Assert.Equal(TimeSpan.FromHours(1.5), monday.DayActivitiesWithoutRests.Aggregate(TimeSpan.Zero, (t, a) => t + a.Duration));
        }

        [Fact]
        public void OvertimeAtRequestIsDeductedAtHalfTheHourRateAndAmountsKeepTheirUnits()
        {
            // Monday 4 March: 14 h of driving and work, 2 h over the plan, returned as 3 h free on Tuesday, which is made an Xw day.
            var contract = Contract();
            contract.NettoType = NettoRateType.DayRate;
            contract.ContractNettoRate = 250m;
            contract.LumpSumRates.NightRate.Value = 50m; // a lump sum, so the month has a settlement
            // The same Monday as in the first test: 5:00-11:00 driving and 11:00-19:00 work, 14 h
            // in all.
            var driver = StoreDriver(contract, (ActivityTypes.Rest, 0, 77), (ActivityTypes.Driving, 77, 83), (ActivityTypes.Work, 83, 91), (ActivityTypes.Rest, 91, 24 * 31));
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(March);
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, March.AddDays(-7), March.AddMonths(1).AddDays(7));
            var generator = Generator(driver);
            Assert.Contains("no key", Record.Exception(() => generator.PrepareTimesheetData(timesheet, activities, configuration)).Message);
            var part = timesheet.ActiveTimesheetPart;
            // Tuesday 5 March, which receives the returned free time, is changed to Xw after
            // preparation and before the amounts.
            part.TimesheetPartDays[4].DayType = DriverDayType.Xw;
            Assert.Contains("no key", Record.Exception(() => generator.CalculateAmounts(timesheet, activities, configuration)).Message);
            var amounts = part.PartAmounts.Single();

            // The free time is deducted per passed hour at half the 35.71 hour rate: 3 h x 17.855.
            var deduction = amounts.Deductions.Single(x => x.DayType == DriverDayType.Xw);
            // The deduction is counted in passed hours, not days: 3 h × 17.855 = 53.565, which
            // rounds to 53.57.
            Assert.Equal(TimesheetAmountCalculationUnitType.PassedHours, deduction.CalculationUnit);
            Assert.Equal(53.57m, deduction.Amount);
            // The month rate is one Amount for the period; the bonus gets a fixed rate, not a per-period constant.
            Assert.Equal(TimesheetAmountCalculationUnitType.Amount, amounts.AmountBasis.CalculationUnit);
            // The basis is the contract's month rate, left whole.
            Assert.Equal(6000m, amounts.AmountBasis.Amount);
            Assert.IsType<ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetFixedRate>(amounts.AllAdditionalAmounts.Single(x => x.AmountComponentType == TimesheetAmountComponentType.Bonus).Rates.Single());
            // Week overtime is not one of the overtime-100 types the lump-sum settlement counts.
            amounts.AllAdditionalAmounts.GetOrCreateAmountsForEvent(() => new ObvoRa.DataModel.Timesheet.Amounts.EventAmounts.TimesheetWeekOvertimeAmountComponent(
                new List<ObvoRa.DataModel.Timesheet.Interfaces.ITimesheetRate> { new ObvoRa.DataModel.Timesheet.Amounts.EventRates.TimesheetFixedRate(35.71m) }, TimesheetAmountCalculationUnitType.Hours, TimeSpan.FromHours(5)));
            // A 5 h week-overtime component at 35.71 was added by hand just before the settlement
            // is built, so the zero below shows that those hours are left out of overtime 100.
            var settlement = new LumpSumSettlementModel(_factory, _creator);
            settlement.InitModelForTimesheet(driver, part, LumpSumAmountsCoveredOptions.ShowSettlementOnEveryMonth);
            Assert.Equal(TimeSpan.Zero, Assert.Single(settlement.SummaryTable).Overtime100Hours.CalculatedHours);
            // A DayRate netto is paid per kilometre driven (none here), not per working day.
            Assert.Equal(0m, new TimesheetExpectedNettoModel(_factory, new DriverContractReaderModel(_factory, driver), _container.Resolve<IActivitiesLoader>()).GetExpectedNettoForPart(driver, part));
        }

        [Fact]
        public void SettlementAndDayChangeTypesKeepTheirOwnRules()
        {
            // A for-contract month rate is shared by working days like any other; only SickDaysAll keeps it whole.
            Assert.Equal(2142.86m, new ObvoRa.DataModel.Timesheet.Amounts.TimesheetMonthPaymentRate(3000m, 21, 15, DriverContractEntity.SettlementType.ForContract).PeriodRate);
            // ForContract shares the rate out by working days: 3000 × 15 / 21 = 2142.857, rounded
            // to 2142.86. SickDaysAll keeps the full 3000.
            Assert.Equal(3000m, new ObvoRa.DataModel.Timesheet.Amounts.TimesheetMonthPaymentRate(3000m, 21, 15, DriverContractEntity.SettlementType.SickDaysAll).PeriodRate);
            // Month settlement divides the period amount by its hours; only Hour takes the rate as it is.
            Assert.Equal(6.25m, new ObvoRa.DataModel.Timesheet.Amounts.TimesheetHourRate(1000m, TimeSpan.FromHours(160), DriverContractEntity.SettlementType.Month).HourRate);
            // A W day set from the calendar is not a user-modified free day; one set by the user is.
            Assert.False(new TimesheetDaySettings { DayType = DriverDayType.W, TypeModificationSource = TimesheetDayChange.FromCalendar }.IsUserModifiedFreeDay);
            // 1000 / 160 h = 6.25 for Month settlement. The two W days differ only in their
            // modification source, and only ByUser counts as a user-modified free day.
            Assert.True(new TimesheetDaySettings { DayType = DriverDayType.W, TypeModificationSource = TimesheetDayChange.ByUser }.IsUserModifiedFreeDay);
        }

        [Fact]
        public void ADayTypeSetAfterANoteKeepsTheNote()
        {
            // No activities: only the driver and the contract are stored.
            var driver = StoreDriver(Contract());
            var days = new DriverDaysModel(_factory, driver);
            days.UpdateDayNote(March.AddDays(4), "badanie lekarskie");
            // The note on 5 March is written first, and the day type comes in a second update on
            // the same model; the note must survive that update.
            days.UpdateModifiedDaysType(new List<DriverDay> { new DriverDay { DayLocalDate = March.AddDays(4), DayType = DriverDayType.W } });

            // A new model reads the stored days back. Single shows that the two updates produced
            // one day record, not two.
            var day = new DriverDaysModel(_factory, driver).Days.Single();
            Assert.Equal(("badanie lekarskie", DriverDayType.W), (day.Notes, day.DayType));
        }

        [Fact]
        public void TheContractSnapshotOfTheAmountsKeepsTheTimeLumpSums()
        {
            var snapshot = new DriverContractSnapshot { LumpSumRates = new DriverLumpSumRates() };
            snapshot.LumpSumRates.DutyFiftyPercentRate.Value = TimeSpan.FromHours(10);
            snapshot.LumpSumRates.NightRate.Value = 50m;

            // A round trip through the amounts entity: a TimeSpan lump sum and a decimal one must
            // both come back with their own types and values.
            var stored = ObvoRa.DataModel.Extensions.TimesheetAmountsExtension.ConvertToEntity(snapshot, new TimesheetAmountsEntity());
            var restored = ObvoRa.DataModel.Extensions.TimesheetAmountsExtension.ConvertToModel(stored).LumpSumRates;
            Assert.Equal(((TimeSpan?)TimeSpan.FromHours(10), (decimal?)50m), (restored.DutyFiftyPercentRate.Value, restored.NightRate.Value));
        }

        [Fact]
        public void HourSettlementPaysTheContractRateForEachPlannedHour()
        {
            // March 2024 (168 h) at 30 zł an hour: no month pay, and the basis is 168 h x 30.
            var contract = Contract();
            contract.Settlement = DriverContractEntity.SettlementType.Hour;
            contract.ContractRate = 30m;
            var driver = StoreDriver(contract);
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(March);
            // Activities only for March itself; the driver has none anyway.
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, March, March.AddMonths(1));
            var generator = Generator(driver);
            Assert.Contains("no key", Record.Exception(() => generator.PrepareTimesheetData(timesheet, activities, configuration)).Message);
            Assert.Contains("no key", Record.Exception(() => generator.CalculateAmounts(timesheet, activities, configuration)).Message);

            var amounts = timesheet.ActiveTimesheetPart.PartAmounts.Single();
            // Hour settlement leaves no month pay.
            Assert.Equal(0m, amounts.PeriodRate.PeriodRate);
            Assert.Equal(30m, amounts.PeriodHourRate.HourRate);
            // 168 planned hours × 30 = 5040.
            Assert.Equal(5040.00m, amounts.AmountBasis.Amount);
        }

        [Fact]
        public void MinimalRateContractWithNoStoredMinimalRateIsPaidItsOwnRate()
        {
            // No minimal hour rate is stored and the month minimum starts in 2024: each contract keeps its own rate.
            var civil = Contract();
            civil.Type = DriverContractEntity.ContractType.CivilLawAgreement;
            civil.Settlement = DriverContractEntity.SettlementType.Hour;
            civil.ContractRate = 30m;
            civil.IsMinimalContractRate = true;
            var employed = Contract();
            // Starting in 2023 lets the employed contract cover November 2023, before the 4242
            // minimum the constructor may store from 1 January 2024. So 6000 is left as it is.
            employed.StartDate = new DateTime(2023, 1, 1);
            employed.IsMinimalContractRate = true;
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            ObvoRa.DataModel.Timesheet.Amounts.TimesheetAmounts AmountsFor(DriverContract contract, DateTime month)
            {
                // Each call stores a fresh driver, so the two contracts never share a driver's
                // timesheet. The call returns the single part amount left after the chain stops at
                // the licence gate.
                var driver = StoreDriver(contract);
                var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(month);
                var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, month, month.AddMonths(1));
                var generator = Generator(driver);
                Assert.Contains("no key", Record.Exception(() => generator.PrepareTimesheetData(timesheet, activities, configuration)).Message);
                Assert.Contains("no key", Record.Exception(() => generator.CalculateAmounts(timesheet, activities, configuration)).Message);
                return timesheet.ActiveTimesheetPart.PartAmounts.Single();
            }

            // The civil-law contract, settled by the hour, keeps its 30 per hour.
            Assert.Equal(30m, AmountsFor(civil, March).PeriodHourRate.HourRate);
            Assert.Equal(6000m, AmountsFor(employed, new DateTime(2023, 11, 1)).PeriodRate.PeriodRate);
        }

        [Fact]
        public void DailyLaundryAdditionIsPaidForEachWorkingDay()
        {
            // March 2024 has 21 working days: 5 zł a day makes 105 zł.
            var contract = Contract();
            // Enabled with a daily type, so the amount grows with the number of working days and
            // not with the activities.
            contract.IsAdditionForLaundryEnabled = true;
            contract.AdditionForLaundry = 5m;
            contract.AdditionForLaundryType = DriverContractEntity.AdditionType.Day;
            var driver = StoreDriver(contract);
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(March);
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, March, March.AddMonths(1));
            Assert.Contains("no key", Record.Exception(() => Generator(driver).PrepareTimesheetData(timesheet, activities, configuration)).Message);

            // The addition is the chain's last step, past the licence gate, so it is run here.
            new ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions.TimesheetAdditionDeductionCalculator(new DriverContractReaderModel(_factory, driver)).Process(timesheet, configuration, activities);
            // 21 working days × 5 = 105.
            Assert.Equal(105.00m, timesheet.ActiveTimesheetPart.AdditionAmount);
        }

        [Fact]
        public void AMonthOfLeaveReducesTheContractMonthRateAndTheMonthlyLaundryAdditionToZero()
        {
            // The month rate is cut by the contract's leave share, not by hourly leave deductions.
            var contract = Contract();
            contract.ReduceContractDataForLeave = true;
            contract.ReduceMonthRate = true;
            contract.IsAdditionForLaundryEnabled = true;
            contract.AdditionForLaundry = 100m;
            contract.AdditionForLaundryType = DriverContractEntity.AdditionType.Month;
            contract.ReduceDeductionForLeave = true;
            contract.ReduceAdditionForLaundry = true;
            var driver = StoreDriver(contract);
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            // With the configuration's leave cut to base pay turned off, any reduction has to come
            // from the contract's own leave flags set above.
            configuration.ReduceBasePaymentOnLeaves = false;
            var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(March);
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, March, March.AddMonths(1));
            var generator = Generator(driver);
            Assert.Contains("no key", Record.Exception(() => generator.PrepareTimesheetData(timesheet, activities, configuration)).Message);
            // After preparation, every working day of March becomes a U day, which makes the whole
            // month leave.
            foreach (var day in timesheet.ActiveTimesheetPart.TimesheetPartDays.Where(x => x.IsWorkingDay))
                day.DayType = DriverDayType.U;
            Assert.Contains("no key", Record.Exception(() => generator.CalculateAmounts(timesheet, activities, configuration)).Message);

            // A full month of leave cuts the 6000 month rate to 0.
            Assert.Equal(0m, timesheet.ActiveTimesheetPart.PartAmounts.Single().PeriodRate.PeriodRate);
            new ObvoRa.DataModel.Timesheet.TimesheetDataCalculationActions.TimesheetAdditionDeductionCalculator(new DriverContractReaderModel(_factory, driver)).Process(timesheet, configuration, activities);
            // The 100 monthly laundry addition is cut to 0 in the same way.
            Assert.Equal(0m, timesheet.ActiveTimesheetPart.AdditionAmount);
        }

        [Fact]
        public void HolidayOnSaturdayGivesAWorkingDayOffAndCutsTheNorm()
        {
            // November 2023: 1 November (Wednesday) and 11 November (Saturday) are holidays; the norm is 160 h.
            var november = new DateTime(2023, 11, 1);
            // The contract starts in January 2023, so it covers November.
            var contract = Contract();
            contract.StartDate = new DateTime(2023, 1, 1);
            var driver = StoreDriver(contract);
            var configuration = _creator.Create<TimesheetDriverConfigurationModel>().Configuration;
            // With this option off, a Saturday holiday would give no extra day off.
            configuration.AddFreeDayForHolidayOnSaturday = true;
            var timesheet = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).Load(november);
            var activities = _container.Resolve<IActivitiesLoader>().LoadActivities(driver, november, november.AddMonths(1));

            Assert.Contains("no key", Record.Exception(() => Generator(driver).PrepareTimesheetData(timesheet, activities, configuration)).Message);

            var days = timesheet.ActiveTimesheetPart.TimesheetPartDays;
            // The day off for 11 November lands on 2 November, and on no other day.
            Assert.Equal(new[] { 2 }, days.Where(x => x.DayType == DriverDayType.Wo).Select(x => x.DayDate.Day));
            // 1 November, a holiday, is not a working day.
            Assert.False(days[0].IsWorkingDay);
            // 22 weekdays in November 2023, less 1 November and the day off given for 11 November,
            // leave 20 × 8 h = 160 h.
            Assert.Equal(TimeSpan.FromHours(160), timesheet.ActiveTimesheetPart.GetEvent<PlannedScheduledWorkTimeTimesheetEvent>().TimesheetDateToValue.Values.Aggregate(TimeSpan.Zero, (t, c) => t + c.CellValue.Value));
        }

        [Fact]
        public void ScheduleAndLeavesOfTheYear()
        {
            var contract = Contract();
            contract.StartDate = new DateTime(2020, 1, 1);
            // Leave is counted from the contract start, with 8 years of work already recorded on
            // that day.
            contract.LeaveConfiguration.InitialLeaveConfigurationDay = contract.StartDate;
            contract.LeaveConfiguration.WorkYears = 8;
            var driver = StoreDriver(contract);

            var year = new ObvoRa.DataModel.Timesheet.Schedule.TimesheetScheduleModel(driver, _creator, _factory).GetCurrentScheduleForYear(2024);
            // MonthsSchedule is zero-based: [3] is April.
            var april = year.MonthsSchedule[3];
            Assert.Equal(TimeSpan.FromHours(168), april.MonthSchedule); // 22 weekdays less Easter Monday
            Assert.Equal(TimeSpan.FromHours(168), april.MonthCurrentSchedule);
            // 1 April 2024, Easter Monday, has no scheduled time.
            Assert.Equal(TimeSpan.Zero, april.DaysSchedule[0].DayScheduleTime);

            // 8 years recorded in 2020 make 12 in 2024: 26 days; a leave day on a holiday or a Saturday is not used up.
            var leaves = new DriverLeavesModel(_factory, _creator, driver, 2024);
            Assert.Equal(26, leaves.GetLeaveDaysForYear());
            var days = new[] { 1, 2, 4, 6 }.Select(d => new ObvoRa.DataModel.Timesheet.Schedule.TimesheetDaySchedule { DayDate = new DateTime(2024, 5, d), DayType = DriverDayType.U }).ToList();
            // Of 1, 2, 4 and 6 May marked as leave, 1 May (a holiday) and 4 May (a Saturday) are
            // not counted, which leaves 2.
            Assert.Equal(2, leaves.GetUsedLeaves(days));
        }

        [Fact]
        public void TaxExemptionForTheYoungEndsInTheMonthOfThe26thBirthday()
        {
            var contract = Contract();
            contract.IsTaxExempt = true;
            var driver = StoreDriver(contract);
            driver.Pesel = "00251712345"; // born 17 May 2000
            var model = new ObvoRa.DataModel.Timesheet.TimesheetTaxExemptModel(_factory, new DriverContractReaderModel(_factory, driver));

            // Still exempt in April 2026 and not from May 2026, the month of the 26th birthday.
            Assert.False(model.IsInvalidTaxExempt(driver, new DateTime(2026, 4, 1)));
            Assert.True(model.IsInvalidTaxExempt(driver, new DateTime(2026, 5, 1)));
            // While exempt, a month's pay up to the yearly limit bears no tax.
            var netto = SalaryCalculatorFactory.CreateCalculator(March, new GivenPayroll { Gross = 6000m }, new DriverContractReaderModel(_factory, driver), PpkTaxModeType.CurrentMonth, _creator)
                .Calculate(driver, new TimesheetPartModel { MonthFirstDay = March }, new List<TimesheetPartModel>());
            // GivenPayroll supplies a gross of 6000 for March 2024 without reaching the licence
            // gate.
            Assert.Equal(0m, netto.TaxValue);

            // Unchecking the exemption keeps it up to the 26th birthday and ends it from there.
            model.UncheckTaxExempt(driver);
            // A new reader sees the contracts as UncheckTaxExempt stored them.
            var contracts = new DriverContractReaderModel(_factory, driver);
            Assert.True(contracts.FindActiveContract(March).IsTaxExempt);
            Assert.False(contracts.FindActiveContract(new DateTime(2026, 6, 1)).IsTaxExempt);
        }

        [Fact]
        public void ForeignMinimalWageCalculatorIsChosenByCountry()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                var eur = unitOfWork.CurrencyEntries.GetAll().First(x => x.CurrencyCode == "EUR");
                // Nations 13 and 17 get a minimal-rate configuration with amounts enabled; nation
                // 1 gets only a country entry.
                foreach (var nation in new[] { 13, 17, 1 })
                {
                    var country = new CountryDictionaryEntity { CountryName = "N" + nation, CountryCode = "C" + nation, NationId = nation, Currency = eur };
                    unitOfWork.CountriesEntries.Add(country);
                    if (nation != 1)
                        unitOfWork.MinimalCountryRateConfigurations.Add(new MinimalCountryRateConfigurationEntity { Country = country, CalculateAmountsForCountry = true });
                }
                unitOfWork.Commit();
            }
            var driver = StoreDriver(Contract());
            var part = new TimesheetLoader(_factory, _creator, driver, _creator.Create<TimesheetSettlementPeriodConfigurationModel>().SettlementPeriodConfiguration).CreateNewTimesheet(March).ActiveTimesheetPart;
            var countries = new CountriesDictionary(_factory);
            var factory = new ObvoRa.DataModel.Timesheet.Amounts.TimesheetForeignCountryWorkAmountsCalculatorFactory(_factory, _creator, new DriverContractReaderModel(_factory, driver), new ViolationRetriever(_factory), countries);
            // The calculator is chosen from the country and the part; the list holds one empty
            // March amounts object, and no activities are passed.
            ObvoRa.DataModel.Timesheet.Amounts.ITimesheetForeignCountryWorkAmountsCalculator For(int nation) => factory.GetCalculator(countries.GetCountryByCode(nation), part, new List<ObvoRa.DataModel.Timesheet.Amounts.TimesheetAmounts> { new ObvoRa.DataModel.Timesheet.Amounts.TimesheetAmounts(March, March.AddMonths(1).AddDays(-1)) }, new List<DriverActivity>());

            Assert.IsType<ObvoRa.DataModel.Timesheet.Amounts.TimesheetForeignCountryWorkAmountsCalculator>(For(13)); // Germany: common minimal-rate table
            Assert.Equal("TimesheetFranceWorkAmountsCalculator", For(17).GetType().Name);
            // Nation 1 has no minimal-rate configuration, so no calculator is returned.
            Assert.Null(For(1)); // Austria not enabled
        }

        /// <summary>Payroll figures given as the payroll model would give them past the licence gate.</summary>
        private class GivenPayroll : IMonthPayrollModel
        {
            /// <summary>
            /// The same figure is copied into every gross base, so ZUS, PIT and health are all
            /// worked out from it.
            /// </summary>
            public decimal Gross;
            public MonthPayroll GetModelForPart(Driver driver, TimesheetPartModel timesheetPart) => new MonthPayroll
            {
                Driver = driver, Month = timesheetPart.MonthFirstDay, GrossAmounts = Gross, GrossAmountsForZus = Gross, GrossAmountsForPit = Gross,
                GrossAmountsForHealth = Gross, GrossAmountsForPitWithoutSickLeaves = Gross
            };
        }

        [Fact]
        public void NetSalaryOf6000GrossIn2024()
        {
            var contract = Contract();
            contract.IncludeTaxFreeAmount = true;
            contract.TaxFreeAmount = DriverContractEntity.TaxFreeAmountValue.Full;
            contract.IncreasedTaxCosts = DriverContractEntity.TaxCostsType.Normal;
            contract.IsPpkEnabled = true;
            contract.PpkEmployee = 2m;
            contract.PpkEmployer = 1.5m;
            var driver = StoreDriver(contract);
            var part = new TimesheetPartModel { MonthFirstDay = March };

            // The month, the payroll and the contract reader are all the factory needs to pick a
            // calculator.
            var calculator = SalaryCalculatorFactory.CreateCalculator(March, new GivenPayroll { Gross = 6000m }, new DriverContractReaderModel(_factory, driver), PpkTaxModeType.CurrentMonth, _creator);
            var netto = calculator.Calculate(driver, part, new List<TimesheetPartModel>());

            // For March 2024 the factory picks the new-order calculator.
            Assert.IsType<NetSalaryNewOrderCalculator>(calculator);
            // 6000 × (9.76 + 1.5 + 2.45) % = 6000 × 13.71 % = 822.60.
            Assert.Equal(822.60m, netto.PensionInsurance + netto.DisabilityInsurance + netto.MedicalInsurance); // 9.76 + 1.5 + 2.45 %
            Assert.Equal(5017.40m, netto.TaxBase);        // 6000 + employer PPK 90 - ZUS 822.60 - costs 250
            // 12 % of 5017 is 602.04; less the 300 relief that is 302.04, kept as 302.
            Assert.Equal(302m, netto.TaxValue);           // 12 % less relief 300, whole złoty
            // 5177.40 is 6000 less the 822.60 of ZUS, and 9 % of it is 465.966, rounded to 465.97.
            Assert.Equal(465.97m, netto.HealthInsurance); // 9 % of 5177.40
            // 2 % of 6000.
            Assert.Equal(120m, netto.EmployeePpk);
            // 6000 - 822.60 - 302 - 465.97 - 120 = 4289.43.
            Assert.Equal(4289.43m, netto.NettoAmount);
            // Before February 2022 the earlier scheme's calculator applies.
            Assert.IsType<NetSalaryCalculator>(SalaryCalculatorFactory.CreateCalculator(new DateTime(2022, 1, 1), new GivenPayroll(), new DriverContractReaderModel(_factory, driver), PpkTaxModeType.CurrentMonth, _creator));
            // The optimal gross search starts from the payroll figures, whose average-salary threshold needs the licence number: refused.
            var optimal = new OptimalGrossAmountCalculator(_creator, _factory, _creator.Create<TimesheetDriverConfigurationModel>(), _container.Resolve<IActivitiesLoader>(), _container.Resolve<IDriverPlacesLoader>(), new ViolationRetriever(_factory));
            // The OptimalGrossAmountCalculator stops at the same "no key" gate and gives no
            // figure.
            Assert.Contains("no key", Record.Exception(() => optimal.Calculate(driver, part)).Message);
            // With the foreign sums entered by hand, the payroll still reads the domestic trips and reaches the same gate.
            var entered = new TimesheetPartModel { MonthFirstDay = March, ForeignTripsAmount = 0m, EuropePartsSum = 0m, EuropePartsPitSum = 0m };
            // The hand-entered foreign sums on the part do not let the payroll model get past the
            // gate either.
            Assert.Contains("no key", Record.Exception(() => new MonthPayrollModel(new List<Driver> { driver }, March, March, _factory, _creator).GetModelForPart(driver, entered)).Message);
        }

        [Fact]
        public void NetSalaryBefore2022DeductsHealthFromTaxOnTheHealthBasis()
        {
            var contract = Contract();
            contract.StartDate = new DateTime(2021, 1, 1);
            contract.IncreasedTaxCosts = DriverContractEntity.TaxCostsType.Normal;
            var driver = StoreDriver(contract);
            var month = new DateTime(2021, 3, 1);

            var netto = SalaryCalculatorFactory.CreateCalculator(month, new GivenPayroll { Gross = 6000m }, new DriverContractReaderModel(_factory, driver), PpkTaxModeType.CurrentMonth, _creator)
                .Calculate(driver, new TimesheetPartModel { MonthFirstDay = month }, new List<TimesheetPartModel>());

            Assert.Equal(4927.40m, netto.TaxBase);  // 6000 - ZUS 822.60 - costs 250
            // 17 % of 4927 is 837.59; less 401.25 (7.75 % of 5177.40) that is 436.34, kept as 436.
            // This contract does not turn on IncludeTaxFreeAmount.
            Assert.Equal(436m, netto.TaxValue);     // 17 % less 7.75 % of the health basis 5177.40, whole złoty
        }

        [Fact]
        public void ForeignTaxResidentPaysTheFlatRateWithoutRelief()
        {
            var contract = Contract();
            contract.HomelandTaxResidence = false;
            contract.IncludeTaxFreeAmount = true;
            var driver = StoreDriver(contract);

            var netto = SalaryCalculatorFactory.CreateCalculator(March, new GivenPayroll { Gross = 5000m }, new DriverContractReaderModel(_factory, driver), PpkTaxModeType.CurrentMonth, _creator)
                .Calculate(driver, new TimesheetPartModel { MonthFirstDay = March }, new List<TimesheetPartModel>());

            // No relief, although the contract turns on IncludeTaxFreeAmount.
            Assert.Equal(0m, netto.TaxRelief);
            // The base is the whole 5000 gross.
            Assert.Equal(5000m, netto.TaxBase);
            // 1000 is 20 % of that base.
            Assert.Equal(1000m, netto.TaxValue);
        }
    }
}
