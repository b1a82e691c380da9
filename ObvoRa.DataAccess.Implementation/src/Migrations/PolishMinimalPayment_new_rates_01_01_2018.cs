/*
 * Adds two 2018-01-01 values to configurations that have no CountryId, choosing them by
 * ExchangeRateType. The type 0 configuration gets 2100 with RateType 1 and the type 2
 * configuration gets 13.70 with RateType 0, both with a NULL currency. DriverQualifications is
 * left out of the column list. Down is empty.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class PolishMinimalPayment_new_rates_01_01_2018 : DbMigration
    {
        public override void Up()
        {
            // Requires exactly one matching configuration: with none or several the guard fails
            // and nothing is inserted, which also keeps the scalar subqueries from returning
            // multiple rows. The duplicate check uses IS NULL for the currency because = NULL
            // never matches.
            Sql(@"IF (SELECT COUNT(0) FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0) = 1 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId IS NULL AND
                    RateType = 1 AND
                    DateFrom = '2018-01-01' AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0)) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2018-01-01', 2100, 1, NULL,
	                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0))
                    END");
            // Same pattern for the ExchangeRateType 2 configuration; its check includes RateType
            // 0, so a RateType 1 row on that configuration does not block it.
            Sql(@"IF (SELECT COUNT(0) FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2) = 1 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId IS NULL AND
                    DateFrom = '2018-01-01' AND
                    RateType = 0 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2)) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2018-01-01', 13.70, 0, NULL,
	                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 2))
                    END");
        }
        
        public override void Down()
        {
        }
    }
}
