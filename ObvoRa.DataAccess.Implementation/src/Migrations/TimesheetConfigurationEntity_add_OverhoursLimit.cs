/*
 * Adds a non-nullable long OverhoursLimit column to the timesheet configuration table and fills
 * every existing row with a limit stored as TimeSpan ticks.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_OverhoursLimit : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "OverhoursLimit", c => c.Long(nullable: false));
            // At 36,000,000,000 ticks per hour, 416 hours come to 14,976,000,000,000 ticks, which
            // is the number written by the update.
            TimeSpan span = new TimeSpan(416, 0, 0);
            Sql("Update dbo.TimesheetConfigurationEntities Set OverhoursLimit=" + span.Ticks);
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "OverhoursLimit");
        }
    }
}
