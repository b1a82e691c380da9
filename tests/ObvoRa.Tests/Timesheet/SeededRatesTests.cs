/*
 * Reads the seeded minimal-rate and exchange-rate data back through the storage and model classes
 * the timesheet calculators use, on the database shared by the DataAccess collection. Each read
 * opens its own unit of work through the TripsWorld factory and disposes it before the assertions
 * run. The tests check three things: the row types and rate currencies per country, which rate a
 * contract qualification selects at a given date, and which seeded EUR rate stands for a quarter.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Dictionaries;
using ObvoRa.DataModel.Models.Currencies;
using ObvoRa.DataModel.Storage;
using ObvoRa.Tests.DataAccess;
using ObvoRa.Tests.Trips;
using Xunit;

namespace ObvoRa.Tests.Timesheet
{
    /// <summary>The minimal-rate seed of ObvoRa.DataAccess.Implementation as the timesheet's foreign-country calculators read it back.</summary>
    [Collection("DataAccess")]
    public class SeededRatesTests : IClassFixture<DatabaseFixture>
    {
        /// <summary>
        /// Built from the class fixture for each test; every storage and model below goes through
        /// its Factory.
        /// </summary>
        private readonly TripsWorld _world;

        public SeededRatesTests(DatabaseFixture databases)
        {
            _world = new TripsWorld(databases);
        }

        /// <summary>
        /// Opens a fresh unit of work for one read and disposes it as soon as the delegate returns,
        /// so nothing stays open between assertions and each call sees what is committed.
        /// </summary>
        private T Load<T>(Func<MinimalCountryRateConfigurationStorage, T> load)
        {
            using (var unitOfWork = _world.Factory.CreateNewConnection(false)) return load(new MinimalCountryRateConfigurationStorage(unitOfWork));
        }

        [Fact]
        public void GermanAllowancesAreMonthlyAndRatesAreInTheCountrysCurrency()
        {
            var germany = Load(s => s.LoadAllForeignRatesConfigurationForCountry(_world.Country(13)));
            // The SQL migrations store the German allowance and accommodation rows as 1 (Month), which the calculators divide by 30.
            Assert.NotEmpty(germany.MinimalAllowances);
            // Both lists are checked non-empty first because Assert.All passes on an empty
            // collection, which would make the two Month checks below prove nothing.
            Assert.NotEmpty(germany.MinimalAccomodations);
            Assert.All(germany.MinimalAllowances, x => Assert.Equal(MinimalCountryAllowanceType.Month, x.AllowanceType));
            Assert.All(germany.MinimalAccomodations, x => Assert.Equal(MinimalCountryAccomodationType.Month, x.AccomodationType));
            // A date at which each of the four configurations must already have a value; Denmark
            // is read through its own loader and also needs a qualification to pick its row.
            var day = new DateTime(2023, 12, 1);
            // The four currency codes are joined into one string, so a failure shows all of them
            // at once.
            Assert.Equal("EUR NOK GBP DKK", string.Join(" ", germany.GetValueForDate(day).RateCurrency.Code,
                Load(s => s.LoadAllForeignRatesConfigurationForCountry(_world.Country(37))).GetValueForDate(day).RateCurrency.Code,
                Load(s => s.LoadAllForeignRatesConfigurationForCountry(_world.Country(21))).GetValueForDate(day).RateCurrency.Code,
                Load(s => s.LoadDenmarkRatesConfiguration()).GetValueForDate(day, DriverContractEntity.DenmarkDriverQualificationsType.CarriageOfGoods).RateCurrency.Code));
        }

        [Fact]
        public void RatesAreFoundByTheQualificationOfTheContract()
        {
            // Each country has its own loader; at the same date the qualification argument decides
            // which row's rate comes back, and Austria and Finland also take a number after it.
            var france = Load(s => s.LoadFranceRatesConfiguration());
            var denmark = Load(s => s.LoadDenmarkRatesConfiguration());
            var austria = Load(s => s.LoadAustriaRatesConfiguration());
            // May 2022 raised groups 0-6 to 10.85; the bus group 8 keeps its October 2021 rate.
            Assert.Equal(10.85m, france.GetValueForDate(new DateTime(2022, 6, 1), DriverContractEntity.FranceDriverQualificationsType.VehiclesAbove19).RateValue);
            Assert.Equal(11.29m, france.GetValueForDate(new DateTime(2022, 6, 1), DriverContractEntity.FranceDriverQualificationsType.BigBusDriver).RateValue);
            Assert.Equal(163.50m, denmark.GetValueForDate(new DateTime(2021, 2, 1), DriverContractEntity.DenmarkDriverQualificationsType.CarriageOfGoods).RateValue);
            Assert.Equal(173.65m, denmark.GetValueForDate(new DateTime(2024, 1, 1), DriverContractEntity.DenmarkDriverQualificationsType.TouristTransport).RateValue);
            Assert.Equal(9.42m, austria.GetValueForDate(new DateTime(2018, 6, 1), DriverContractEntity.AustriaDriverQualificationsType.ProfessionalDriverVehiclesAbove3Comma5Abov3Axis, 0).RateValue);
            Assert.Equal(9.15m, austria.GetValueForDate(new DateTime(2018, 6, 1), DriverContractEntity.AustriaDriverQualificationsType.ProfessionalDriverVehiclesAbove3Comma5Below3Axis, 0).RateValue);
            // February 2021 raised Finland's group 39 with 8-12 years of work from 14.36 to 14.69.
            Assert.Equal(14.69m, Load(s => s.LoadFinlandRatesConfiguration()).GetValueForDate(new DateTime(2021, 3, 1), DriverContractEntity.FinlandDriverQualificationsType.RegularDriver, 10).RateValue);
        }

        [Fact]
        public void QuarterRateIsTheSeededRateOfTheQuartersFirstDay()
        {
            // 4.804 is the value expected for the first day of the quarter that holds 15 February
            // 2023, so a mid-quarter date has to be mapped back to that day.
            Assert.Equal(4.804m, new QuarterExchangeRateModel(_world.Factory).GetQuarterExchangeRate(new DateTime(2023, 2, 15), new CurrencyDictionary(_world.Factory).EUR));
        }
    }
}
