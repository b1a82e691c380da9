/*
 * Checks the allowance side of trips against a real company database. Each test creates its own
 * driver and trip through the shared TripsWorld, runs one trip service on it, and compares the
 * result as short formatted strings, mostly after reloading the trip through TripLoader. Most
 * tests start from SavedTrip, whose six items give 10 h in Poland, 36 h in Germany and 42 h in
 * France. So nearly every expected amount comes from those hours, the daily rates and the 4.30
 * PLN/EUR table it stores. Each test uses a different surname, so each one gets its own driver and
 * card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Trips;
using ObvoRa.DataModel.Trips;
using ObvoRa.DataModel.Trips.Allowance;
using ObvoRa.Tests.DataAccess;
using Unity;
using Xunit;

namespace ObvoRa.Tests.Trips
{
    [Collection("DataAccess")]
    public class TripAllowanceTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// A new world is built for each test instance; it seeds reference data only the first time
        /// a database is seen, and it wires the container the services below resolve from.
        /// </summary>
        private readonly TripsWorld _world;

        public TripAllowanceTests(DatabaseFixture databases)
        {
            _world = new TripsWorld(databases);
        }

        /// <summary>
        /// Every item gets the same city; only the date, the event and the country vary, and the
        /// country is looked up by nation id in the seeded dictionary.
        /// </summary>
        private TripItem Item(DateTime utc, TripEventEnum tripEvent, int nationId) =>
            new TripItem { EventDate = utc, TripEvent = tripEvent, DestinationCountry = _world.Country(nationId), CityName = "Poznań" };

        /// <summary>
        /// All times are UTC hours in June 2023; At(5, 6) is 5 June 06:00 UTC.
        /// </summary>
        private static DateTime At(int day, int hour) => new DateTime(2023, 6, day, hour, 0, 0, DateTimeKind.Utc);

        /// <summary>Poland -> Germany -> France -> Germany -> Poland, 5-8 June 2023, refreshed and saved as the trip window does.</summary>
        private Trip SavedTrip(string driver, bool alimonyDeduction = false)
        {
            // The table date lies before the trip, and the same day is stored as both rate date
            // and calculation date, so foreign amounts are converted at the 4.30 rate added here.
            var day = new DateTime(2023, 6, 2);
            _world.AddEuroRate(day, 4.3m);
            var trip = new Trip
            {
                Driver = _world.NewDriver(driver, alimonyDeduction),
                ExchangeRateDate = day,
                CalculationDate = day,
                TripItems = new BindableCollection<TripItem> { Item(At(5, 6), TripEventEnum.Begin, 40), Item(At(5, 12), TripEventEnum.ChangeCountry, 13), Item(At(6, 12), TripEventEnum.ChangeCountry, 17),
                    Item(At(8, 6), TripEventEnum.ChangeCountry, 13), Item(At(8, 18), TripEventEnum.ChangeCountry, 40), Item(At(8, 22), TripEventEnum.Finish, 40) }
            };

            // RefreshTrip builds the parts and stores the trip; the tests reload it later by the
            // Id this gives it.
            new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places).RefreshTrip(trip);
            return trip;
        }

        [Fact]
        public void RefreshTripSplitsPolandGermanyFranceTripIntoPartsWithAllowancesInPln()
        {
            var trip = SavedTrip("Podróżny");
            // Germany 24 h + 12 h = 1 1/2 days of 49 EUR, France 42 h = 2 days of 55 EUR, at 4.30 PLN/EUR; Poland 10 h = 1/2 of 45 PLN.
            var loaded = new TripLoader(_world.Factory).LoadTripData(trip.Id);
            // Ordering by PartDate keeps the comparison independent of the order the loader
            // returns parts in. Each string holds code, size, amount in the country's currency and
            // PLN value, e.g. 73.50 EUR x 4.30 = 316.05.
            Assert.Equal(new[] { "PL 1/2 22.50 22.50", "DE 1 1/2 73.50 316.05", "FR 2 110.00 473.00" },
                loaded.TripParts.OrderBy(x => x.PartDate).Select(x => $"{x.Country.Code} {x.PartSize} {x.Amount} {x.HomelandCurrencyRate}"));
            // 22.50 + 316.05 + 473.00 = 811.55 PLN.
            Assert.Equal(811.55m, loaded.TripPartsSum);
            // Only the foreign hours count, 36 + 42 = 78, not the 88 h from the begin at 5 June
            // 06:00 to the finish at 8 June 22:00.
            Assert.Equal(TimeSpan.FromHours(78), loaded.TimeLengthAway);
        }

        [Fact]
        public void CountryChangesOfSavedTripsAreFoundForMinimalWages()
        {
            var trip = SavedTrip("Graniczny");
            // The expected list holds one change per stored item except the finish, and the begin
            // appears as a change into Poland.
            var changes = new TripCountryChangesFinder(_world.Factory, _world.Models).FindAllCountryChangesWithMinimalConfigurationInRange(trip.Driver, new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            Assert.Equal(new[] { "05 06 PL", "05 12 DE", "06 12 FR", "08 06 DE", "08 18 PL" }, changes.Select(x => $"{x.ChangeTime:dd HH} {x.Country.Code}"));
        }
    
        [Fact]
        public void NightRestsAbroadBecomeAccommodationLumpSums()
        {
            var trip = SavedTrip("Nocujący");
            // Rest activities with nation 0 add no place, and the assertion expects each night in
            // the country of the last place entered before it: Germany for the 5th, France for the
            // 6th and 7th.
            _world.AddActivities(trip.Driver, (At(5, 6), At(5, 12), 3, 40, false), (At(5, 12), At(5, 18), 3, 13, false), (At(5, 18), At(6, 8), 0, 0, false), (At(6, 8), At(6, 20), 3, 17, false),
                (At(6, 20), At(7, 8), 0, 0, false), (At(7, 8), At(7, 20), 3, 17, false), (At(7, 20), At(8, 6), 0, 0, false), (At(8, 6), At(8, 18), 3, 13, false), (At(8, 18), At(8, 22), 3, 40, false));
            new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places).RefreshTripAccommodations(trip);
            // A quarter of the country's accommodation limit (Germany 150 EUR, France 180 EUR) per night, at 4.30 PLN/EUR.
            Assert.Equal(new[] { "05 DE 37.50 161.25", "06 FR 45.00 193.50", "07 FR 45.00 193.50" }, trip.TripAccommodations.Select(x => $"{x.Date:dd} {x.Country.Code} {x.Amount} {x.AmountPLN}"));
            // 161.25 + 2 x 193.50 = 548.25 PLN, read back from the stored trip.
            Assert.Equal(548.25m, new TripLoader(_world.Factory).LoadTripData(trip.Id).PLNAccommodationsSum);
        }
    
        [Fact]
        public void NewExchangeRateDateReconvertsTheSavedTrip()
        {
            var trip = SavedTrip("Kursowy");
            // A second table, dated after the trip at 4.50, is the one the new rate date has to
            // pick up.
            _world.AddEuroRate(new DateTime(2023, 6, 9), 4.5m);
            new TripExchangeRatesRefresher(_world.Factory, _world.Models).RefreshTripExchangeRateDate(trip, new DateTime(2023, 6, 9));
            var loaded = new TripLoader(_world.Factory).LoadTripData(trip.Id);
            Assert.Equal(new DateTime(2023, 6, 9), loaded.ExchangeRateDate);
            // Only the foreign EUR amounts, 73.50 + 110.00 = 183.50, are reconverted; the 22.50
            // PLN Polish part is unchanged, which gives 848.25.
            Assert.Equal(22.50m + 183.50m * 4.5m, loaded.TripPartsSum);
        }

        [Fact]
        public void TripNumberTakesTheNextFreeCounterOfItsPattern()
        {
            var first = SavedTrip("Numerowany");
            // The second trip borrows the first trip's driver and items but is not refreshed here,
            // and it uses the same pattern for the same June period.
            var second = new Trip { Driver = first.Driver, TripNumberPattern = "[NUMER]/[MM]/[RRRR]", TripItems = first.TripItems, DestinationCountry = _world.Country(13) };
            first.TripNumberPattern = second.TripNumberPattern;
            var numbers = new TripNumberGenerator(_world.Factory);
            // The first number is generated before the refresh stores that trip, and the second
            // after it, so the second one is expected to take the next counter, 2.
            numbers.GenerateTripNumber(first);
            new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places).RefreshTrip(first);
            numbers.GenerateTripNumber(second);
            Assert.Equal(new[] { "1/06/2023", "2/06/2023" }, new[] { first.TripNumber, second.TripNumber });
            // Reading the counter back from the first trip's stored number gives 1.
            Assert.Equal(1, numbers.GetTripNumberCounter(first));
        }

        [Fact]
        public void CoDriversCopyKeepsTheTripWithoutItsLegs()
        {
            var trip = SavedTrip("Kierowca");
            var coDriver = _world.NewDriver("Zmiennik");
            // Assert.Single requires exactly one copy for the one co-driver passed.
            var copy = Assert.Single(new TripCoDriversCopier(_world.Factory, _world.Activities).CopyTripToDrivers(trip, new List<ObvoRa.DataModel.Containers.Driver.Driver> { coDriver }));
            var loaded = new TripLoader(_world.Factory).LoadTripData(copy.Id);
            // The co-driver gets the trip's period and allowance parts, but none of its items.
            Assert.Empty(loaded.TripItems);
            // Driver id, start and end hour and the part count of 3 are compared as one string, so
            // a mismatch shows all of them at once.
            Assert.Equal($"{coDriver.DriverId.Value} {trip.StartDate:dd HH} {trip.EndDate:dd HH} 3", $"{loaded.Driver.DriverId.Value} {loaded.StartDate:dd HH} {loaded.EndDate:dd HH} {loaded.TripParts.Count}");
        }

        [Fact]
        public void AutomaticInvoicesStayRefusedWithoutTheLicence()
        {
            var trip = SavedTrip("Bezlicencyjny");
            // Resolves the NoLicence instance that TripsWorld registers.
            var licence = _world.Container.Resolve<ObvoRa.DataModel.License.Interfaces.ILicenseVerifierService>();
            var contract = _world.Models.Create<ObvoRa.DataModel.Models.Drivers.DriverContractReaderModel, ObvoRa.DataModel.Containers.Driver.Driver>(trip.Driver);
            var payments = new ObvoRa.DataModel.Dictionaries.PaymentMethodDictionary(_world.Factory);
            // With the licence both would first drop the invoices they generated earlier; behind the gate they stay.
            trip.TripInvoices.Add(new TripInvoices { Description = TripSanitarityGenerator.SanitarityDescription + " 5,00EUR x 1" });
            trip.TripInvoices.Add(new TripInvoices { Description = TripAccommodationInvoicesGenerator.AccommodationInvoiceDescription + " X 1" });
            Assert.Empty(new TripSanitarityGenerator(_world.Factory, _world.Models, licence, payments, contract).RefreshSanitarity(trip));
            Assert.Empty(new TripAccommodationInvoicesGenerator(licence, _world.Models, payments, contract).RefreshAccommodations(trip));
            // Both pre-added invoices are still there, and neither generator returned anything.
            Assert.Equal(2, trip.TripInvoices.Count);
        }
    
        [Fact]
        public void AllowanceSizesAreSummedPerCountryForTheTripDocument()
        {
            var trip = new TripLoader(_world.Factory).LoadTripData(SavedTrip("Rozliczany").Id);
            // The resolver is given the seeded homeland country, which separates the Polish part
            // from the foreign ones.
            var resolver = new TripAllowanceResolver(_world.Countries.Homeland);
            Assert.Equal("1/2", resolver.GetHomelandAllowance(trip, false));
            // Foreign sizes are listed by the country's Polish name, Germany before France.
            Assert.Equal("Niemcy: 1 1/2, Francja: 2", resolver.GetAwayAllowance(trip, false));
        }

        [Fact]
        public void MinimalWageAllowanceCountsHoursAbroadAtTheQuarterRate()
        {
            var france = new TripLoader(_world.Factory).LoadTripData(SavedTrip("Minimalny").Id).TripParts.Single(x => x.Country.NationId == 17);
            var eur = new ObvoRa.DataModel.Dictionaries.CurrencyDictionary(_world.Factory);
            // Recalculates the French part at 4.60 instead of the stored 4.30: 42/24 x 55 = 96.25
            // EUR and x 4.60 = 442.75 PLN. The size stays the exact hour fraction, not the 2 days
            // of the normal refresh.
            new MinimalWageTripAllowanceCalculator(_world.Factory, _world.Models, eur).CalculateAllowance(france, eur.EUR, 4.6m);
            // 42 h of 55 EUR a day.
            Assert.Equal("42/24 96.25 442.75", $"{france.PartSize.FactorNumeratorPart}/{france.PartSize.FactorDenominatorPart} {france.Amount} {france.HomelandCurrencyRate}");
        }
    
        [Fact]
        public void ForeignAllowancesReportListsTheForeignPartsOfTheDriversTrips()
        {
            var trip = SavedTrip("Raportowany");
            var report = new ObvoRa.DataModel.Models.Trips.ForeignAllowancesModel(_world.Factory);
            report.PrepareModel(new List<ObvoRa.DataModel.Containers.Driver.Driver> { trip.Driver }, new DateTime(2023, 6, 1), new DateTime(2023, 7, 1), TripFilter.Started, false);
            // Each xlsx row is joined with '|'; the assertion below checks the three rows that
            // follow the first three.
            var rows = report.PrepareDetailedXlsx().Select(x => string.Join("|", x)).ToList();
            // The Polish part is left out and the sum is 316.05 + 473.00 = 789.05. Amounts use
            // comma decimals, and the table number is the one AddEuroRate builds.
            Assert.Equal(new[] { "Niemcy|36:00|1 1/2|49,00 EUR|73,50|4,30|001/A/NBP/2023|316,05", "Francja|42:00|2|55,00 EUR|110,00|4,30|001/A/NBP/2023|473,00", "Suma|789,05" }, rows.Skip(3).Take(3));
            // Row 1 of the general sheet holds the driver's surname, then first name, then the
            // same 789.05 total.
            Assert.Equal("|Raportowany Jan|789,05", string.Join("|", report.PrepareGeneralXlsx()[1]));
        }
    
        [Fact]
        public void ContractWithAlimonyDeductionTakesFivePercentOfTheAllowances()
        {
            var loaded = new TripLoader(_world.Factory).LoadTripData(SavedTrip("Alimenciarz", true).Id);
            // The expected values are five percent of each part's amount in its own currency, with
            // halves rounded up: 22.50 -> 1.125 -> 1.13, 73.50 -> 3.675 -> 3.68, 110.00 -> 5.50.
            Assert.Equal(new[] { 1.13m, 3.68m, 5.50m }, loaded.TripParts.OrderBy(x => x.PartDate).Select(x => x.AlimonyDeduction));
            // The trip total is 5 % of the PLN sum, 811.55 x 0.05 = 40.5775 -> 40.58, not the sum
            // of the part deductions.
            Assert.Equal(40.58m, loaded.AlimonyDeduction);
        }
    
        [Fact]
        public void FromTheMobilityPackageStartTimeAbroadCountsAtTheEuropeRate()
        {
            var day = new DateTime(2023, 8, 16);
            // An August trip gets its own 4.40 table, dated the day before the trip starts.
            _world.AddEuroRate(day, 4.4m);
            var trip = new Trip
            {
                Driver = _world.NewDriver("Pakietowy"), ExchangeRateDate = day, CalculationDate = day,
                TripItems = new BindableCollection<TripItem> { Item(new DateTime(2023, 8, 17, 10, 0, 0, DateTimeKind.Utc), TripEventEnum.Begin, 40), Item(new DateTime(2023, 8, 17, 12, 0, 0, DateTimeKind.Utc), TripEventEnum.ChangeCountry, 13),
                    Item(new DateTime(2023, 8, 21, 12, 0, 0, DateTimeKind.Utc), TripEventEnum.ChangeCountry, 40), Item(new DateTime(2023, 8, 21, 14, 0, 0, DateTimeKind.Utc), TripEventEnum.Finish, 40) }
            };
            new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places).RefreshTrip(trip);
            // Germany until 19 August 00:00 Polish time (34 h at 49 EUR), then Europe (62 h at 60 EUR); 4 h in Poland earn nothing.
            Assert.Equal(new[] { "PL 0 0.00", "DE 1 1/2 323.40", "EU 3 792.00" }, trip.TripParts.Select(x => $"{x.Country.Code} {x.PartSize} {x.HomelandCurrencyRate}"));
        }
    
        [Fact]
        public void MealsEnteredOnPartsSurviveARefreshAndReduceTheAllowance()
        {
            var trip = SavedTrip("Najedzony");
            // The meals are set on the parts of the already stored trip, and the trip is then
            // refreshed again, so the refresh has to carry them over to the regenerated parts.
            trip.TripParts.Single(x => x.Country.NationId == 13).Breakfast = 1;
            trip.TripParts.Single(x => x.Country.NationId == 17).Dinner = 2;
            new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places).RefreshTrip(trip);
            // A breakfast takes 15 % of a day's rate abroad, a dinner 30 %: 73.50 - 7.35 and 110.00 - 2 x 16.50.
            var loaded = new TripLoader(_world.Factory).LoadTripData(trip.Id);
            // The Breakfast column shows that Germany still holds its one breakfast after the
            // reload.
            Assert.Equal(new[] { "PL 22.50 0", "DE 66.15 1", "FR 77.00 0" }, loaded.TripParts.OrderBy(x => x.PartDate).Select(x => $"{x.Country.Code} {x.Amount} {x.Breakfast}"));
        }

        [Fact]
        public void HomelandTripOfWholeDaysGetsNoExtraHalfDay()
        {
            var day = new DateTime(2023, 6, 2);
            // No rate table is added here because the trip never leaves Poland.
            var trip = new Trip
            {
                Driver = _world.NewDriver("Krajowy"), ExchangeRateDate = day, CalculationDate = day,
                TripItems = new BindableCollection<TripItem> { Item(At(5, 6), TripEventEnum.Begin, 40), Item(At(6, 6), TripEventEnum.Finish, 40) }
            };
            new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places).RefreshTrip(trip);
            // 24 h in Poland are one day of 45 PLN; no leftover hours add no half day.
            Assert.Equal(new[] { "PL 1 45.00" }, trip.TripParts.Select(x => $"{x.Country.Code} {x.PartSize} {x.HomelandCurrencyRate}"));
        }

        [Fact]
        public void MealsOfLaterPartsSurviveARefreshThatAddsACountry()
        {
            var trip = SavedTrip("Przejezdny");
            trip.TripParts.Single(x => x.Country.NationId == 17).Dinner = 2;
            // The Czech change is appended after the finish in the collection, yet it is dated 5
            // June 10:00, before the German crossing. Ordered by PartDate, it is expected in
            // second place.
            trip.TripItems.Add(Item(At(5, 10), TripEventEnum.ChangeCountry, 12));
            new TripRefresher(_world.Factory, _world.Models, _world.Activities, _world.Places).RefreshTrip(trip);
            // The Czech part is new and has no meals to take over; France still keeps its 2 dinners.
            Assert.Equal(new[] { "PL 0", "CZ 0", "DE 0", "FR 2" }, trip.TripParts.OrderBy(x => x.PartDate).Select(x => $"{x.Country.Code} {x.Dinner}"));
        }
    }
}
