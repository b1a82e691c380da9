/*
 * Runs the library's outside-server jobs end to end against the company database of the shared
 * ServiceDatabases fixture. Each test writes input files into its own temp folder, points
 * configuration values at the base Url, and starts a local server (RatesServer, DeclarationServer
 * or FeedServer) in a using block so it stops before the results are checked. Jobs run through one
 * UnitOfWorkFactory and ModelCreatorImpl built in the constructor, and results are read back
 * through ServiceDatabases.Open. The class itself answers the login, user, application-info and
 * violation-updater interfaces with fixed values, and records violation updates in a list.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.AppInfo;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Administration;
using ObvoRa.DataModel.Containers.Company;
using ObvoRa.DataModel.Containers.Dictionaries;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.DeclarationExport;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Integration;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Models.Versions;
using ObvoRa.DataModel.Services;
using ObvoRa.DataModel.Services.Rss;
using ObvoRa.Stubs.DeclarationServices;
using ObvoRa.Stubs.ExchangeRates;
using ObvoRa.Stubs.VersionFeed;
using Unity;
using Xunit;

namespace ObvoRa.Tests.Services
{
    /// <summary>
    /// ObvoRa.DataModel's jobs that call outside servers, against the stand-ins and the company database of ServiceDatabases:
    /// exchange-rate download (NBP, ECB), the SIPSI and Austrian declarations, the version check and the driver imports.
    /// </summary>
    [Collection("ObvoRaServices")]
    public class OutsideServerJobsTests : ILoggedUserContext, ILoggedUserService, IApplicationInfo, ObvoRa.DataModel.Violation.IViolationUpdater, IDisposable
    {
        // The address of the stand-ins: the test project's App.config points the senders and the feed reader here.
        private const string Url = "http://127.0.0.1:18391/";
        /// <summary>
        /// Shared collection fixture, so database rows written by one test stay visible to the
        /// others.
        /// </summary>
        private readonly ServiceDatabases _databases;
        private readonly UnitOfWorkFactory _unitOfWorkFactory;
        private readonly ModelCreatorImpl _modelCreator;
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each test instance gets its own
        /// folder; only tests that write files create it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "obvora-" + Guid.NewGuid().ToString("N"));

        public OutsideServerJobsTests(ServiceDatabases databases)
        {
            _databases = databases;
            // The context factory takes this class as its login source and targets the fixture's
            // company database instead of its default one.
            _unitOfWorkFactory = new UnitOfWorkFactory(new LoggedUserTachoContextFactory(this) { DatabaseName = databases.CompanyDatabase });
            var container = new UnityContainer();
            // The static container is replaced for every test instance, so code that resolves
            // through UnityContainerHelper sees this test's registrations. The registrations below
            // still apply because they go into the same container object.
            UnityContainerHelper.Container = container;
            _modelCreator = new ModelCreatorImpl(container);
            container.RegisterInstance<IUnitOfWorkFactory>(_unitOfWorkFactory);
            container.RegisterInstance<IModelCreator>(_modelCreator);
            container.RegisterInstance<ILoggedUserService>(this);
            container.RegisterInstance<IApplicationInfo>(this);
            // Administration contexts get a factory of their own; the company-database settings
            // above do not apply to it.
            container.RegisterInstance<IAdministrationTachoContextFactory>(new AdministrationDbContextFactory());
        }

        public void Dispose()
        {
            // Recursive delete; the existence check covers tests that never created the folder.
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }

        [Fact]
        public void ExchangeRatesAreDownloadedFromNbpAndEcb()
        {
            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection())
            {
                // The entry is added only when absent, so the test can run again against the same
                // shared database without a duplicate currency code.
                if (!unitOfWork.CurrencyEntries.GetAll().Any(c => c.CurrencyCode == "HUF"))
                    unitOfWork.CurrencyEntries.Add(new CurrencyDictionaryEntity { CurrencyCode = "HUF", CurrencyName = "forint", IsExchangeable = true });
                unitOfWork.Commit();
            }
            // The {0} placeholder stays in the value for the downloader to fill; the other URLs
            // are fixed paths on the same server.
            _modelCreator.Create<NbpExchangeRatesFolderUrlConfiguration, ConfigurationName>().Value = Url + "nbp/dir{0}.txt";
            _modelCreator.Create<NbpExchangeRateUrlConfiguration, ConfigurationName>().Value = Url + "nbp/";
            _modelCreator.Create<EcbExchangeRatesFileUrlConfiguration, ConfigurationName>().Value = Url + "ecb/eurofxref-hist.xml";
            _modelCreator.Create<EcbRecentExchangeRatesFileUrlConfiguration, ConfigurationName>().Value = Url + "ecb/eurofxref-hist-90d.xml";
            // The folder must exist before the rates file is written into it.
            Directory.CreateDirectory(_folder);
            var rates = Path.Combine(_folder, "rates.csv");
            // Each row is separated by semicolons and read by RatesServer. The HUF row carries
            // converter 100, so it comes back as "HUF 100 1.1359 …". The USD row has no dictionary
            // entry. The last ECB date is computed from today, so that row keeps the same age on
            // every run.
            File.WriteAllLines(rates, new[] { "NBP;2024-01-02;A;EUR;euro;1;4.3480", "NBP;2024-01-02;A;HUF;forint (Węgry);100;1.1359", "NBP;2024-01-02;A;USD;dolar amerykański;1;3.9432",
                "ECB;2024-01-03;;PLN;;1;4.3445", "ECB;" + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd") + ";;PLN;;1;4.2500" });
            // Leaving this block stops the server, so every download has to happen inside it.
            using (new RatesServer(Url, rates))
            {
                // Each downloader is disposed before the next one is created, so no two are open
                // at once.
                using (var downloader = ExchangeRateDownloaderFactory.CreateDownloader(CurrencyExchangeRateSourceType.Nbp, _unitOfWorkFactory, _modelCreator)) downloader.DownloadRates(new DateTime(2024, 1, 2));
                using (var downloader = ExchangeRateDownloaderFactory.CreateDownloader(CurrencyExchangeRateSourceType.Ecb, _unitOfWorkFactory, _modelCreator)) downloader.DownloadRates(new DateTime(2024, 1, 3));
                using (var downloader = ExchangeRateDownloaderFactory.CreateDownloader(CurrencyExchangeRateSourceType.Ecb, _unitOfWorkFactory, _modelCreator)) downloader.DownloadRates(DateTime.Today.AddDays(-2));
                // No row in the rates file has this date, so the download is expected to throw
                // instead of saving nothing.
                using (var downloader = ExchangeRateDownloaderFactory.CreateDownloader(CurrencyExchangeRateSourceType.Nbp, _unitOfWorkFactory, _modelCreator))
                    Assert.ThrowsAny<Exception>(() => downloader.DownloadRates(new DateTime(2024, 1, 6)));
            }
            // A separate connection from the fixture reads back what the jobs committed through
            // their own units of work.
            using (var unitOfWork = _databases.Open())
            {
                var saved = unitOfWork.Currencies.GetAll().ToList();
                // Maps dictionary ids to codes so saved rates can be compared by code rather than
                // by database id.
                var codes = unitOfWork.CurrencyEntries.GetAll().ToDictionary(c => c.CurrencyDictionaryEntityId, c => c.CurrencyCode);
                var nbp = saved.Where(r => r.ExchangeRateSource == CurrencyExchangeRateSourceType.Nbp && r.CurrencyDate == new DateTime(2024, 1, 2)).ToList();
                // USD is not in the currency dictionary, so it is skipped.
                Assert.Equal(new[] { "EUR 1 4.3480 001/A/NBP/2024", "HUF 100 1.1359 001/A/NBP/2024" },
                    nbp.Select(r => $"{codes[r.CurrencyId]} {r.Converter} {r.CurrencyRate:0.0000} {r.TableNumber}").OrderBy(x => x));
                // One ECB rate per download, ordered by date: the fixed-date row first, then the
                // row dated from today.
                Assert.Equal(new[] { 4.3445m, 4.25m }, saved.Where(r => r.ExchangeRateSource == CurrencyExchangeRateSourceType.Ecb).OrderBy(r => r.CurrencyDate).Select(r => r.CurrencyRate));
            }
        }

        /// <summary>
        /// Builds a new Driver on each call, so a test can change one copy without affecting the
        /// others. Its id is the fixture's existing driver row, which lets saved declarations refer
        /// to it.
        /// </summary>
        private Driver Driver() => new Driver
        {
            DriverId = new DriverId(_databases.Driver.DriverEntityId), Name = "Adam", Surname = "Kierowca", Address = "ul. B 2", PostalCode = "00-003", City = "Kraków",
            Country = Poland, Nationality = Poland, BirthCountry = Poland, Birthday = new DateTime(1980, 2, 1), PlaceOfBirth = "Kraków", PositionInFrance = "Conducteur",
            PositionInAustria = "Kierowca", DriverSex = Sex.Male, Pesel = "80020112345"
        };

        /// <summary>
        /// One shared Country instance is used for every country field of the drivers, companies
        /// and directors built here.
        /// </summary>
        private static readonly Country Poland = new Country { Id = 1, Code = "PL" };

        private static Company Company()
        {
            var company = new Company { Name = "Trans", LegalStatus = "Sp. z o.o.", Nip = "1234567890", Email = "biuro@trans.pl", MobilePhone = "600100200", Street = "ul. Zielona 1",
                PostalCode = "00-001", City = "Łódź", Country = Poland, LicenseNumber = "LIC/1" };
            // The Director and FranceRepresentative objects are filled in place, not replaced; the
            // code relies on a new Company already holding them.
            var director = company.Director;
            director.Surname = "Kowalski"; director.FirstName = "Jan"; director.Birthday = new DateTime(1970, 1, 2); director.BirthPlace = "Łódź"; director.BirthCountry = Poland;
            director.Address = "ul. A 1"; director.PostalCode = "00-002"; director.City = "Łódź"; director.Country = Poland;
            var representative = company.FranceRepresentative;
            representative.CompanyName = "Rep SARL"; representative.SiretNumber = "12345678900011"; representative.Email = "rep@rep.fr"; representative.Address = "1 rue X";
            representative.PostalCode = "75001"; representative.City = "Paris"; representative.Phone = "+33100100";
            return company;
        }

        [Fact]
        public void DeclarationsArePostedToFranceAndAustria()
        {
            // The login and password below match the ones given to DeclarationServer, which lets
            // the first send succeed.
            _modelCreator.Create<SipsiServiceUrlConfiguration, ConfigurationName>().Value = Url + "sipsi/api/";
            _modelCreator.Create<SipsiLoginConfiguration, ConfigurationName>().Value = "firma";
            _modelCreator.Create<SipsiPasswordConfiguration, ConfigurationName>().Value = "haslo";
            _modelCreator.Create<DocFileDirectoryStorageConfiguration, ConfigurationName>().Value = Path.Combine(_folder, "doc");
            using (new DeclarationServer(Url, _folder, "firma", "haslo"))
            {
                var sipsi = new SipsiDeclaration { Driver = Driver(), Company = Company(), DateFrom = new DateTime(2026, 3, 1), DateTo = new DateTime(2026, 3, 31), HourRate = 11.65m,
                    WorkingStartTime = new DateTime(2020, 1, 1), FoodExpensesPaymentType = SipsiDeclaration.SipsiPaymentType.LumpSum, FoodExpensesLumpSum = 40 };
                // SendDeclaration reports acceptance as a bool instead of throwing, so both
                // outcomes are asserted directly.
                Assert.True(new SipsiDeclarationSender(_modelCreator, _unitOfWorkFactory, this, this).SendDeclaration(sipsi));
                // A lump sum without its amount is refused by the service.
                sipsi.FoodExpensesLumpSum = 0;
                // The same declaration object is resent through a new sender, so the zeroed amount
                // is its only difference from the accepted send.
                Assert.False(new SipsiDeclarationSender(_modelCreator, _unitOfWorkFactory, this, this).SendDeclaration(sipsi));

                var austria = new DeclarationWithVehicles(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), "") { Driver = Driver(), Company = Company(), HourRate = 12.5m, WorkingStartTime = new DateTime(2020, 1, 1) };
                // Five vehicles, with registrations WX1 to WX5 and registration country code 40.
                // The file check after the server stops looks for the first four joined by commas.
                austria.Vehicles = new BindableCollection<Vehicle>(Enumerable.Range(1, 5).Select(i => new Vehicle { VehicleId = new VehicleId(i),
                    VehicleIdentifications = new ObservableCollection<VehicleIdentification> { new VehicleIdentification { RegistrationNumber = new VehicleRegistrationNumber("WX" + i), RegistrationCountryCode = 40 } } }));
                Assert.True(new AustriaDeclarationSender(_modelCreator, _unitOfWorkFactory).SendDeclaration(austria));
                // Without the manager's surname the form's first page comes back with its error list.
                austria.Company.Director.Surname = "";
                Assert.False(new AustriaDeclarationSender(_modelCreator, _unitOfWorkFactory).SendDeclaration(austria));
            }
            // Checked after the server has stopped: the sipsi subfolder holds exactly one file,
            // even though two sends were made.
            Assert.Single(Directory.GetFiles(Path.Combine(_folder, "sipsi")));
            Assert.Contains("WX1, WX2, WX3, WX4", File.ReadAllText(Directory.GetFiles(Path.Combine(_folder, "austria"), "*.txt").Single()));
            // The PDF name is made from a prefix, the driver's position and first name, and the
            // period dates. It is searched for in all subfolders below doc.
            Assert.Single(Directory.GetFiles(Path.Combine(_folder, "doc"), "ZKO3T_Kierowca_Adam_01_03_2026_31_03_2026.pdf", SearchOption.AllDirectories));
            using (var unitOfWork = _databases.Open())
            {
                // Filtering on the start date picks out the rows this test saved from everything
                // else in the shared database.
                var saved = unitOfWork.ForeignWorkDeclarations.GetAll().Where(d => d.DateFrom == new DateTime(2026, 3, 1)).ToList();
                Assert.StartsWith("DPS", saved.Single(d => d.DeclarationType == ForeignWorkDeclarationType.France).DeclarationCode);
                Assert.True(saved.Single(d => d.DeclarationType == ForeignWorkDeclarationType.Austria).ConfirmationReceived);
            }
        }

        [Fact]
        public void TheImiAlertReadsTheDriversImiDeclaration()
        {
            using (var unitOfWork = _databases.Open())
            {
                // Two declarations for the same driver, with the non-IMI one ending later. The
                // alert must still return the IMI one, so it is chosen by type, not by latest end
                // date.
                foreach (var type in new[] { ForeignWorkDeclarationType.Imi, ForeignWorkDeclarationType.Germany })
                    unitOfWork.ForeignWorkDeclarations.Add(new ForeignWorkDeclarationEntity { DriverEntityId = _databases.Driver.DriverEntityId, DeclarationType = type,
                        DateFrom = new DateTime(2025, 1, 1), DateTo = new DateTime(type == ForeignWorkDeclarationType.Imi ? 2025 : 2027, 6, 30) });
                unitOfWork.Commit();
            }
            var declaration = new ObvoRa.DataModel.Models.Alerts.DriverImiDeclarationAlertCreator(_unitOfWorkFactory).GetDriverDeclaration(Driver());
            // The tuple comparison checks the type and the end date in one assertion.
            Assert.Equal((ForeignWorkDeclarationType.Imi, new DateTime(2025, 6, 30)), (declaration.DeclarationType, declaration.DateTo));
        }

        [Fact]
        public void TheVersionCheckReadsTheFeed()
        {
            var versions = Path.Combine(_folder, "versions.txt");
            Directory.CreateDirectory(_folder);
            // Rows are separated by semicolons. The second row's version, 999.0, is far above the
            // running application's, so IsLatestVersion becomes false and that row is the first
            // feed item.
            File.WriteAllLines(versions, new[] { "2026-01-01;0.0.1;stara", "2026-02-01;999.0;nowa" });
            using (new FeedServer(Url, versions))
            {
                var model = new AvailableVersionsModel(new RssFeedReader());
                // .Result blocks until the async call finishes, which keeps the test synchronous.
                Assert.False(model.IsLatestVersion().Result);
                Assert.Equal("Aktualizacja 999.0", model.FetchFeedsAsync().Result.First().Title);
                // Only the old version is left in the feed, so a freshly built model should report
                // the latest version.
                File.WriteAllLines(versions, new[] { "2026-01-01;0.0.1;stara" });
                // The model keeps the feed it fetched; a new one reads the changed feed.
                Assert.True(new AvailableVersionsModel(new RssFeedReader()).IsLatestVersion().Result);
            }
        }

        [Fact]
        public void DriversAreImportedFromFiles()
        {
            Directory.CreateDirectory(_folder);
            var fourTrans = Path.Combine(_folder, "4trans.csv");
            // Written in Windows-1250 so the Polish letters match what the importer reads. The
            // first line comes before the column headers, and the single data row follows.
            File.WriteAllText(fourTrans, "Eksport\r\nNazwisko imię;Nr karty:;Data ur.;Data od;System pracy;Etat;Angaż;Status;Stawka zaszeregowania Francja\r\n" +
                "Wiśniewski Łukasz;PL00000123456789;1985-03-04;2024-01-01;Podstawowy;1/1;Miesięczny;Aktywny;138M\r\n", Encoding.GetEncoding(1250));
            // The import reports through a callback that may arrive on another thread. The event
            // plus a 60-second wait keeps the test from ending or hanging before it does.
            var done = new ManualResetEvent(false);
            var result = "";
            // The callback arguments are formatted as "ok added all", so "True 1 1" means success
            // with one driver added out of one.
            new FourTransDriversImportService(_unitOfWorkFactory).ImportDriversFromFile(fourTrans, null, (ok, added, all) => { result = $"{ok} {added} {all}"; done.Set(); });
            Assert.True(done.WaitOne(60000));
            Assert.Equal("True 1 1", result);

            var obvora = Path.Combine(_folder, "obvora.csv");
            // One Driver row and one Card row. The Card row's second field repeats the Driver
            // row's 7.
            File.WriteAllText(obvora, "Driver;7;True;Kowal;Jan;C1;E1;80010112345;2020-01-01;LIC1;2030-01-01;600700800;a@b.pl;ul. C 3;Gdańsk;80-001;Polska;1980-01-01;Polska;Gdańsk;;;;;;;;;;;Male;Polska;Grupa A\r\n" +
                "Card;7;PL00000111122223;0;2020-01-01;2030-01-01;2026-12-01;Unknown;2020-01-01;1980-01-01;2026-11-30;False;10;8;JAN;KOWAL;40\r\n", Encoding.GetEncoding(1250));
            var import = new ObvoRaDriversImportService(_unitOfWorkFactory);
            import.ImportDriversFromFile(obvora, x => { });
            Assert.Equal(1, import.ImportedDrivers);
            using (var unitOfWork = _databases.Open())
            {
                var drivers = unitOfWork.Drivers.GetAll().ToList();
                var lukasz = drivers.Single(d => d.Surname == "Wiśniewski");
                Assert.Equal("Łukasz", lukasz.Name);
                var contract = unitOfWork.DriversContracts.GetAll().Single(c => c.DriverEntityId == lukasz.DriverEntityId);
                // The "138M" rate in the file maps to this qualification, and "Miesięczny" maps to
                // the monthly settlement below.
                Assert.Equal(DriverContractEntity.FranceDriverQualificationsType.VehiclesAbove19, contract.DriverQualifications);
                Assert.Equal(DriverContractEntity.SettlementType.Month, contract.Settlement);
                Assert.Contains(drivers, d => d.Surname == "Kowal" && d.Name == "Jan" && d.CountryId == _databases.Poland.CountryDictionaryEntityId);

            }

            // Odometer readings of the imported card: a vehicle use read from the card and one from a chart.
            int cardId;
            using (var unitOfWork = _unitOfWorkFactory.CreateNewConnection())
            {
                // StartsWith is used because the stored card number may carry characters after the
                // number given in the file.
                var card = unitOfWork.DriverCards.GetAll().Single(c => c.CardNumber.StartsWith("PL00000111122223"));
                // The second use starts at the first use's end reading, 1420, and covers 280 km
                // (1700 − 1420), matching its chart distance.
                unitOfWork.VehiclesUsed.Add(new VehiclesUsedEntity { DriverCardEntityId = card.DriverCardEntityId, StartTime = new DateTime(2026, 5, 4, 6, 0, 0), EndTime = new DateTime(2026, 5, 4, 14, 0, 0),
                    OdometerBegin = 1000, OdometerEnd = 1420, Source = (int)VehiclesUsedSource.Card, CreatedBy = "tester", ModifiedBy = "tester" });
                unitOfWork.VehiclesUsed.Add(new VehiclesUsedEntity { DriverCardEntityId = card.DriverCardEntityId, StartTime = new DateTime(2026, 5, 5, 6, 0, 0), EndTime = new DateTime(2026, 5, 5, 12, 0, 0),
                    OdometerBegin = 1420, OdometerEnd = 1700, DistanceFromTachographChart = 280, Source = (int)VehiclesUsedSource.TachographChartInLocal, CreatedBy = "tester", ModifiedBy = "tester" });
                unitOfWork.Commit();
                cardId = card.DriverCardEntityId;
            }
            // The date range covers both days, so both uses are returned in start order with their
            // sources.
            var values = new ObvoRa.DataModel.Models.OdometerValues.OdometerValuesModel(_unitOfWorkFactory).GetOdomerterValues(new System.Collections.Generic.List<int> { cardId }, new DateTime(2026, 5, 4), new DateTime(2026, 5, 5));
            Assert.Equal(new[] { "1000-1420 Card", "1420-1700 TachographChart" }, values.Select(v => $"{v.BeginValue}-{v.EndValue} {v.Source}"));

            // Records older than 2026 go; the open-ended contract and the driver stay, and the deletion is logged.
            _modelCreator.Create<DefaultRootDirectoryStorageConfiguration, ConfigurationName>().Value = _folder;
            Driver imported;
            // The driver is loaded through DriverStorage as a model object, which is the form
            // ArchiveService takes.
            using (var unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true)) imported = new ObvoRa.DataModel.Storage.DriverStorage(unitOfWork).LoadAll(false).Single(d => d.Surname == "Wiśniewski");
            // The deletion must call the violation updater exactly once for this driver, which the
            // next assertion checks.
            new ArchiveService(_unitOfWorkFactory, this, _modelCreator, this).DeleteOldRecords(imported, new DateTime(2026, 1, 1));
            Assert.Equal(new[] { imported.DriverId.Value }, _updatedViolations);
            // Exactly one contract remains for the driver after the deletion.
            using (var unitOfWork = _databases.Open()) Assert.Single(unitOfWork.DriversContracts.GetAll().Where(c => c.DriverEntityId == imported.DriverId.Value));
            // The log file is found by the "RodoLog" fragment anywhere under the storage root set
            // above, and read in the same code page the log text uses.
            Assert.Contains("Usuwanie danych kierowcy Wiśniewski Łukasz wcześniejszych niż 2026-01-01", File.ReadAllText(Directory.GetFiles(_folder, "*", SearchOption.AllDirectories).Single(x => x.Contains("RodoLog")), Encoding.GetEncoding(1250)));
        }

        /// <summary>
        /// Records the id of each driver passed to Update, in call order, for the archive test to
        /// compare.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _updatedViolations = new System.Collections.Generic.List<int>();
        void ObvoRa.DataModel.Violation.IViolationUpdater.Update(Driver driver, bool onActivitiesChanged, bool refreshActivities, IUnitOfWork unitOfWork) => _updatedViolations.Add(driver.DriverId.Value);
        string ILoggedUserContext.GetLoggedUserLogin() => "tester";
        void ILoggedUserService.LogUser(User loggedUser, CompanyConfiguration company) { }
        void ILoggedUserService.LogUser(User loggedUser, CompanyConfiguration company, int? forcedLicense) { }
        User ILoggedUserService.GetLoggedUser() => new User { Login = "tester" };
        /// <summary>
        /// No company configuration is offered; callers in these jobs get null.
        /// </summary>
        CompanyConfiguration ILoggedUserService.GetCompany() => null;
        void ILoggedUserService.RefreshCompany(CompanyConfiguration company) { }
        int? ILoggedUserService.GetForcedLicense() => null;
        /// <summary>
        /// Every check for admin rights passes.
        /// </summary>
        bool ILoggedUserService.IsUserAdmin() => true;
        int IApplicationInfo.KeyNumber => 0;
        int IApplicationInfo.LicenseNumber => 0;
        string IApplicationInfo.LicenseType => "";
        /// <summary>
        /// The application reports the fixture's company database and name, so jobs that read them
        /// use the same database the tests check.
        /// </summary>
        string IApplicationInfo.Database => _databases.CompanyDatabase;
        string IApplicationInfo.CompanyName => _databases.CompanyName;
        bool IApplicationInfo.IsWebSupport => false;
        DateTime IApplicationInfo.ExpirationDate => DateTime.MinValue;
        DateTime IApplicationInfo.LockDate => DateTime.MinValue;
        /// <summary>
        /// Settable auto-properties, so jobs may change these flags without throwing.
        /// </summary>
        bool IApplicationInfo.IsLocked { get; set; }
        bool IApplicationInfo.IsLicenseOutOfDate { get; set; }
    }
}
