/*
 * Adds a nullable CalculationStartDate column to MinimalCountryRateConfigurationEntities and drops
 * it on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_add_CalculationStartDate : DbMigration
    {
        public override void Up()
        {
            // The datetime2 store type with precision 7 keeps the full DateTime range and 100 ns
            // ticks, and existing rows get NULL.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "CalculationStartDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "CalculationStartDate");
        }
    }
}
