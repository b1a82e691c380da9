/*
 * Builds driver card and vehicle unit downloads with CardFileBuilder, writes them to the temp
 * folder and runs them through AsynchronousFileLoader and the driver and vehicle savers, then
 * reads the database back to check cards, activities, places and vehicles used. The constructor
 * fills a fresh Unity container, publishes it through the static UnityContainerHelper.Container
 * and seeds two countries when no homeland exists. LoadAndSave collects the loader's read statuses
 * and feeds each loaded driver or vehicle into two load models that point at each other. It then
 * commits both models through savers in one unit of work, so the asserts run against saved data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataModel.Activities;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Models.CardReading;
using ObvoRa.DataModel.Models.CardReading.Interfaces;
using ObvoRa.DataModel.Storage;
using ObvoRa.DataModel.Violation;
using ObvoRa.Tests.DataAccess;
using Unity;
using Unity.Lifetime;
using Xunit;
using static ObvoRa.Tests.CardFiles.CardFileBuilder;

namespace ObvoRa.Tests.CardFiles
{
    /// <summary>
    /// Download files read through AsynchronousFileLoader and saved as ObvoRa.TransicsDataCollectorService's FileLoader
    /// and LoadedDataSaveHelper save them, on the database stand-in.
    /// </summary>
    [Collection("DataAccess")]
    public class CardFileLoadTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Reference day for every built record: the working day, vehicle use, places and the
        /// specific conditions are all hours after it, and the second activity day is the next day.
        /// </summary>
        public static readonly DateTime Day = new DateTime(2024, 3, 4);
        /// <summary>
        /// A new container per test instance, which replaces the static helper's container; the
        /// DataAccess collection keeps xUnit from running these tests in parallel, so only one
        /// container is in place at a time.
        /// </summary>
        private readonly IUnityContainer _container = new UnityContainer();
        private readonly IUnitOfWorkFactory _factory;

        public CardFileLoadTests(DatabaseFixture databases)
        {
            UnityContainerHelper.Container = _container;
            _container.RegisterInstance<IObvoRaContextFactory>(databases.Company);
            _container.RegisterInstance<IAdministrationTachoContextFactory>(databases.Administration);
            // ContainerControlledLifetimeManager makes each of these one instance per container,
            // so everything resolved here shares the same model creator, loaders and violation
            // classes.
            _container.RegisterType<IModelCreator, ModelCreatorImpl>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IUnitOfWorkFactory, UnitOfWorkFactory>(new ContainerControlledLifetimeManager());
            _container.RegisterType<ICountryHelper, CountryHelper>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IMergedActivitiesSaver, MergedActivitiesSaver>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IVehicleActivitiesLoader, VehicleActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IActivitiesLoader, ActivitiesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IDriverPlacesLoader, DriverPlacesLoader>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IViolationCalculator, ViolationCalculator>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IViolationUpdater, ViolationUpdater>(new ContainerControlledLifetimeManager());
            // Resolved only after all registrations, because the factory may need any of them.
            _factory = _container.Resolve<IUnitOfWorkFactory>();
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                // DatabaseFixture is shared by the class, so the constructor runs once per test on
                // the same database; the homeland check stops the countries from being added
                // again.
                if (!unitOfWork.CountriesEntries.Find(x => x.Homeland).Any())
                {
                    var euro = new CurrencyDictionaryEntity { CurrencyCode = "EUR", CurrencyName = "euro", IsExchangeable = true };
                    // Nation ids 40 and 13 equal the nation bytes 0x28 and 0x0D that the built
                    // place records carry, which the driver test expects back as NationCode.
                    unitOfWork.CountriesEntries.Add(new CountryDictionaryEntity { CountryName = "Polska", CountryCode = "PL", NationId = 40, Homeland = true, Currency = new CurrencyDictionaryEntity { CurrencyCode = "PLN", CurrencyName = "złoty" } });
                    unitOfWork.CountriesEntries.Add(new CountryDictionaryEntity { CountryName = "Niemcy", CountryCode = "D", NationId = 13, Currency = euro });
                    unitOfWork.Commit();
                }
            }
        }

        private static byte[] Time(DateTime time)
        {
            // Whole seconds since the Unix epoch, written as four big-endian bytes. For example,
            // 3600 seconds is 0x00000E10, giving 00 00 0E 10.
            var seconds = (uint)(time - new DateTime(1970, 1, 1)).TotalSeconds;
            return new[] { (byte)(seconds >> 24), (byte)(seconds >> 16), (byte)(seconds >> 8), (byte)seconds };
        }

        /// <summary>
        /// VehicleRegistrationIdentification: nation 0x28, code page 1, then the number
        /// space-padded to 13 ASCII bytes, 15 bytes in all.
        /// </summary>
        private static byte[] Registration(string number) => Concat(new byte[] { 0x28, 1 }, System.Text.Encoding.ASCII.GetBytes(number.PadRight(13)));

        /// <summary>
        /// Every slot filled: the product's bulk insert (SqlBulkCopy without CheckConstraints) lets
        /// empty slots through with vehicle 0, the stand-in's inserts check the foreign key.
        /// </summary>
        private static byte[] EventRecords(int type, int count) => Concat(Enumerable.Range(0, count).Select(i =>
            Concat(new[] { (byte)type }, Time(Day.AddHours(9).AddMinutes(i)), Time(Day.AddHours(9.5).AddMinutes(i)), Registration("WX12345"))).ToArray());

        /// <summary>
        /// A driver card download of one working day in WX12345 (Warsaw to Berlin): rest, work,
        /// driving, break, driving, work, rest; an event, a fault and an out of scope period.
        /// The second generation file adds the 2nd generation application with GNSS places.
        /// Other activity changes may be given instead.
        /// </summary>
        public static byte[] DriverCardFile(string cardNumber, string surname, bool secondGeneration, params ushort[] changes)
        {
            // The 143-byte identification from the builder; the writes below overwrite fixed
            // offsets in it.
            var identification = Identification(cardNumber, surname);
            // Issue date, validity begin and expiry start at offset 53, which is 1 nation byte
            // plus 16 card number bytes plus 36 authority name bytes.
            Concat(Time(Day.AddYears(-1)), Time(Day.AddYears(-1)), Time(Day.AddYears(4))).CopyTo(identification, 53);
            // Holder first names field at offset 101: code page 1 followed by three ASCII letters,
            // the rest still zero.
            Concat(new byte[] { 1, 0x4A, 0x41, 0x4E }).CopyTo(identification, 101);
            // Birth date as four BCD bytes at offset 137, the last six bytes of the block.
            new byte[] { 0x19, 0x80, 0x05, 0x15 }.CopyTo(identification, 137);
            // CardVehicleRecord of 31 bytes: odometer begin 0x0003E8 = 1000 and end 0x0005DC =
            // 1500, first and last use at 08:00 and 18:00, registration (15) and a 2-byte counter.
            var vehicle = Concat(new byte[] { 0, 0x03, 0xE8, 0, 0x05, 0xDC }, Time(Day.AddHours(8)), Time(Day.AddHours(18)), Registration("WX12345"), new byte[2]);
            // PlaceRecord of 10 bytes: entry time, entry type 0 (begin of the work period),
            // country 0x28, region 0, odometer 1000. The second record is type 1 (end), country
            // 0x0D, odometer 1500.
            var place = Concat(Time(Day.AddHours(8)), new byte[] { 0, 0x28, 0, 0, 0x03, 0xE8 });
            var place2 = Concat(Time(Day.AddHours(18)), new byte[] { 1, 0x0D, 0, 0, 0x05, 0xDC });
            // The application identification fixes the sizes of the blocks that follow: 6 events
            // and 12 faults per type give 36 and 24 records, activity length 0x15A8 = 5544 matches
            // DriverActivity, and 84 vehicle and 84 place records match 2 + 84×31 and 1 + 84×10
            // bytes. The default changes are rest at minute 0, work 480, driving 510, break 750,
            // driving 795, work 1020 and rest 1080. The 0522 body holds out of scope begin (1) at
            // 19:00 and end (2) at 20:00 in 5-byte records.
            var file = Concat(FirstGenHeader(), Signed(0x0501, 0, new byte[] { 1, 0, 0, 6, 12, 0x15, 0xA8, 0, 84, 84 }),
                Signed(0x0502, 0, EventRecords(0x07, 36)),
                Signed(0x0503, 0, EventRecords(0x31, 24)),
                Signed(0x0504, 0, changes.Length > 0 ? DriverActivity(Day, changes) : DriverActivity(Day, 0x0000, 0x1000 | 480, 0x1800 | 510, 750, 0x1800 | 795, 0x1000 | 1020, 1080)),
                Signed(0x0505, 0, Concat(new byte[] { 0, 0 }, vehicle, new byte[83 * 31])),
                Signed(0x0506, 0, Concat(new byte[] { 1 }, place, place2, new byte[82 * 10])),
                Signed(0x0520, 0, identification),
                Signed(0x0522, 0, Concat(Time(Day.AddHours(19)), new byte[] { 1 }, Time(Day.AddHours(20)), new byte[] { 2 }, new byte[54 * 5])));
            if (!secondGeneration)
            {
                return file;
            }
            // GNSS place record: time 08:00, accuracy byte 1, then three-byte latitude and
            // longitude.
            var gnss = Concat(Time(Day.AddHours(8)), new byte[] { 1 }, new byte[] { 0x00, 0x4E, 0x3B, 0x00, 0x1F, 0xC4 });
            // Type 2 makes Signed use the EC card key. Second generation place records are 21
            // bytes, a 10-byte place plus an 11-byte GNSS part, so the body is a 2-byte pointer,
            // place + gnss, place2 + 11 zero bytes and 82 empty records, 84 in all.
            return Concat(file, SecondGenCertificates(), Signed(0x0501, 2, new byte[17]), Signed(0x0520, 2, identification),
                Signed(0x0506, 2, Concat(new byte[] { 0, 1 }, place, gnss, place2, new byte[11], new byte[82 * 21])));
        }

        /// <summary>
        /// A vehicle unit download: the overview and one day's activities (TREP 02) of a driver
        /// card inserted 07:50-18:10, with its begin and end places, signed by the VU.
        /// </summary>
        public static byte[] VehicleUnitFile(string registration, string cardNumber, string surname)
        {
            // FullCardNumber: card type 1, nation 0x28 and the 16 ASCII card number bytes, with no
            // padding, so the caller must pass exactly 16 characters.
            var card = Concat(new byte[] { 1, 0x28 }, System.Text.Encoding.ASCII.GetBytes(cardNumber));
            // Holder name: code page and 35 bytes of surname, then code page and 35 bytes of first
            // names.
            var name = Concat(new byte[] { 1 }, System.Text.Encoding.ASCII.GetBytes(surname.PadRight(35)), new byte[] { 1 }, System.Text.Encoding.ASCII.GetBytes("JAN".PadRight(35)));
            // VuCardIWRecord: name, card, expiry, insertion at 07:50 with odometer 1000 and slot
            // byte 0, withdrawal at 18:10 with odometer 1500, an empty previous vehicle
            // (registration 15 bytes, time 4 bytes) and the manual input flag 0.
            var insertion = Concat(name, card, Time(Day.AddYears(4)), Time(Day.AddHours(7).AddMinutes(50)), new byte[] { 0, 0x03, 0xE8, 0 },
                Time(Day.AddHours(18).AddMinutes(10)), new byte[] { 0, 0x05, 0xDC }, new byte[15], new byte[4], new byte[] { 0 });
            // The same seven changes as the driver card's default day, so both downloads describe
            // one working day.
            var changes = new ushort[] { 0x0000, 0x1000 | 480, 0x1800 | 510, 750, 0x1800 | 795, 0x1000 | 1020, 1080 };
            // Day activities: date, odometer at midnight 1000, one insertion record, the change
            // count as two bytes (only the low byte is set) with the changes, two place records
            // each led by the card, and a two-byte zero count of specific conditions.
            var data = Concat(Time(Day), new byte[] { 0, 0x03, 0xE8 }, new byte[] { 0, 1 }, insertion,
                new byte[] { 0, (byte)changes.Length }, Concat(changes.Select(c => new[] { (byte)(c >> 8), (byte)c }).ToArray()),
                new byte[] { 2 }, card, Time(Day.AddHours(8)), new byte[] { 0, 0x28, 0, 0, 0x03, 0xE8 }, card, Time(Day.AddHours(18)), new byte[] { 1, 0x0D, 0, 0, 0x05, 0xDC },
                new byte[] { 0, 0 });
            // The VU signature covers only the data, not the 76 02 header.
            return Concat(VehicleOverview(registration), new byte[] { 0x76, 0x02 }, data, RsaSign(data));
        }

        /// <summary>
        /// Fixed names in the temp folder: a second write under the same name overwrites the first
        /// file.
        /// </summary>
        private static string Write(string name, byte[] content)
        {
            var path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>ObvoRa.TransicsDataCollectorService's FileLoader.Load after the copy to the store: read, then LoadedDataSaveHelper.SaveAndNotify's saving.</summary>
        private List<ReadFilesInfo.ReadFileStatus> LoadAndSave(params string[] files)
        {
            var statuses = new List<ReadFilesInfo.ReadFileStatus>();
            var driverLoadModel = new DriverLoadModel(_factory);
            var vehicleLoadModel = new VehicleLoadModel(_factory);
            var driverFiles = new CardFileLoadModel<DriverCardFile>();
            var vehicleFiles = new CardFileLoadModel<VehicleCardFile>();
            driverLoadModel.VehicleLoadModel = vehicleLoadModel;
            vehicleLoadModel.DriverLoadModel = driverLoadModel;
            var loader = new AsynchronousFileLoader(new VehicleSpeedLoader());
            // Every status the loader reports is kept; the tests check only that the last one is
            // End.
            loader.ReadFilesEvent += (sender, args) => statuses.Add(args.EventInfo.Status);
            loader.DriverLoadedEvent += (sender, args) =>
            {
                // Each loaded driver goes into the driver model both as the full DriverLarge and
                // as its driver, and its file information goes into the card file model handed to
                // DriverSaver below.
                driverLoadModel.SupplyModel(new List<DriverLarge> { args.Driver });
                driverLoadModel.Add(args.Driver.Driver);
                driverFiles.SupplyModel(args.FileInformation);
            };
            loader.VehicleLoadedEvent += (sender, args) =>
            {
                vehicleLoadModel.SupplyModel(new List<VehicleLarge> { args.Vehicle });
                vehicleLoadModel.Add(args.Vehicle.Vehicle);
                vehicleFiles.SupplyModel(args.FileInformation);
            };
            loader.Load(files.ToList(), null);

            // The savers get the container's shared model creator, violation updater and merged
            // activities saver, so they work on the same instances the loaders registered above
            // use.
            var modelCreator = _container.Resolve<IModelCreator>();
            var violationUpdater = _container.Resolve<IViolationUpdater>();
            var mergedActivitiesSaver = _container.Resolve<IMergedActivitiesSaver>();
            var driverSaver = new DriverSaver(modelCreator, _factory, violationUpdater, mergedActivitiesSaver) { DriverCardFileLoadModel = driverFiles };
            var vehicleSaver = new VehicleSaver(modelCreator, _factory, violationUpdater, mergedActivitiesSaver) { VehicleCardFileLoadModel = vehicleFiles };
            driverSaver.VehicleSaver = vehicleSaver;
            vehicleSaver.DriverSaver = driverSaver;
            // Both models commit inside this thread's connection, and one Commit follows, so the
            // driver and vehicle changes are written together.
            using (var unitOfWork = _factory.GetConnectionForCurrentThread(true))
            {
                // The refresh of violations that SaveAndNotify runs next is left out: the stand-in keeps
                // datetime2 to microseconds, so an open end (DateTime.MaxValue) comes back below it.
                driverLoadModel.CommitChanges(driverSaver, info => { }, false);
                vehicleLoadModel.CommitChanges(vehicleSaver, info => { }, false);
                unitOfWork.Commit();
            }
            return statuses;
        }

        [Theory]
        [InlineData("P0000012345678 0", false)]
        [InlineData("P0000087654321 0", true)]
        public void DriverCardFile_IsLoadedAndSavedWithItsActivitiesAndPlaces(string cardNumber, bool secondGeneration)
        {
            // The card numbers are 16 characters, the width of the identification field; only the
            // first 14 go into the file name.
            var path = Write("C_20240305_1200_J_KOWALSKI_" + cardNumber.Substring(0, 14) + ".ddd", DriverCardFile(cardNumber, "KOWALSKI", secondGeneration));

            Assert.Equal(ReadFilesInfo.ReadFileStatus.End, LoadAndSave(path).Last());

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                // Nation 40 matches the card's issuing nation byte 0x28.
                var card = new DriverCardNumber(cardNumber.Trim(), 40);
                // The two-day window covers the working day and the next day record that
                // DriverActivity adds.
                var saved = new DriverLargeStorage(unitOfWork).Load(new[] { card }, Day, Day.AddDays(2));
                Assert.Equal(cardNumber.Trim(), saved.Driver.DriverCards.Single().CardNumber.Value);
                // Eight equals the seven changes of the first day plus the single change of the
                // second day record.
                Assert.Equal(8, new DriverActivityStorage(unitOfWork).LoadActivities(saved.Driver).Count);
                // Ordered by start time, the 08:00 begin in country 40 comes before the 18:00 end
                // in country 13.
                Assert.Equal(new[] { 40, 13 }, saved.DriverPlaces.OrderBy(p => p.StartTime).Select(p => p.NationCode));
            }
        }

        [Fact]
        public void VehiclesUsedFromTheCard_OfTwoOverlappingDownloads_AreStoredOnce()
        {
            // Downloads of 5 and 6 March hold the same 08:00-18:00 vehicle record.
            var file = DriverCardFile("P0000077777777 0", "LIS", false);
            LoadAndSave(Write("C_20240305_1200_J_LIS_P0000077777777.ddd", file));
            // The same content under a second file name, so the vehicle record is saved a second
            // time.
            LoadAndSave(Write("C_20240306_1200_J_LIS_P0000077777777.ddd", file));

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                // StartsWith matches on the 14 leading characters, whatever follows them in the
                // stored number.
                Assert.Single(unitOfWork.VehiclesUsed.GetAll().Where(v => v.DriverCard.CardNumber.StartsWith("P0000077777777")));
            }
        }

        [Fact]
        public void VehicleUnitFile_IsLoadedAndSavedWithItsActivities()
        {
            var path = Write("V_20240305_1200_WX12345.ddd", VehicleUnitFile("WX12345", "P0000055555555 0", "NOWAK"));

            Assert.Equal(ReadFilesInfo.ReadFileStatus.End, LoadAndSave(path).Last());

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                var vehicle = new VehicleStorage(unitOfWork).LoadAll().Single(v => v.RegistrationNumber.Value == "WX12345");
                var activities = _container.Resolve<IVehicleActivitiesLoader>().LoadAllVehicleActivities(vehicle, false);
                // Seven non-NoData activities, one for each of the seven changes in the VU day.
                Assert.Equal(7, activities.Count(a => a.Type != ObvoRa.DataModel.Containers.DriverActivity.DriverActivity.ActivityTypes.NoData));
            }
        }
    }
}
