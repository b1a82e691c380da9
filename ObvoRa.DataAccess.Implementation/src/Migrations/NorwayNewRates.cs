/*
 * Seeds two RateValue rows in currency 15 for the configuration of the country with NationId 37,
 * each with its own DateFrom, so the configuration holds one value per starting date, 167.65 and
 * then 171.45. Each statement checks first and inserts only when no row with that currency and
 * DateFrom exists for the configuration, so reapplying adds no duplicates. Down does nothing.
 */
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class NorwayNewRates : DbMigration
    {
        public override void Up()
        {
            // Steps: find the configuration id through CountryDictionaryEntities; skip unless it
            // is positive, since a missing configuration yields NULL and fails the test; skip if
            // the count for currency 15 and this DateFrom is non-zero; otherwise insert RateValue
            // 167.65 with RateType 0 and DriverWorkYears -1.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 15 AND
                DateFrom = '2017-06-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2017-06-01', 167.65, 0, 15, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37)))
                END");
            // Same pattern with a later DateFrom and RateValue 171.45; the two statements are
            // independent because their guards match different DateFrom values, so either can be
            // present without blocking the other.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 15 AND
                DateFrom = '2018-12-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-12-01', 171.45, 0, 15, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 37)))
                END");
        }
        
        /// <summary>
        /// Left empty, so rolling back leaves both rows in the table.
        /// </summary>
        public override void Down()
        {
        }
    }
}
