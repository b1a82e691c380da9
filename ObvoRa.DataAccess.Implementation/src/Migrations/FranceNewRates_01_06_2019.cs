/*
 * Seeds minimal rate values for the configuration of the country whose NationId is 17. Up runs
 * five separate SQL batches, one for each DriverQualifications value from 0 to 4, and each batch
 * inserts at most one row. Every batch first resolves the configuration id through two nested
 * lookups: NationId to the country, then the country to its configuration. It inserts only when
 * that id exists and no row yet matches the same currency, start date, qualification and
 * configuration. Running the batches again therefore adds no duplicates, and a database without
 * that country or configuration is left unchanged.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FranceNewRates_01_06_2019 : DbMigration
    {
        /// <summary>
        /// The five batches differ only in the DriverQualifications value and the RateValue;
        /// RateType 0, RateCurrencyId 2 and DriverWorkYears -1 are the same in each.
        /// </summary>
        public override void Up()
        {
            // Qualification 0 gets 10.10. Suppose the lookup yields configuration 5 and no
            // matching row exists: the count is 0, so the batch inserts (start date, 10.10, 0, 2,
            // 0, -1, 5). If the country or configuration is missing, the lookup yields NULL, NULL
            // > 0 is not true, and the batch skips the insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-06-01' AND
                DriverQualifications = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-06-01', 10.10, 0, 2, 0, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 1 gets 10.10, the same rate as qualification 0. This batch checks for
            // duplicates only against its own qualification, so the row from the first batch does
            // not block it.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-06-01' AND
                DriverQualifications = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-06-01', 10.10, 0, 2, 1, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 2 gets 10.13; this batch repeats the same guard and lookups.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-06-01' AND
                DriverQualifications = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-06-01', 10.13, 0, 2, 2, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 3 gets 10.15; this batch repeats the same guard and lookups.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-06-01' AND
                DriverQualifications = 3 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-06-01', 10.15, 0, 2, 3, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Qualification 4 gets the highest value, 10.39; this batch repeats the same guard and
            // lookups.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2019-06-01' AND
                DriverQualifications = 4 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2019-06-01', 10.39, 0, 2, 4, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
        }
        
        /// <summary>
        /// Down runs no SQL, so rolling back removes only this migration's history entry and leaves
        /// any inserted rate rows in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
