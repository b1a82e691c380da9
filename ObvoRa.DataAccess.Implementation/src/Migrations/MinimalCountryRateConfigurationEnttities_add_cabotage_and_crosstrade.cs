/*
 * Adds two non-null boolean flags to minimal country rate configurations and sets them true on
 * existing rows. It then replaces nation 12's rate values: it deletes its 10.0 values and runs one
 * statement per entity from GetCzechRepublicRatesForFebruary2022. Down drops only the columns, so
 * the rate changes stay.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;
    
    public partial class MinimalCountryRateConfigurationEnttities_add_cabotage_and_crosstrade : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeCabotage", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeCrossTrade", c => c.Boolean(nullable: false, defaultValue: false));
            // The columns are added with default false so existing rows can be filled. This update
            // turns every existing row to 1, while rows inserted later still default to false.
            Sql("Update dbo.MinimalCountryRateConfigurationEntities Set IncludeCabotage = 1, IncludeCrossTrade = 1");

            // Each nested "=" subquery must return at most one row or SQL Server raises an error.
            // No match yields NULL and deletes nothing.
            Sql(@"Delete From MinimalCountryRateConfigurationValuesEntities Where MinimalCountryRateConfigurationEntityId = (Select MinimalCountryRateConfigurationEntityId From MinimalCountryRateConfigurationEntities Where CountryId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where NationId = 12)) And RateValue = 10.0");
            var czNationId = 12;
            // The statements run after the delete, in the order the rates are enumerated.
            foreach (MinimalCountryRateConfigurationValuesEntity rate in MinimalCountryRateConfiguration.GetCzechRepublicRatesForFebruary2022())
            {
                Sql(rate.ToUpdateSql(czNationId));
            }
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeCrossTrade");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeCabotage");
        }
    }
}
