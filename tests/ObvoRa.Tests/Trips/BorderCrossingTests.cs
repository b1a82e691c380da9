/*
 * Tests border crossings and trip periods on the DataAccess fixture through TripsWorld. It covers
 * merging imported GPS border rows, turning TMS orders of a trip into cabotage, export, transit
 * and empty periods, and transit flags when France does or does not include cabotage. It also
 * covers importing crossings from a local HttpListener standing in for TMS Nawigator, and
 * generating a trip whose countries come from GPS rows. The database is shared, so each test
 * creates its own vehicle or driver and queries only that one's rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Gps;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Storage;
using ObvoRa.Tests.DataAccess;
using Unity;
using Xunit;

namespace ObvoRa.Tests.Trips
{
    [Collection("DataAccess")]
    public class BorderCrossingTests : IClassFixture<DatabaseFixture>
    {
        private readonly TripsWorld _world;

        public BorderCrossingTests(DatabaseFixture databases)
        {
            _world = new TripsWorld(databases);
        }

        /// <summary>
        /// The vehicle is committed so that VehicleId has a value, which later GPS rows and queries
        /// key on; each caller passes its own registration.
        /// </summary>
        private Vehicle NewVehicle(string registration)
        {
            var vehicle = new Vehicle { IsActive = true, VehicleIdentifications = new System.Collections.ObjectModel.ObservableCollection<VehicleIdentification> { new VehicleIdentification { RegistrationNumber = new VehicleRegistrationNumber(registration, registration), RegistrationCountryCode = 40 } } };
            using (var unitOfWork = _world.Factory.CreateNewConnection())
            {
                new VehicleStorage(unitOfWork).Add(vehicle);
                unitOfWork.Commit();
            }
            return vehicle;
        }

        /// <summary>
        /// Dates are local June 2023 times. Item converts them to UTC, and the assertions convert
        /// back with ToLocalTime, so the expected hours read the same in any zone.
        /// </summary>
        private static DateTime At(int day, int hour) => new DateTime(2023, 6, day, hour, 0, 0);

        [Fact]
        public void ImportedBorderCrossingsJoinTheVehiclesLastStoredCountry()
        {
            var vehicle = NewVehicle("PO12345");
            // Returns the storage's messages with the number of added rows appended as the last
            // element.
            List<string> Import(params (string Country, DateTime Arrive, DateTime Leave)[] rows)
            {
                using (var unitOfWork = _world.Factory.CreateNewConnection())
                {
                    var messages = new GpsDataStorage(unitOfWork).AddOrUpdatePrevious(rows.Select(x => new GpsData(x.Arrive, x.Leave, vehicle, x.Country)).ToList(), out var added);
                    unitOfWork.Commit();
                    messages.Add(added.ToString());
                    return messages;
                }
            }

            // Four rows, but the two consecutive DE rows are joined, so only 3 rows are added.
            var first = Import(("PL", At(5, 6), At(5, 12)), ("DE", At(5, 12), At(5, 20)), ("DE", At(5, 20), At(6, 12)), ("FR", At(6, 12), At(7, 8)));
            // The FR row arrives at the same 6 June 12:00 as the stored FR row, so that row's
            // leave date moves from 7 June 08:00 to 8 June 06:00. Only the DE row is added, giving
            // "1".
            var second = Import(("FR", At(6, 12), At(8, 6)), ("DE", At(8, 6), At(8, 18)));

            // Two Germany rows in a row are joined; the next import's France row extends the stored one instead of adding a row.
            Assert.Equal(new[] { "Łączenie rekordów przekroczenia granic dla pojazdu PO12345, kraj: DE, data 05-06-2023 20:00 -> 06-06-2023 12:00.", "3" }, first);
            Assert.Equal(new[] { "Aktualizacja daty przekroczenia granic dla pojazdu PO12345, kraj: FR, data 07-06-2023 08:00 -> 08-06-2023 06:00.", "1" }, second);
            using (var unitOfWork = _world.Factory.CreateNewConnection(false))
            {
                // After both imports, the joined DE row leaves at 6 June 12:00, and only the
                // latest row, DE leaving 8 June 18:00, is in progress.
                Assert.Equal(new[] { "PL 05 12:00 False", "DE 06 12:00 False", "FR 08 06:00 False", "DE 08 18:00 True" },
                    new GpsDataStorage(unitOfWork).LoadByVehicle(vehicle.VehicleId.Value, At(1, 0), At(30, 0)).Select(g => $"{g.Country} {g.LeaveDate:dd HH:mm} {g.InProgress}"));
            }
        }
    
        /// <summary>
        /// TmsRouteType.Undefined is the default for plain border and begin or finish rows; loading
        /// and unloading rows pass the order's type and document number.
        /// </summary>
        private TripItem Item(int day, int hour, TripEventEnum tripEvent, int nationId, string doc = null, TmsRouteType type = TmsRouteType.Undefined)
        {
            var item = new TripItem { EventDate = At(day, hour).ToUniversalTime(), TripEvent = tripEvent, DestinationCountry = _world.Country(nationId), DocNumber = doc };
            item.UpdateTmsType(type);
            return item;
        }

        [Fact]
        public void TmsOrdersOfATripBecomeCabotageAndTransitPeriods()
        {
            // The expected country names show nation 40 as Poland, 13 as Germany and 17 as France.
            // The trip goes Poland, Germany, then France for the cabotage K1, and back through
            // Germany to Poland.
            var items = new List<TripItem>
            {
                Item(5, 6, TripEventEnum.Begin, 40), Item(5, 12, TripEventEnum.ChangeCountry, 13), Item(6, 12, TripEventEnum.ChangeCountry, 17),
                Item(6, 14, TripEventEnum.Loading, 17, "K1", TmsRouteType.Cabotage), Item(7, 10, TripEventEnum.Unloading, 17, "K1", TmsRouteType.Cabotage),
                Item(8, 6, TripEventEnum.ChangeCountry, 13), Item(8, 18, TripEventEnum.ChangeCountry, 40), Item(8, 22, TripEventEnum.Finish, 40),
            };
            // The cabotage in France, the empty run to its loading, transits through Germany and Poland, the bilateral empty run home.
            Assert.Equal(new[] { "Cabotage K1 06 14 07 10 Francja", "Transit  05 12 06 12 Niemcy", "Transit  08 06 08 18 Niemcy", "CabotageEmpty K1 06 12 06 14 ", "PolishTransit  05 06 05 12 Polska", "BilateralEmpty  07 10 08 22 " },
                new TmsDataGenerator().GetTmsData(items).Select(t => $"{t.Type} {t.Identifier} {t.DisplayedLoadingDate?.ToLocalTime():dd HH} {t.DisplayedUnloadingDate?.ToLocalTime():dd HH} {t.LoadingCountry ?? t.TransitCountry}"));
        }
    
        [Fact]
        public void ExportOrderFromTheTmsIsNotTakenForACrossTrade()
        {
            // The export E1 loads and unloads in Germany, with a stay in Poland from 6 June 06:00
            // to 12:00 between the two.
            var items = new List<TripItem>
            {
                Item(5, 6, TripEventEnum.Begin, 40), Item(5, 12, TripEventEnum.ChangeCountry, 13), Item(5, 14, TripEventEnum.Loading, 13, "E1", TmsRouteType.Export),
                Item(6, 6, TripEventEnum.ChangeCountry, 40), Item(6, 12, TripEventEnum.ChangeCountry, 13), Item(7, 6, TripEventEnum.Unloading, 13, "E1", TmsRouteType.Export),
                Item(7, 12, TripEventEnum.ChangeCountry, 40), Item(7, 16, TripEventEnum.Finish, 40),
            };
            // Unlike a cross-trade, the export gets no empty run to its loading, and the stay in Poland during it stays a Polish period.
            Assert.Equal(new[] { "Export E1 05 14 07 06 Niemcy", "PolishTransit  05 06 05 12 Polska", "PolishTransit  06 06 06 12 Polska", "BilateralEmpty  07 06 07 16 " },
                new TmsDataGenerator().GetTmsData(items).Select(t => $"{t.Type} {t.Identifier} {t.DisplayedLoadingDate?.ToLocalTime():dd HH} {t.DisplayedUnloadingDate?.ToLocalTime():dd HH} {t.LoadingCountry ?? t.TransitCountry}"));
        }

        [Fact]
        public void CabotageInFranceClearsTheTransitFlagUnlessFranceExcludesCabotage()
        {
            // The euro rate is stored for 2 June, the date the trip uses as ExchangeRateDate.
            _world.AddEuroRate(new DateTime(2023, 6, 2), 4.3m);
            var trip = new Trip { Driver = _world.NewDriver("Kabotażowy"), ExchangeRateDate = new DateTime(2023, 6, 2), CalculationDate = new DateTime(2023, 6, 2), TripItems = new Caliburn.Micro.BindableCollection<TripItem>
            {
                Item(5, 6, TripEventEnum.Begin, 40), Item(5, 12, TripEventEnum.ChangeCountry, 13), Item(6, 12, TripEventEnum.ChangeCountry, 17),
                Item(6, 14, TripEventEnum.Loading, 17, "K1"), Item(7, 10, TripEventEnum.Unloading, 17, "K1"),
                Item(8, 6, TripEventEnum.ChangeCountry, 13), Item(8, 18, TripEventEnum.ChangeCountry, 40), Item(8, 22, TripEventEnum.Finish, 40),
            } };
            var refresher = new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places);
            refresher.RefreshTrip(trip);
            // Opened and saved again as the trip window does: the loader gives the order its route type.
            refresher.RefreshTrip(new TripLoader(_world.Factory).LoadTripData(trip.Id));
            // A local function, so the second assertion reads the changes again after the France
            // configuration has been committed.
            List<string> Changes() => new TripCountryChangesFinder(_world.Factory, _world.Models).FindAllCountryChangesWithMinimalConfigurationInRange(trip.Driver, new DateTime(2023, 6, 1), new DateTime(2023, 6, 30))
                .Select(x => $"{x.ChangeTime.ToLocalTime():dd HH} {x.Country.Code} {x.IsTransit}").ToList();

            // France is no transit from the empty run to the loading until the unloading.
            Assert.Equal(new[] { "05 06 PL True", "05 12 DE True", "06 12 FR False", "07 10 FR True", "08 06 DE True", "08 18 PL True" }, Changes());
            using (var unitOfWork = _world.Factory.CreateNewConnection())
            {
                var storage = new MinimalCountryRateConfigurationStorage(unitOfWork);
                var france = storage.LoadFranceRatesConfiguration();
                // With cabotage excluded for France, the assertion below expects no change at 7
                // June 10:00. The whole stay from 6 June 12:00 is then a single transit entry.
                france.IncludeCabotage = false;
                storage.Update(france);
                unitOfWork.Commit();
            }
            Assert.Equal(new[] { "05 06 PL True", "05 12 DE True", "06 12 FR True", "08 06 DE True", "08 18 PL True" }, Changes());
        }

        [Fact]
        public void BordersFromTmsNawigatorAreImportedAsGpsData()
        {
            var vehicle = NewVehicle("PO54321");
            var listener = new System.Net.HttpListener();
            // A random port between 20000 and 40000; the listener prefix and the configured
            // service address use the same URL.
            var url = $"http://127.0.0.1:{new Random().Next(20000, 40000)}/borders/";
            listener.Prefixes.Add(url);
            listener.Start();
            string request = null;
            // Only one BeginGetContext is made, so the listener answers only the first request.
            // The body is stored before the answer is written, so it is set by the time
            // GetVehicleBorders has its response.
            listener.BeginGetContext(result =>
            {
                var context = listener.EndGetContext(result);
                request = new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();
                // Two crossings: PL to DE marked as transit, and DE to FR marked as not transit.
                // These flags appear as IsTransit in the stored rows.
                var answer = System.Text.Encoding.UTF8.GetBytes("[{\"BorderCrossingCounter\":7,\"BorderCrossingDate\":\"2023.06.05 12:00:00\",\"CountryFrom\":\"PL\",\"CountryTo\":\"DE\",\"Transit\":true}," +
                    "{\"BorderCrossingCounter\":8,\"BorderCrossingDate\":\"2023.06.06 12:00:00\",\"CountryFrom\":\"DE\",\"CountryTo\":\"FR\",\"Transit\":false}]");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }, null);
            _world.Models.Create<ObvoRa.DataModel.Configurations.TmsNavigatorServiceAddressConfiguration>().Value = url;
            var service = new ObvoRa.DataModel.TmsNawigator.TmsNawigatorService(_world.Models, _world.Container.Resolve<ObvoRa.DataModel.Interfaces.ILoggedUserService>(), _world.Factory);

            var borders = service.GetVehicleBorders(vehicle, At(5, 0), At(7, 0), true);
            listener.Stop();
            // The request carries the vehicle id and both dates in yyyy.MM.dd HH:mm:ss format.
            Assert.Equal("{\"IdVehicle\":\"" + vehicle.VehicleId.Value + "\",\"DateFrom\":\"2023.06.05 00:00:00\",\"DateTo\":\"2023.06.07 00:00:00\",\"IdCompany\":\"Transport Testowy\"}", request);
            service.Save(new System.Collections.ObjectModel.ObservableCollection<ObvoRa.DataModel.Models.TmsNawigator.LoadedVehicleBorders> { new ObvoRa.DataModel.Models.TmsNawigator.LoadedVehicleBorders { Vehicle = vehicle, Borders = borders, ImportDate = At(7, 0) } });
            using (var unitOfWork = _world.Factory.CreateNewConnection(false))
            {
                // Each crossing lasts until the next one; the last is still in progress.
                Assert.Equal(new[] { "Niemcy 05 12 06 12 True False True", "Francja 06 12  False True True" },
                    new GpsDataStorage(unitOfWork).LoadByVehicle(vehicle.VehicleId.Value, At(1, 0), At(30, 0)).Select(g => $"{g.Country} {g.ArriveDate:dd HH} {g.LeaveDate:dd HH} {g.IsTransit} {g.InProgress} {g.IsMinimalWages}"));
            }
        }
    
        [Fact]
        public void TripGeneratedWithGpsAsCountrySourceCrossesTheGpsBorders()
        {
            // A driver with a name of its own, so the GPS rows and the generated trip belong only
            // to this test.
            var driver = _world.NewDriver("Gpsowy");
            DateTime Utc(int day, int hour) => new DateTime(2023, 6, day, hour, 0, 0, DateTimeKind.Utc);
            // Activities are given in UTC and cover 5 June 06:00 to 8 June 22:00 without a break.
            _world.AddActivities(driver, (Utc(5, 6), Utc(6, 12), 3, 0, false), (Utc(6, 12), Utc(8, 22), 3, 0, false));
            using (var unitOfWork = _world.Factory.CreateNewConnection())
            {
                // Polish local times, as the GPS import stores them.
                new GpsDataStorage(unitOfWork).AddOrUpdate(new List<GpsData> { new GpsData(At(5, 14), At(6, 14), driver, "Niemcy"), new GpsData(At(6, 14), At(8, 8), driver, "Francja"), new GpsData(At(8, 8), At(8, 20), driver, "Niemcy"), new GpsData(At(8, 20), At(9, 0), driver, "Polska") });
                unitOfWork.Commit();
            }
            // The generator takes countries from GPS only after this setting is stored; it runs
            // after the GPS rows are committed.
            _world.Models.Create<ObvoRa.DataModel.Configurations.GeneratedTripCountrySourceConfiguration>().Value = ObvoRa.DataModel.Configurations.GeneratedTripCountrySourceType.FromGps;

            var items = new ObvoRa.DataModel.Trips.GroupTrips.MobilityPackageTripGenerator(_world.Factory, _world.Models, _world.Activities, _world.Places).Run(new DateTime(2023, 6, 1), driver, false);
            // With the local zone at UTC+2 in June, as these values assume, the GPS arrival at
            // 14:00 local on 5 June becomes 12:00 UTC. The same two-hour shift turns 1 June 00:00
            // into the Begin at 31 May 22:00.
            Assert.Equal(new[] { "Begin 05-31 22 PL", "ChangeCountry 06-05 12 DE", "ChangeCountry 06-06 12 FR", "ChangeCountry 06-08 06 DE", "ChangeCountry 06-08 18 PL", "Finish 06-30 21 PL" },
                items.Select(x => $"{x.TripEvent} {x.EventDate:MM-dd HH} {x.DestinationCountry.Code}"));
        }
    }
}
