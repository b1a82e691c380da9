/*
 * Adds a nullable boolean IsWorkingDay to dbo.TimesheetDaySettingsEntities; Down drops it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetDaySettingsEntity_add_IsWorkingDay : DbMigration
    {
        public override void Up()
        {
            // The column is nullable and gets no update, so every existing row starts as NULL.
            AddColumn("dbo.TimesheetDaySettingsEntities", "IsWorkingDay", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetDaySettingsEntities", "IsWorkingDay");
        }
    }
}
