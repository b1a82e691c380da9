/*
 * Adds a required boolean SplitActivity column to ActivityToEventMappingsConfigurationEntities on
 * upgrade and drops it, with its stored values, on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class ActivityToEventMappingsConfigurationEntity_add_SplitActivity : DbMigration
    {
        public override void Up()
        {
            // No defaultValue is given here, unlike the timesheet flag migration, which sets true
            // explicitly.
            AddColumn("dbo.ActivityToEventMappingsConfigurationEntities", "SplitActivity", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ActivityToEventMappingsConfigurationEntities", "SplitActivity");
        }
    }
}
