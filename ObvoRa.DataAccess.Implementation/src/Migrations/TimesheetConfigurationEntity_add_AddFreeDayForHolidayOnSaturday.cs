/*
 * Adds a required boolean AddFreeDayForHolidayOnSaturday column to timesheet configurations and
 * sets it to true on every existing row; Down drops the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_AddFreeDayForHolidayOnSaturday : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "AddFreeDayForHolidayOnSaturday", c => c.Boolean(nullable: false));
            // Depends on the column added just above, and overwrites whatever value existing rows
            // received when it was added.
            Sql("Update TimesheetConfigurationEntities Set AddFreeDayForHolidayOnSaturday = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "AddFreeDayForHolidayOnSaturday");
        }
    }
}
