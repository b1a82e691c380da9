/*
 * Seeds four minimal-rate rows into MinimalCountryRateConfigurationValuesEntities. Each insert is
 * guarded so that it runs only when its parent configuration exists and no matching value row is
 * present yet. Two rows attach to country configurations, found through CountryDictionaryEntities
 * by NationId. The other two attach to configurations with no country, chosen by ExchangeRateType.
 * Because of the guards, running Up again adds no duplicates, and Down is empty, so downgrading
 * leaves the rows in place.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class NewMinimalRates_2019 : DbMigration
    {
        public override void Up()
        {
            // The configuration for NationId 38 is looked up three times by the same nested
            // subquery. If none exists, the subquery yields NULL, the "> 0" test is not true, and
            // nothing is inserted. If more than one exists, the scalar subquery raises an error.
            // The duplicate test matches currency 2, date 2019-07-01 and DriverQualifications 9,
            // the same values that are inserted.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 38)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-07-01' AND
                DriverQualifications = 9 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 38))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 9.44, 0, 2, 9, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 38)))
                END");

            // This block follows the same pattern for NationId 37. Here the duplicate test ignores
            // DriverQualifications and the insert leaves that column out, so any existing currency
            // 15 row dated 2019-07-01 blocks this insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 15 AND
                DateFrom = '2019-07-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-07-01', 175.95, 0, 15, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37)))
                END");

            // For configurations without a country, the guard requires COUNT = 1, which also makes
            // the later scalar subqueries return exactly one row. The duplicate test matches a
            // NULL currency, RateType 1 and DateFrom 2020-01-01, mirroring the row being inserted.
            Sql(@"IF (SELECT COUNT(0) FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0) = 1 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId IS NULL AND
                    RateType = 1 AND
                    DateFrom = '2020-01-01' AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0)) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2020-01-01', 2600, 1, NULL, -1,
	                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0))
                    END");

            // This block matches the previous one but selects ExchangeRateType 2 and RateType 0.
            // Since each block targets a different parent row, the two 2020 inserts do not block
            // each other.
            Sql(@"IF (SELECT COUNT(0) FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2) = 1 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId IS NULL AND
                    DateFrom = '2020-01-01' AND
                    RateType = 0 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2)) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2020-01-01', 17.00, 0, NULL, -1,
	                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2))
                    END");
        }

        public override void Down()
        {
        }
    }
}
