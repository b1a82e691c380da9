/*
 * A migration that adds one required Boolean column, MapOnlyMinimalBreaks, to
 * TimesheetConfigurationEntities and drops it on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfiguration_add_MapOnlyMinimalBreaks : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "MapOnlyMinimalBreaks", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Rolling back removes the column and every stored setting in it.
            DropColumn("dbo.TimesheetConfigurationEntities", "MapOnlyMinimalBreaks");
        }
    }
}
