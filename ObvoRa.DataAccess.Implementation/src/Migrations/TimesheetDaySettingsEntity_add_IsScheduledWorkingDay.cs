/*
 * Adds the required boolean IsScheduledWorkingDay to TimesheetDaySettingsEntities and seeds it
 * from IsWorkingDay. Down drops the column.
 */
using System;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class TimesheetDaySettingsEntity_add_IsScheduledWorkingDay : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetDaySettingsEntities", "IsScheduledWorkingDay", c => c.Boolean(nullable: false));
            // Only true values are copied. A row with IsWorkingDay = 1 gets 1, and every other row
            // keeps the initial false.
            Sql("Update TableToUpdate Set TableToUpdate.IsScheduledWorkingDay = 1 From dbo.TimesheetDaySettingsEntities As TableToUpdate Where TableToUpdate.IsWorkingDay = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetDaySettingsEntities", "IsScheduledWorkingDay");
        }
    }
}
