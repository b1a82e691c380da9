/*
 * Inserts six RateValue rows in currency 2 into MinimalCountryRateConfigurationValuesEntities: two
 * for the configuration of the country with NationId 30 and four for NationId 17, each with its
 * own DriverQualifications value, RateType 0 and DriverWorkYears -1. Every statement runs in the
 * order written, looks up the configuration id through CountryDictionaryEntities and inserts only
 * when that id is positive and a count over existing rows is zero. Down is empty, so rolling back
 * leaves all six rows in place.
 */
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class NewMinimalRates_01_02_2019 : DbMigration
    {
        /// <summary>
        /// Each base.Sql string is sent as its own command and the statements share no variables,
        /// so every one repeats the full nested lookup of the configuration id rather than reusing
        /// a value found earlier.
        /// </summary>
        public override void Up()
        {
            // The IF joins two tests with AND. The first reads the configuration id for NationId
            // 30: a missing country or configuration yields NULL, the comparison with 0 is unknown
            // and the block is skipped, while more than one matching row makes SQL Server raise a
            // subquery error that stops the migration. The second counts existing rows for the
            // same configuration that match the currency, DateFrom and the qualification and
            // work-years filters written in its WHERE clause, and must be zero. When both pass,
            // the insert writes RateValue 11.7168 with DriverQualifications 14.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 30)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-08-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 30))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-08-01', 11.7168, 0, 2, 14, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 30)))
                END");
            // Second row for NationId 30, with the same DateFrom and the same guard as the
            // statement before; it writes RateValue 13.5357 with DriverQualifications 15.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 30)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-08-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 30))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-08-01', 13.5357, 0, 2, 15, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 30)))
                END");
            // The next four statements target NationId 17 with one shared DateFrom and identical
            // guards, differing only in DriverQualifications and RateValue; this one writes
            // qualification 8 at 10.8802.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 10.8802, 0, 2, 8, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
            // Writes qualification 7 at 10.6221; currency 2, RateType 0 and DriverWorkYears -1
            // stay the same, so the NationId 17 rows differ only in DriverQualifications and
            // RateValue.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 10.6221, 0, 2, 7, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
            // Writes qualification 6 at 10.4068, following the same lookup, guard and column list
            // as the two statements above.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 10.4068, 0, 2, 6, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
            // Writes qualification 5 at 10.3314, so the four NationId 17 values fall as the
            // qualification number falls: 8, 7, 6 and 5 give 10.8802, 10.6221, 10.4068 and
            // 10.3314.
            base.Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                DriverQualifications = 9 AND
                DriverWorkYears = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-01-01', 10.3314, 0, 2, 5, -1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
        }
        
        /// <summary>
        /// Left empty, so migrating back below this point keeps all six inserted rows and the
        /// configuration values stay as Up left them.
        /// </summary>
        public override void Down()
        {
        }
    }
}
