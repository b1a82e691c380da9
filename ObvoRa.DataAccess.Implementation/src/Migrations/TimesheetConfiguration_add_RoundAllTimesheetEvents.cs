/*
 * Adds a required RoundAllTimesheetEvents flag to dbo.TimesheetConfigurationEntities.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfiguration_add_RoundAllTimesheetEvents : DbMigration
    {
        public override void Up()
        {
            // The default of false lets the non-null column be added to a table that already has
            // rows.
            AddColumn("dbo.TimesheetConfigurationEntities", "RoundAllTimesheetEvents", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "RoundAllTimesheetEvents");
        }
    }
}
