/*
 * Adds, from 2018-01-01, an allowance of 246 and an accommodation amount of 226 for the
 * configuration of the country with NationId 13, both with type 1 and currency 2. Each insert goes
 * to its own table under the same guard: the configuration lookup must resolve to a positive id,
 * and no row for that currency, date and configuration may exist yet. A missing country or
 * configuration makes the guard NULL, so nothing is inserted.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class GermanyMinimalPayment_new_rates_01_01_2018 : DbMigration
    {
        public override void Up()
        {
            // Allowance insert; the duplicate check ignores AllowanceValue and AllowanceType, so
            // any existing currency 2 allowance dated 2018-01-01 on this configuration blocks it.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAllowanceEntities 
                WHERE AllowanceCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13))) = 0
                BEGIN
                    INSERT INTO MinimalCountryRateConfigurationAllowanceEntities
                    (DateFrom, AllowanceValue, AllowanceType, AllowanceCurrencyId, MinimalCountryRateConfigurationEntityId)
                    VALUES('2018-01-01', 246, 1, 2,
                      (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)))
                END");
            // Accommodation insert, checked independently of the allowance, so one can be added
            // while the other is skipped.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)) > 0 AND
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationAccomodationEntities 
                WHERE AccomodationCurrencyId = 2 AND
                DateFrom = '2018-01-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13))) = 0
                BEGIN
                    INSERT INTO MinimalCountryRateConfigurationAccomodationEntities
                    (DateFrom, AccomodationValue, AccomodationType, AccomodationCurrencyId, MinimalCountryRateConfigurationEntityId)
                    VALUES('2018-01-01', 226, 1, 2,
                      (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 13)))
                END");
        }
        
        /// <summary>
        /// Empty, so reverting keeps both inserted rows.
        /// </summary>
        public override void Down()
        {
        }
    }
}
