/*
 * Adds a non-nullable datetime2 ModificationDate column, with precision 7, to the timesheet day
 * settings table and the day schedule table; Down drops both columns in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DayScheduleEntity_add_ModificationDate : DbMigration
    {
        public override void Up()
        {
            // A NOT NULL column needs a value for rows that already exist, so the default of
            // DateTime.MinValue is given. This value is year 1, which datetime2 can store but the
            // older SQL Server datetime type cannot.
            AddColumn("dbo.TimesheetDaySettingsEntities", "ModificationDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2", defaultValue: DateTime.MinValue));
            AddColumn("dbo.DayScheduleEntities", "ModificationDate", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2", defaultValue: DateTime.MinValue));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DayScheduleEntities", "ModificationDate");
            DropColumn("dbo.TimesheetDaySettingsEntities", "ModificationDate");
        }
    }
}
