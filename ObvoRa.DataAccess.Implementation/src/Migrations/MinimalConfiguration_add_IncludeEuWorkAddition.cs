/*
 * Adds a required IncludeEuWorkAddition flag to minimal country rate configurations and turns it
 * on for all existing rows; Down drops the column, losing its values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalConfiguration_add_IncludeEuWorkAddition : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeEuWorkAddition", c => c.Boolean(nullable: false));
            // Replaces the default value that existing rows received when the column was added, so
            // every current configuration starts with the flag set.
            Sql(@"Update dbo.MinimalCountryRateConfigurationEntities Set IncludeEuWorkAddition = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeEuWorkAddition");
        }
    }
}
