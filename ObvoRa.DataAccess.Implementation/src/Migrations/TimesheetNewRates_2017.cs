/*
 * Seeds minimum-rate configuration rows dated 2017-01-01 through seven SQL batches in Up, each an
 * IF guard around one INSERT. One batch adds a rate of 2000 (RateType 1, no currency) under the
 * configuration whose CountryId is null and ExchangeRateType is 0. Two batches target the
 * configuration of the country with NationId 13: a rate of 8.84 (RateType 0, currency 2) and an
 * allowance of 241 (AllowanceType 1, currency 2). The last four add 9.76 (RateType 0, currency 2)
 * for the NationId 17 configuration, one row per DriverQualifications value 0 to 3. Down is empty.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetNewRates_2017 : DbMigration
    {
        /// <summary>
        /// Each guard has two parts. First the parent must exist: the null-country batch needs
        /// exactly one matching configuration or it is skipped; the country batches test parent id
        /// &gt; 0, which is unknown when no parent is found, so the IF is skipped, while more than
        /// one country or parent row makes the scalar subquery raise an error. Second no matching
        /// row may exist for that date: the NationId 13 wage check compares only currency and date,
        /// the allowance check ignores AllowanceType, but the NationId 17 checks include
        /// DriverQualifications, so if only qualification 2 exists, rows for 0, 1 and 3 are still
        /// inserted.
        /// </summary>
        public override void Up()
        {
            // First set 2000 as minimal wage rate for 2017 for International
            Sql(@"IF (SELECT COUNT(0) FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0) = 1 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId IS NULL AND
                    DateFrom = '2017-01-01' AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0)) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2017-01-01', 2000, 1, NULL,
	                        (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId Is Null And ExchangeRateType = 0))
                    END");

            // Set again 8.84 as wage rate for Austria for 2017 in EUR
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)) > 0 AND
                    (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                    WHERE RateCurrencyId = 2 AND
                    DateFrom = '2017-01-01' AND
                    MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13))) = 0
                    BEGIN
	                    INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                    (DateFrom, RateValue, RateType, RateCurrencyId, MinimalCountryRateConfigurationEntityId)
	                    VALUES ('2017-01-01', 8.84, 0, 2,
	                      (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)))
                    END");

            // Set 241 EUR as accommodation sum for Austria with 2 people in the room. AllowanceType 1 = ForCouple
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAllowanceEntities 
                WHERE AllowanceCurrencyId = 2 AND
                DateFrom = '2017-01-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13))) = 0
                BEGIN
                    INSERT INTO MinimalCountryRateConfigurationAllowanceEntities
                    (DateFrom, AllowanceValue, AllowanceType, AllowanceCurrencyId, MinimalCountryRateConfigurationEntityId)
                    VALUES('2017-01-01', 241, 1, 2,
                      (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)))
                END");

            // Now for Germany in 2017

            // Set 9.76 as minimal wage rate for Germany in EUR for 2017 as default valaue for Driver Qualifications = 0. GlobalRefData.Pickup.Columns.Qualifications.NotSet
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2017-01-01' AND
                DriverQualifications = 0 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2017-01-01', 9.76, 0, 2, 0,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Set 9.76 as minimal wage rate for Germany in EUR for 2017 as value for Driver Qualifications = 1. GlobalRefData.Pickup.Columns.Qualifications.Marginal
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2017-01-01' AND
                DriverQualifications = 1 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2017-01-01', 9.76, 0, 2, 1,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Set 9.76 as minimal wage rate for Germany in EUR for 2017 as value for Driver Qualifications = 2. GlobalRefData.Pickup.Columns.Qualifications.Professional
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2017-01-01' AND
                DriverQualifications = 2 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2017-01-01', 9.76, 0, 2, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");

            // Set 9.76 as minimal wage rate for Germany in EUR for 2017 as value for Driver Qualifications = 3. GlobalRefData.Pickup.Columns.Qualifications.TrailerPro
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationValuesEntities 
                WHERE RateCurrencyId = 2 AND
                DateFrom = '2017-01-01' AND
                DriverQualifications = 3 AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationValuesEntities
	                (DateFrom, RateValue, RateType, RateCurrencyId, DriverQualifications, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2017-01-01', 9.76, 0, 2, 3,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
        }
        
        /// <summary>
        /// Reverting leaves every inserted row in place, and since the guards then find those rows,
        /// applying Up again inserts nothing; rows that existed before Up are never changed, as the
        /// batches only insert.
        /// </summary>
        public override void Down()
        {
        }
    }
}
