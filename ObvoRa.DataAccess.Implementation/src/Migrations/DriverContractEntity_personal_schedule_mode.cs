/*
 * Adds two schedule-mode boolean columns, one on driver contracts and one on timesheet events, and
 * removes them in reverse order on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class DriverContractEntity_personal_schedule_mode : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "PersonalScheduleMode", c => c.Boolean(nullable: false));
            // Unlike the contract flag above, this column is nullable, so existing event rows are
            // left holding NULL.
            AddColumn("dbo.TimesheetEventEntities", "PersonalScheduleModeForEventTurnOn", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetEventEntities", "PersonalScheduleModeForEventTurnOn");
            DropColumn("dbo.DriverContractEntities", "PersonalScheduleMode");
        }
    }
}
