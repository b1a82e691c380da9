/*
 * Deletes five minimal rate values from MinimalCountryRateConfigurationValuesEntities and leaves
 * the schema unchanged. Each row is found by an exact match on DateFrom, RateValue, RateType,
 * RateCurrencyId, DriverQualifications and DriverWorkYears, and by belonging to the configuration
 * of the country whose NationId is 17. The five statements differ only in DriverQualifications (0
 * to 4) and RateValue.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class RemoveNewFranceRates : DbMigration
    {
        /// <summary>
        /// The statements run in order, and each must match every compared column exactly, so a
        /// stored rate of 10.11 where 10.10 is expected leaves that row in place.
        /// </summary>
        public override void Up()
        {
            // The configuration id comes from two nested scalar subqueries: NationId 17 gives a
            // country id, and that gives a configuration id. If either finds no row, the
            // comparison is with NULL and nothing is deleted. If either finds more than one row,
            // SQL Server rejects the statement.
            Sql(@"DELETE FROM MinimalCountryRateConfigurationValuesEntities WHERE 
                    DateFrom = '2019-06-01' AND
                    RateValue = 10.10 AND
                    RateType = 0 AND
                    RateCurrencyId = 2 AND
                    DriverQualifications = 0 AND
                    DriverWorkYears = -1 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))");
            
            // Same match as above except DriverQualifications is 1, still at 10.10.
            Sql(@"DELETE FROM MinimalCountryRateConfigurationValuesEntities WHERE 
                    DateFrom = '2019-06-01' AND
                    RateValue = 10.10 AND
                    RateType = 0 AND
                    RateCurrencyId = 2 AND
                    DriverQualifications = 1 AND
                    DriverWorkYears = -1 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))");
            
            // Level 2 is stored at 10.13, so RateValue is matched per level rather than shared.
            Sql(@"DELETE FROM MinimalCountryRateConfigurationValuesEntities WHERE 
                    DateFrom = '2019-06-01' AND
                    RateValue = 10.13 AND
                    RateType = 0 AND
                    RateCurrencyId = 2 AND
                    DriverQualifications = 2 AND
                    DriverWorkYears = -1 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))");
            
            Sql(@"DELETE FROM MinimalCountryRateConfigurationValuesEntities WHERE 
                    DateFrom = '2019-06-01' AND
                    RateValue = 10.15 AND
                    RateType = 0 AND
                    RateCurrencyId = 2 AND
                    DriverQualifications = 3 AND
                    DriverWorkYears = -1 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))");
            
            // Last of the five: level 4 at 10.39.
            Sql(@"DELETE FROM MinimalCountryRateConfigurationValuesEntities WHERE 
                    DateFrom = '2019-06-01' AND
                    RateValue = 10.39 AND
                    RateType = 0 AND
                    RateCurrencyId = 2 AND
                    DriverQualifications = 4 AND
                    DriverWorkYears = -1 AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))");
        }
        
        /// <summary>
        /// Holds no statements, so reverting this migration does not restore the deleted rows.
        /// </summary>
        public override void Down()
        {
        }
    }
}
