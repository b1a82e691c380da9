/*
 * Inserts one RateValue row of 9.33 in currency 2 into
 * MinimalCountryRateConfigurationValuesEntities for the configuration of the country with NationId
 * 38, guarded so that running the script again adds nothing; Down is empty, so rollback keeps the
 * row.
 */
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class Holland_new_Rates_2019 : DbMigration
    {
        public override void Up()
        {
            // The configuration id comes from two nested lookups, NationId to
            // CountryDictionaryEntityId to MinimalCountryRateConfigurationEntityId. With no
            // configuration the first test compares NULL and the block is skipped; the count test
            // skips the insert when a row with the same currency, DateFrom and configuration
            // already exists.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 38)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-01-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 38))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-01-01', 9.33, 0, 2, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 38)))
                END");
        }
        
        public override void Down()
        {
        }
    }
}
