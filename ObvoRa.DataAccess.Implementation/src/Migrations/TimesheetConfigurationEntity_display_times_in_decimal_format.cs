/*
 * Adds a non-nullable boolean display setting to timesheet configurations and drops it on
 * downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetConfigurationEntity_display_times_in_decimal_format : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "DispalyTimeSpanInDecimalFormat", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Stored choices are lost here; upgrading again starts every row from the column's
            // initial value.
            DropColumn("dbo.TimesheetConfigurationEntities", "DispalyTimeSpanInDecimalFormat");
        }
    }
}
