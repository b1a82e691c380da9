/*
 * Adds two print options to timesheet configurations, sets both to true on every existing row, and
 * drops them in reverse order on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetConfiguration_add_properties : DbMigration
    {
        public override void Up()
        {
            // Both columns must exist before the update below runs; the update touches only rows
            // present at migration time.
            AddColumn("dbo.TimesheetConfigurationEntities", "PrintTimesheetAmounts", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "PrintTimesheetLeaveApplications", c => c.Boolean(nullable: false));

            // Default values for added config properties
            Sql("Update dbo.TimesheetConfigurationEntities Set PrintTimesheetAmounts = 1, PrintTimesheetLeaveApplications = 1");
        }
        
        public override void Down()
        {
            // Dropped in reverse order of creation.
            DropColumn("dbo.TimesheetConfigurationEntities", "PrintTimesheetLeaveApplications");
            DropColumn("dbo.TimesheetConfigurationEntities", "PrintTimesheetAmounts");
        }
    }
}
