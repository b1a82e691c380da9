/*
 * Rolls trip allowance rates over to a newer configured set. For each country in that set, it
 * finds the country's current rate, closes that rate in TripAllowanceEntities on the day before
 * the new rate starts, and inserts the new rate. Each change runs only if exactly one stored row
 * matches the current rate on every value, so a missing, altered or duplicated row leaves that
 * country untouched. Down is empty, so rolling back does not remove the inserted rows or restore
 * the old end dates.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using ObvoRa.DataAccess.Entities;
    using System.Collections.Generic;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using System.Globalization;
    using System.Data.Entity.Migrations.Infrastructure;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    public partial class TripNewRates_29_11_2022 : DbMigration
    {
        public override void Up()
        {

            

            List<TripAllowanceEntity> newRates = TripsAllowanceConfiguration.GetAllowancesFrom2022();
            List<TripAllowanceEntity> currentRates = TripsAllowanceConfiguration.GetAllowancesFrom2013();

            foreach (var newRate in newRates)
            {
                // First throws if the 2013 set has no entry for a country in the new set; if it
                // has several, the first one listed is used.
                var lastRate = currentRates.First(x => x.CountryId == newRate.CountryId);

                // Nullable rates are matched with an extra IS NULL test, because comparing NULL
                // with = is never true in SQL. The count must equal 1, so both the UPDATE and the
                // INSERT are skipped if the row is absent or duplicated.
                string script =
@"IF ((SELECT Count(0) FROM TripAllowanceEntities WHERE CountryId = {0} 
                            And DateFrom = '{1}'
                            And (AllowanceAccomodationRate = {2} OR ({2} IS NULL AND AllowanceAccomodationRate IS NULL))
                            And AllowanceAccomodationCurrencyId = {3}
                            And AllowanceRate = {4}
                            And AllowanceCurrencyId = {5}
                            And (AllowanceHotelLimitationRate = {6} OR ({6} IS NULL AND AllowanceHotelLimitationRate IS NULL))
                            And AllowanceHotelLimitationCurrencyId = {7}) = 1)
                BEGIN
                    UPDATE TripAllowanceEntities SET DateTo = '{8}' WHERE CountryId = {9} AND DateFrom = '{10}'

                    INSERT INTO TripAllowanceEntities
                (AllowanceAccomodationCurrencyId, AllowanceAccomodationRate, AllowanceCurrencyId, AllowanceHotelLimitationCurrencyId, AllowanceHotelLimitationRate, AllowanceRate, CountryId, DateFrom, CustomerId)
                VALUES ({11}, {12}, {13}, {14}, {15}, {16}, {17}, '{18}', 0)
                END";

                // Dates are written as yyyy-MM-dd and rates with two decimals in invariant
                // culture, so the SQL text does not depend on the current culture. DateFrom must
                // be set on both rates, because .Value throws otherwise. For example, a new rate
                // starting 2023-01-01 sets the old row's DateTo to 2022-12-31. The inserted row
                // gets CustomerId 0.
                string sql = string.Format(script,
                    lastRate.CountryId,
                    lastRate.DateFrom.Value.ToString("yyyy-MM-dd"),
                    lastRate.AllowanceAccomodationRate == null ? "NULL" : lastRate.AllowanceAccomodationRate.Value.ToString("0.00", CultureInfo.InvariantCulture),
                    lastRate.AllowanceAccomodationCurrencyId,
                    lastRate.AllowanceRate.ToString("0.00", CultureInfo.InvariantCulture),
                    lastRate.AllowanceCurrencyId,
                    lastRate.AllowanceHotelLimitationRate == null ? "NULL" : lastRate.AllowanceHotelLimitationRate.Value.ToString("0.00", CultureInfo.InvariantCulture),
                    lastRate.AllowanceHotelLimitationCurrencyId,


                    newRate.DateFrom.Value.AddDays(-1).ToString("yyyy-MM-dd"),
                    lastRate.CountryId,
                    lastRate.DateFrom.Value.ToString("yyyy-MM-dd"),

                     newRate.AllowanceAccomodationCurrencyId,
                    newRate.AllowanceAccomodationRate == null ? "NULL" : newRate.AllowanceAccomodationRate.Value.ToString("0.00", CultureInfo.InvariantCulture),
                    newRate.AllowanceCurrencyId,
                    newRate.AllowanceHotelLimitationCurrencyId,
                    newRate.AllowanceHotelLimitationRate == null ? "NULL" : newRate.AllowanceHotelLimitationRate.Value.ToString("0.00", CultureInfo.InvariantCulture),
                    newRate.AllowanceRate.ToString("0.00", CultureInfo.InvariantCulture),
                    
                    newRate.CountryId,
                    newRate.DateFrom.Value.ToString("yyyy-MM-dd")
                );

                // Sql queues one guarded script per country, and the scripts run as part of this
                // migration.
                Sql(sql);

            }

        }

        public override void Down()
        {
        }
    }
}
