/*
 * Adds a required boolean column IncludeAdditionForHolidayWork to
 * MinimalCountryRateConfigurationEntities and drops it on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_add_IncludeAdditionForHolidayWork : DbMigration
    {
        public override void Up()
        {
            // Because the column is non-nullable, existing rows need a value, and EF supplies a
            // default of false for them.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForHolidayWork", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAdditionForHolidayWork");
        }
    }
}
