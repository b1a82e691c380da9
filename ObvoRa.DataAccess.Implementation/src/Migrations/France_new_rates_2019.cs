/*
 * Seeds four minimal rate rows dated 2019-01-01 for the country whose NationId is 17, one row for
 * each DriverQualifications value from 0 to 3. Every row gets RateValue 10.03, RateType 0,
 * RateCurrencyId 2 and DriverWorkYears -1. Each Sql call is guarded so it inserts only when the
 * country has a rate configuration and no matching row exists yet, so rerunning Up adds no
 * duplicates. The four statements do not depend on one another, and any one of them can skip its
 * insert without affecting the rest.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class France_new_rates_2019 : DbMigration
    {
        public override void Up()
        {
            // The IF maps NationId 17 to a CountryDictionaryEntityId and then to that country's
            // MinimalCountryRateConfigurationEntityId. If the country or its configuration is
            // missing, the lookup yields NULL, NULL > 0 is not true, and nothing is inserted. The
            // second test counts rows that already match currency 2, date 2019-01-01,
            // qualification 0 and that configuration, and only a count of 0 lets the INSERT run.
            // Each lookup must return at most one row, because SQL Server raises an error when a
            // scalar subquery returns several rows.
            Sql("IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND \r\n                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities \r\n                WHERE RateCurrencyId = 2 AND\r\n                DateFrom = '2019-01-01' AND\r\n                DriverQualifications = 0 AND\r\n                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0\r\n                BEGIN\r\n\t                INSERT INTO MinimalCountryRateConfigurationValuesEntities\r\n\t                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)\r\n\t                VALUES ('2019-01-01', 10.03, 0, 2, 0, -1,\r\n\t                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))\r\n                END");
            // This is the same guarded insert with DriverQualifications 1. Only the qualification
            // value in the existence check and in VALUES differs.
            Sql("IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND \r\n                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities \r\n                WHERE RateCurrencyId = 2 AND\r\n                DateFrom = '2019-01-01' AND\r\n                DriverQualifications = 1 AND\r\n                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0\r\n                BEGIN\r\n\t                INSERT INTO MinimalCountryRateConfigurationValuesEntities\r\n\t                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)\r\n\t                VALUES ('2019-01-01', 10.03, 0, 2, 1, -1,\r\n\t                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))\r\n                END");
            // This one handles qualification 2. For example, if a row with qualification 2 already
            // exists for that date, currency and configuration, this call inserts nothing while
            // the other three still run.
            Sql("IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND \r\n                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities \r\n                WHERE RateCurrencyId = 2 AND\r\n                DateFrom = '2019-01-01' AND\r\n                DriverQualifications = 2 AND\r\n                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0\r\n                BEGIN\r\n\t                INSERT INTO MinimalCountryRateConfigurationValuesEntities\r\n\t                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)\r\n\t                VALUES ('2019-01-01', 10.03, 0, 2, 2, -1,\r\n\t                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))\r\n                END");
            // Qualification 3 completes the set 0 to 3. A configuration that had none of these
            // rows ends up with four rows that differ only in DriverQualifications.
            Sql("IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND \r\n                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities \r\n                WHERE RateCurrencyId = 2 AND\r\n                DateFrom = '2019-01-01' AND\r\n                DriverQualifications = 3 AND\r\n                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0\r\n                BEGIN\r\n\t                INSERT INTO MinimalCountryRateConfigurationValuesEntities\r\n\t                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, DriverWorkYears, MinimalCountryRateConfigurationEntityId)\r\n\t                VALUES ('2019-01-01', 10.03, 0, 2, 3, -1,\r\n\t                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))\r\n                END"); 
        }
        
        /// <summary>
        /// Down runs no SQL, so reverting this migration leaves the inserted rate rows in the
        /// table.
        /// </summary>
        public override void Down()
        {
        }
    }
}
