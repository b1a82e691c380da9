/*
 * Adds two required columns to the minimal country rate configuration table and an optional
 * DriverQualifications column to its values table. It then deletes the configuration row found
 * through the country whose NationId is 17, along with that row's values. Down only removes the
 * three columns, so the deleted rows are not restored.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_France_configuration : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAllowanceOverhangToPayment", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "ExchangeRateType", c => c.Int(nullable: false));
            // Unlike the two columns above, this column is nullable, so existing value rows keep
            // null.
            AddColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "DriverQualifications", c => c.Int());
            // Value rows are deleted first, so no values are left pointing at the configuration
            // removed next. The subquery is compared with =, so it must yield at most one id. No
            // match deletes nothing, and several matches make the statement fail.
            Sql(@"DELETE FROM [MinimalCountryRateConfigurationValuesEntities]
                  WHERE [MinimalCountryRateConfigurationEntityId] = 
                  (SELECT [MinimalCountryRateConfigurationEntityId] From MinimalCountryRateConfigurationEntities
                   INNER JOIN CountryDictionaryEntities On CountryDictionaryEntityId = CountryId
                   WHERE NationId = 17)");
            // This runs the same lookup against the parent table once its value rows are gone.
            Sql(@"DELETE FROM [MinimalCountryRateConfigurationEntities]
                  WHERE [MinimalCountryRateConfigurationEntityId] = 
                  (SELECT [MinimalCountryRateConfigurationEntityId] From MinimalCountryRateConfigurationEntities
                   INNER JOIN CountryDictionaryEntities On CountryDictionaryEntityId = CountryId
                   WHERE NationId = 17)");
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "DriverQualifications");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "ExchangeRateType");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAllowanceOverhangToPayment");
        }
    }
}
