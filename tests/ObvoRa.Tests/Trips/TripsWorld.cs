/*
 * Prepares the test environment over DatabaseFixture's company and administration databases. The
 * constructor seeds reference rows into a company database only the first time its name is seen.
 * It then builds a fresh Unity container, publishes it through UnityContainerHelper, and resolves
 * the unit-of-work factory and model creator the helpers use. NewDriver, AddActivities and
 * AddEuroRate write rows through their own units of work and commit them at once, so services that
 * read later see them. TripsCreator assembles the trip creator from the stored configurations,
 * with the rate date forced instead of fetched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Containers.Currencies;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.License;
using ObvoRa.DataModel.License.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.DataModel.Trips.GroupTrips;
using ObvoRa.DataModel.Trips.TripParts;
using ObvoRa.Tests.DataAccess;
using Unity;
using Unity.Lifetime;

namespace ObvoRa.Tests.Trips
{
    /// <summary>
    /// The company database of DatabaseFixture with the reference rows of ObvoRa.DataAccess.Implementation's migration Seed (currencies, countries,
    /// quarter exchange rates, minimal country rates, trip allowances), loaded through EF by the seed's own code, and
    /// a Unity container registered as the services' bootstrappers register it.
    /// </summary>
    public class TripsWorld
    {
        /// <summary>
        /// Names of company databases already seeded. The set is static, so every world built in
        /// the process shares it.
        /// </summary>
        private static readonly HashSet<string> Seeded = new HashSet<string>();

        public TripsWorld(DatabaseFixture databases)
        {
            // The lock keeps two constructors from touching the set or seeding the same database
            // at the same time. HashSet.Add returns false for a name already present, which skips
            // the seeding.
            lock (Seeded)
            {
                if (Seeded.Add(databases.Company.DatabaseName))
                {
                    using (var context = databases.Company.CreateContext())
                    {
                        // GetType and GetMethod return null for a name they cannot find, so if
                        // either target is renamed the call fails here with a
                        // NullReferenceException. The method is invoked on a new Configuration
                        // instance with this context.
                        var configuration = typeof(TachoContext).Assembly.GetType("ObvoRa.DataAccess.Implementation.Migrations.Configuration");
                        configuration.GetMethod("InsertInitialTripsConfigurationEntries", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(Activator.CreateInstance(configuration), new object[] { context });
                        // Exchange rates, minimal country rates and trip allowances are
                        // initialised after the configuration entries, through the same context.
                        new CurrencyExchangeRateConfiguration(context).InitQuarterExchangeRate();
                        new MinimalCountryRateConfiguration(context).InitMinimalCountryRates();
                        new TripsAllowanceConfiguration(context).InitTripsAllowances();
                    }
                }
            }

            // Assigning the new container to UnityContainerHelper.Container replaces any container
            // an earlier world published there. Code that resolves through the helper therefore
            // sees the newest world's registrations.
            Container = new UnityContainer();
            UnityContainerHelper.Container = Container;
            Container.RegisterInstance<IObvoRaContextFactory>(databases.Company);
            Container.RegisterInstance<IAdministrationTachoContextFactory>(databases.Administration);
            Container.RegisterInstance<ILoggedUserService>(new LoggedUser());
            // ContainerControlledLifetimeManager makes each of these registrations a single shared
            // instance within this container.
            Container.RegisterType<IModelCreator, ModelCreatorImpl>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IVehicleActivitiesLoader, VehicleActivitiesLoader>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IActivitiesLoader, ActivitiesLoader>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IDriverPlacesLoader, DriverPlacesLoader>(new ContainerControlledLifetimeManager());
            // Licence checks resolve to NoLicence, so licence-gated steps are refused in every
            // test that uses this container.
            Container.RegisterInstance<ILicenseVerifierService>(new NoLicence());
            // Factory and Models are resolved once here, while Activities and Places are resolved
            // on each access; with container-controlled lifetimes both give back one instance each
            // time.
            Factory = Container.Resolve<IUnitOfWorkFactory>();
            Models = Container.Resolve<IModelCreator>();
            Countries = new CountriesDictionary(Factory);
        }

        public IUnityContainer Container { get; }

        public IActivitiesLoader Activities => Container.Resolve<IActivitiesLoader>();

        public IDriverPlacesLoader Places => Container.Resolve<IDriverPlacesLoader>();

        public IUnitOfWorkFactory Factory { get; }

        public IModelCreator Models { get; }

        public CountriesDictionary Countries { get; }

        /// <summary>
        /// Looks a country up by the numeric nation id the tests use for items, places and part
        /// filters.
        /// </summary>
        public ObvoRa.DataModel.Containers.Dictionaries.Country Country(int nationId) => Countries.GetCountryByCode(nationId);

        /// <summary>A new driver with one card, saved through the driver storage.</summary>
        public Driver NewDriver(string surname, bool alimonyDeduction = false)
        {
            // The card number is the surname's hash as eight hex digits followed by eight zeros,
            // so the different surnames of the tests give them different cards.
            var card = new DriverCardDetails { CardNumber = new DriverCardNumber(surname.GetHashCode().ToString("X8") + "00000000", 40), CardIssuingNationCode = 40, CardValidTo = new DateTime(2030, 1, 1), CardHolderSurname = surname, CardHolderFirstNames = "Jan" };
            var driver = new Driver { Name = "Jan", Surname = surname, IsActive = true, DriverCards = new System.Collections.ObjectModel.ObservableCollection<DriverCardDetails> { card } };
            // The contract below reads driver.DriverId.Value, so the driver is added and committed
            // in its own unit of work first.
            using (var unitOfWork = Factory.CreateNewConnection())
            {
                new DriverStorage(unitOfWork).Add(driver);
                unitOfWork.Commit();
            }
            if (alimonyDeduction)
            {
                using (var unitOfWork = Factory.CreateNewConnection())
                {
                    // The contract starts before the June trips and only switches on
                    // AlimonyDeduction; the allowance tests expect 5 % deducted for such a driver.
                    unitOfWork.DriversContracts.Add(new DriverContractEntity { DriverEntityId = driver.DriverId.Value, StartDate = new DateTime(2023, 1, 1), InitialLeaveConfigurationDay = new DateTime(2023, 1, 1), AlimonyDeduction = true });
                    unitOfWork.Commit();
                }
            }
            return driver;
        }

        /// <summary>Card activities of the driver's first card and the places (country codes) entered at their starts.</summary>
        public void AddActivities(Driver driver, params (DateTime Start, DateTime End, short Type, int NationId, bool Manual)[] activities)
        {
            // Activities and places all attach to the first card, which is the only one NewDriver
            // creates.
            var cardId = driver.DriverCards.First().DriverCardId;
            using (var unitOfWork = Factory.CreateNewConnection())
            {
                foreach (var a in activities)
                {
                    unitOfWork.MergedDriverActivities.Add(new MergedDriverActivityEntity { DriverCardEntityId = cardId, StartTime = a.Start, EndTime = a.End, Type = a.Type, ManualEntry = a.Manual });
                    // A positive NationId adds a place whose start and end are both the activity's
                    // start; 0 adds no place, which the tests use for rests.
                    if (a.NationId > 0) unitOfWork.DriverPlaces.Add(new DriverPlaceEntity { DriverCardEntityId = cardId, StartTime = a.Start, EndTime = a.Start, NationCode = a.NationId, EntryType = (int)DriverPlace.PlaceEntryType.Begin });
                }
                // A single commit stores all activities and places together.
                unitOfWork.Commit();
            }
        }

        /// <summary>The trips creator as the program builds it; the exchange-rate date is the one forced.</summary>
        public TripsFromItemsCreator TripsCreator(DateTime exchangeRateDate)
        {
            var dictionary = new DestinationCountriesDictionary(Factory);
            var loader = new TripAllowanceLoader(Factory);
            var cache = Models.Create<CurrencyTableCache>();
            // Each date setter reads its day type, day count and month type from stored
            // configuration through Models.
            var rateDate = new TripRateDateSetter(Models.Create<TripCurrencyTableDaysTypeConfiguration, ConfigurationName>(), Models.Create<TripCurrencyTableDaysCountConfiguration, ConfigurationName>(), Models.Create<TripCurrencyTableMonthTypeConfiguration, ConfigurationName>().Value);
            var calculationDate = new TripRateDateSetter(Models.Create<TripCalculationDateDaysTypeConfiguration, ConfigurationName>(), Models.Create<TripCalculationDateDaysCountConfiguration, ConfigurationName>(), Models.Create<TripCalculationDateMonthTypeConfiguration, ConfigurationName>().Value);
            var parts = new TripPartGenerator(Models, loader, dictionary, Models.Create<TripPartTypeConfiguration, ConfigurationName>().Value, Models.Create<TripPartForeignCountryModeConfiguration, ConfigurationName>().Value, Models.Create<TripPartEuropeModeConfiguration, ConfigurationName>().Value);
            var algorithm = new TripAllowanceAlgorithm(dictionary, cache, Models.Create<TripHomelandAllowanceDurationSourceConfiguration, ConfigurationName>().Value);
            // The creator gets the forced downloader and the same TripAllowanceLoader and
            // CurrencyTableCache instances that the part generator and the algorithm use.
            return new TripsFromItemsCreator(Models, Factory, Container.Resolve<ILicenseVerifierService>(), rateDate, calculationDate, new TripNumberGenerator(Factory), parts, new ForcedRateDate(exchangeRateDate), algorithm, loader, cache, Activities, Places);
        }

        /// <summary>
        /// FetchExchangeRates returns an empty string, and the date given to the constructor is
        /// always reported as the forced rate date.
        /// </summary>
        private class ForcedRateDate : ITripExchangeRateDownloader
        {
            public ForcedRateDate(DateTime day) => ForcedExchangeRateDate = day;
            public string FetchExchangeRates(Trip trip) => string.Empty;
            public DateTime? ForcedExchangeRateDate { get; }
        }

        /// <summary>The NBP table of one day (EUR only), saved through the currency table as the downloader saves it.</summary>
        public void AddEuroRate(DateTime day, decimal rate)
        {
            var table = new CurrencyTable(Factory);
            var eur = new CurrencyDictionary(Factory).EUR;
            // A single EUR rate with converter 1 and a table number built from the year; the
            // foreign-allowance report prints that number beside each foreign part.
            table.SaveCurrencyTable(new List<CurrencyExchangeRate> { new CurrencyExchangeRate { Currency = eur, StoredCurrencyRate = rate, Converter = 1, CurrencyDate = day, ExchangeRateSource = CurrencyExchangeRateSourceType.Nbp, TableNumber = "001/A/NBP/" + day.Year } }, day);
        }

        /// <summary>The user logged in to the company, as the program's login window leaves it.</summary>
        private class LoggedUser : ILoggedUserService
        {
            /// <summary>
            /// The starting user and company are returned until LogUser or RefreshCompany replaces
            /// them.
            /// </summary>
            private User _user = new User { Login = "tester" };
            private CompanyConfiguration _company = new CompanyConfiguration { CompanyName = "Transport Testowy" };
            public void LogUser(User loggedUser, CompanyConfiguration company) => LogUser(loggedUser, company, null);
            /// <summary>
            /// The forced licence argument is ignored, and GetForcedLicense returns null in every
            /// case.
            /// </summary>
            public void LogUser(User loggedUser, CompanyConfiguration company, int? forcedLicense) { _user = loggedUser; _company = company; }
            public User GetLoggedUser() => _user;
            public CompanyConfiguration GetCompany() => _company;
            public void RefreshCompany(CompanyConfiguration company) => _company = company;
            public int? GetForcedLicense() => null;
            public bool IsUserAdmin() => false;
        }

        /// <summary>No licence: every check refuses, as the HASP stand-in does.</summary>
        private class NoLicence : ILicenseVerifierService
        {
            /// <summary>
            /// No features are available and the driver limit is 0.
            /// </summary>
            public List<Feature> AvailableFeatures { get; } = new List<Feature>();
            public int DriverLimit => 0;
            public bool CheckLicense(ProductFeature productFeature) => false;
            public bool CheckLicense(ProductLimit productLimit) => false;
            public bool CheckLicenseForTab(string tab) => false;
            public bool IsServiceLicense() => false;
        }
    }
}
