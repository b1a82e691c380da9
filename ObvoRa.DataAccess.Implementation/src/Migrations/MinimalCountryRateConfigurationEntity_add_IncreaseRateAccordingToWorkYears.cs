/*
 * Migration that adds a required boolean IncreaseRateAccordingToWorkYears column to
 * dbo.MinimalCountryRateConfigurationEntities, and Down removes it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_add_IncreaseRateAccordingToWorkYears : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncreaseRateAccordingToWorkYears", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // When the migration is reverted, the values stored in this flag are lost along with
            // the column.
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncreaseRateAccordingToWorkYears");
        }
    }
}
