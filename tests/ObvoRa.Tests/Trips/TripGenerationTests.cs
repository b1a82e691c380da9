using System;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Trips.GroupTrips;
using ObvoRa.Tests.DataAccess;
using Xunit;

namespace ObvoRa.Tests.Trips
{
    [Collection("DataAccess")]
    public class TripGenerationTests : IClassFixture<DatabaseFixture>
    {
        private readonly TripsWorld _world;

        public TripGenerationTests(DatabaseFixture databases)
        {
            _world = new TripsWorld(databases);
        }

        private static DateTime At(int day, int hour) => new DateTime(2023, 6, day, hour, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void MonthOfActivitiesWithBorderCrossingsBecomesOneTripWithCountryParts()
        {
            var driver = _world.NewDriver("Generowany");
            _world.AddActivities(driver, (At(5, 6), At(5, 12), 3, 40, false), (At(5, 12), At(5, 18), 3, 13, false), (At(5, 18), At(6, 12), 0, 0, false), (At(6, 12), At(6, 20), 3, 17, false),
                (At(6, 20), At(8, 6), 0, 0, false), (At(8, 6), At(8, 18), 3, 13, false), (At(8, 18), At(8, 22), 3, 40, false));
            _world.AddEuroRate(new DateTime(2023, 6, 2), 4.5m);

            var items = new MobilityPackageTripGenerator(_world.Factory, _world.Models, _world.Activities, _world.Places).Run(new DateTime(2023, 6, 1), driver, false);
            Assert.Equal(new[] { "Begin PL", "ChangeCountry PL", "ChangeCountry DE", "ChangeCountry FR", "ChangeCountry DE", "ChangeCountry PL", "Finish PL" }, items.Select(x => $"{x.TripEvent} {x.DestinationCountry.Code}"));

            // The whole month is one trip; its destination is the first foreign country (Germany), whose rate counts all 78 h abroad.
            var trip = Assert.Single(_world.TripsCreator(new DateTime(2023, 6, 2)).Create(driver, items, new DateTime(2023, 7, 1)));
            Assert.Equal(new[] { "PL 27 1215.00", "DE 3 1/3 734.99" }, trip.TripParts.Select(x => $"{x.Country.Code} {x.PartSize} {x.HomelandCurrencyRate}"));

            // An earlier trip's finish and an odometer reading before the start, and an exclusion end with no exclusion, added last but dated mid-trip: only that end is marked wrong.
            trip.TripItems.Insert(0, new ObvoRa.DataModel.Containers.Trips.TripItem { TripEvent = TripEventEnum.Odometer, EventDate = At(1, 8) });
            trip.TripItems.Insert(0, new ObvoRa.DataModel.Containers.Trips.TripItem { TripEvent = TripEventEnum.Finish, EventDate = new DateTime(2023, 5, 20, 8, 0, 0, DateTimeKind.Utc) });
            var wrong = new ObvoRa.DataModel.Containers.Trips.TripItem { TripEvent = TripEventEnum.TripExclusionEnd, EventDate = At(6, 0) };
            trip.TripItems.Add(wrong);
            var verifier = new ObvoRa.DataModel.Trips.TripItems.TripItemsVerifier();
            verifier.MarkWrongItems(trip, verifier.VerifyTrip(trip));
            Assert.Same(wrong, trip.TripItems.Single(x => x.IsWrong));
        }

        [Fact]
        public void ManualRestLongerThanTheLimitSplitsTheTrip()
        {
            var driver = _world.NewDriver("Odpoczynek");
            _world.AddActivities(driver, (At(5, 6), At(5, 12), 3, 40, false), (At(5, 12), At(5, 20), 3, 13, false), (At(5, 20), At(8, 8), 0, 0, true), (At(8, 8), At(8, 18), 3, 13, false), (At(8, 18), At(8, 22), 3, 40, false));
            var skipManualEntries = _world.Models.Create<SkipManualEntrisOnAutoTripsConfiguration, ConfigurationName>();
            skipManualEntries.Value = true;

            var items = new MobilityPackageTripGenerator(_world.Factory, _world.Models, _world.Activities, _world.Places).Run(new DateTime(2023, 6, 1), driver, false);
            skipManualEntries.Value = false;
            // The 60 h manual rest is over the default limit of 45 h: the trip ends at its start and a new one begins at its end.
            Assert.Equal(new[] { "Begin 05-31 22 PL", "ChangeCountry 06-05 06 PL", "ChangeCountry 06-05 12 DE", "Finish 06-05 20 DE", "Begin 06-08 08 DE", "ChangeCountry 06-08 18 PL", "Finish 06-30 21 PL" }, items.Select(x => $"{x.TripEvent} {x.EventDate:MM-dd HH} {x.DestinationCountry.Code}"));
        }

        [Fact]
        public void LongManualWorkEntryIsBoundedByBreaksOfTheMonth()
        {
            var driver = _world.NewDriver("Ręczny");
            _world.AddActivities(driver, (At(5, 6), At(9, 22), 3, 13, false), (At(9, 22), At(12, 6), 2, 40, true), (At(12, 6), At(16, 22), 3, 17, false));

            var items = new WeeksTripByManualEntriesForMonthGenerator(TimeSpan.FromHours(24), _world.Factory, _world.Models, _world.Activities, _world.Places, new DriverActivityForAllVehiclesValidator())
                .Run(new DateTime(2023, 6, 1), driver, false);
            // Breaks run from the month's start (Polish time) to the manual entry, and from its end to the month's end.
            Assert.Equal(new[] { "TripExclusionStart 05-31 22:00", "TripExclusionEnd 06-09 22:00", "TripExclusionStart 06-12 06:00", "TripExclusionEnd 06-30 21:59" }, items.Select(x => $"{x.TripEvent} {x.EventDate:MM-dd HH:mm}"));
        }
    }
}
