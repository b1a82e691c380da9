/*
 * Adds the IncludeSanitaryAddition flag to dbo.MinimalCountryRateConfigurationEntities, with false
 * as the value for existing rows. It also seeds one country-addition row for the configuration of
 * the country whose NationId is 6. Down drops only the column, so the inserted addition row stays.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_add_IncludeSanitaryAddition : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeSanitaryAddition", c => c.Boolean(nullable: false, defaultValue: false));
            
            // The insert runs only when that country has a configuration row and there is not yet
            // an addition row with currency 2 and DateFrom 2017-06-01, so running the script again
            // adds nothing. If the country has no configuration, the first subquery yields NULL.
            // Because NULL > 0 is not true, nothing is inserted.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 6)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationCountryAdditionEntities
                WHERE AdditionCurrencyId = 2 AND
                DateFrom = '2017-06-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 6))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationCountryAdditionEntities
	                (DateFrom, AdditionValue, AdditionCurrencyId, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2017-06-01', 36.6810, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 6)))
                END");
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeSanitaryAddition");
        }
    }
}
