/*
 * Seeds minimal rate values and a country addition for the country whose dictionary row has
 * NationId 17, as ten guarded INSERT statements that Up runs in order. Each statement finds the
 * country's MinimalCountryRateConfigurationEntities row through CountryDictionaryEntities and
 * checks that no matching row already exists. Only then does it insert, so running the SQL again
 * adds nothing twice. Nine statements fill MinimalCountryRateConfigurationValuesEntities, one for
 * each DriverQualifications value from 0 to 8, and the last fills
 * MinimalCountryRateConfigurationCountryAdditionEntities. No statement reads a row another one
 * writes, so their order only decides the order of the inserts.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FranceNewRates_01_07_2019 : DbMigration
    {
        /// <summary>
        /// Each Sql call holds one self-contained IF ... BEGIN INSERT END block. When the country
        /// or its configuration row is missing, the lookup yields NULL, NULL &gt; 0 is not true,
        /// and the block inserts nothing.
        /// </summary>
        public override void Up()
        {
            // The first condition needs the nested lookup to return one positive id; if either
            // lookup table held more than one matching row, SQL Server would stop with a subquery
            // error rather than pick one. The second condition counts rows already stored for that
            // configuration with the same currency, DateFrom and DriverQualifications, here 0.
            // RateValue is not compared, so an existing row with a different value blocks the
            // insert and stays unchanged. RateType 0 and DriverWorkYears -1 are the same in every
            // values insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-07-01' AND
                DriverQualifications = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 10.10, 0, 2, 0, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Same guard and insert for DriverQualifications 1, with the same RateValue as
            // qualification 0. Only the qualification differs, in both the count and the VALUES
            // list. The two must stay equal, or the guard would check a different row than the one
            // inserted.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-07-01' AND
                DriverQualifications = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 10.10, 0, 2, 1, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Worked case for qualification 2: suppose the configuration id resolves to 40 and no
            // values row exists under id 40 for currency 2, the later DateFrom and qualification
            // 2. The count is then 0 and one row with RateValue 10.13 is inserted. A second run
            // counts 1 and skips the insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-07-01' AND
                DriverQualifications = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 10.13, 0, 2, 2, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 3 repeats the pattern with RateValue 10.15. The configuration lookup
            // is written out three times in each statement, in the guard, the count and the
            // insert, so changing the country filter means editing all three places.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-07-01' AND
                DriverQualifications = 3 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 10.15, 0, 2, 3, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 4, with RateValue 10.39, is the last of the five statements keyed on
            // the later DateFrom.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-07-01' AND
                DriverQualifications = 4 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 10.39, 0, 2, 4, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // From qualification 5 onward, the check and the insert both use the earlier DateFrom
            // and four-decimal RateValue literals such as 10.5380. Because the count filters on
            // DateFrom, a qualification 5 row stored under another date does not block this
            // insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 5 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.5380, 0, 2, 5, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 6, RateValue 10.6149. As in every statement, DateFrom is a string
            // literal that SQL Server converts to the column's type, both for the comparison and
            // for the insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 6 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.6149, 0, 2, 6, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 7, RateValue 10.8345. Across the nine values statements the rate never
            // decreases as the qualification rises, from 10.10 up to 11.0978.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 7 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 10.8345, 0, 2, 7, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 8, RateValue 11.0978, is the highest DriverQualifications value this
            // migration inserts.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                DriverQualifications = 8 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 11.0978, 0, 2, 8, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // The addition row is guarded differently: the count filters only on
            // AdditionCurrencyId, DateFrom and the configuration id, with no qualification column.
            // So at most one addition of 57.84 is inserted per configuration for that currency and
            // date. Any existing addition there, whatever its value, prevents the insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationCountryAdditionEntities
                WHERE AdditionCurrencyId = 2 AND
                DateFrom = '2019-07-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationCountryAdditionEntities
	                (DateFrom, AdditionValue, AdditionCurrencyId, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 57.84, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
        }
        
        /// <summary>
        /// Down makes no changes, so rolling this migration back leaves every row inserted by Up in
        /// place; a later Up run then skips those rows through the count guards.
        /// </summary>
        public override void Down()
        {
        }
    }
}
