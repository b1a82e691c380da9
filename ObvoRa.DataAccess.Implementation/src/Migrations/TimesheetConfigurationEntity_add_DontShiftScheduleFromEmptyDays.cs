/*
 * Adds the non-null UseScheduleFromEmptyDays flag to timesheet configurations and sets it true on
 * every existing row.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetConfigurationEntity_add_DontShiftScheduleFromEmptyDays : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "UseScheduleFromEmptyDays", c => c.Boolean(nullable: false));
            // Must follow AddColumn so the column exists; Down drops the column and loses every
            // stored value.
            Sql("Update dbo.TimesheetConfigurationEntities Set UseScheduleFromEmptyDays = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "UseScheduleFromEmptyDays");
        }
    }
}
