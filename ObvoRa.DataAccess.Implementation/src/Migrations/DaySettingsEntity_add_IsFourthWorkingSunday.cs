/*
 * Adds an IsFourthWorkingSunday flag column to timesheet day settings; Down drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DaySettingsEntity_add_IsFourthWorkingSunday : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable, so the false default fills every row already in the
            // table.
            AddColumn("dbo.TimesheetDaySettingsEntities", "IsFourthWorkingSunday", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetDaySettingsEntities", "IsFourthWorkingSunday");
        }
    }
}
