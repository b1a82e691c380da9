/*
 * Recreates the foreign key from returned-overtime detail rows to their timesheet event so that
 * deleting an event also deletes its detail rows.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ReturnedOvertime_force_cascade_delete : DbMigration
    {
        public override void Up()
        {
            // SQL Server cannot change a foreign key's delete rule in place, so the key is dropped
            // and added again with cascadeDelete set.
            DropForeignKey("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            AddForeignKey("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities", "TimesheetEventEntityId", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            AddForeignKey("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities", "TimesheetEventEntityId", cascadeDelete: true);
        }
    }
}
