/*
 * Seeds minimal rate values from 2018-01-01 for the country whose NationId is 17. There is one row
 * per DriverQualifications value 0 to 3, each with RateValue 9.88, RateType 0 and RateCurrencyId
 * 2. The country is found through CountryDictionaryEntities and its configuration through
 * MinimalCountryRateConfigurationEntities. Each statement repeats that lookup rather than storing
 * it. Every insert is guarded by an existence check, so running against a database that already
 * holds a matching row adds nothing, and Down removes nothing.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FranceMinimalPayment_new_rates_01_01_2018 : DbMigration
    {
        /// <summary>
        /// The four Sql calls differ only in the DriverQualifications value, which appears both in
        /// the duplicate check and in the inserted row; changing one without the other would let a
        /// rerun insert duplicates.
        /// </summary>
        public override void Up()
        {
            // Inserts the qualification 0 row. If the country or its configuration is missing, the
            // first subquery yields NULL, NULL > 0 is not true and nothing is inserted; if the
            // configuration lookup returns more than one row, SQL Server raises an error instead.
            // The duplicate check matches on currency, date, qualification and configuration but
            // not on RateValue or RateType, so an existing row with another value still blocks the
            // insert.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 9.88, 0, 2, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
            // Same guarded insert for DriverQualifications 1.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 9.88, 0, 2, 1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
            // Same guarded insert for DriverQualifications 2.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 9.88, 0, 2, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
            // Same guarded insert for DriverQualifications 3, the last of the four.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 3 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 9.88, 0, 2, 3,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
        }
        
        /// <summary>
        /// Empty: reverting leaves the four rows in place, and a later Up skips them through its
        /// existence checks.
        /// </summary>
        public override void Down()
        {
        }
    }
}
