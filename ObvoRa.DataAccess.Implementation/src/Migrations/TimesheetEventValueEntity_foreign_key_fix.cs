/*
 * Leaves TimesheetEventEntityId as the only link from value rows to timesheet events, with
 * cascading delete; Down rebuilds the second column, its index and both foreign keys.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventValueEntity_foreign_key_fix : DbMigration
    {
        public override void Up()
        {
            // Both foreign keys are dropped before the indexes and the column, because SQL Server
            // will not drop a column that a constraint or index still uses.
            DropForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropIndex("dbo.TimesheetEventValueEntities", new[] { "TimesheetEventEntityId" });
            DropIndex("dbo.TimesheetEventValueEntities", new[] { "TimesheetEventEntity_TimesheetEventEntityId" });
            DropColumn("dbo.TimesheetEventValueEntities", "TimesheetEventEntity_TimesheetEventEntityId");
            // The index and key are recreated so that the remaining key can carry cascadeDelete,
            // which removes value rows when their event is deleted.
            CreateIndex("dbo.TimesheetEventValueEntities", "TimesheetEventEntityId");
            AddForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntityId", "dbo.TimesheetEventEntities", "TimesheetEventEntityId", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropIndex("dbo.TimesheetEventValueEntities", new[] { "TimesheetEventEntityId" });
            AddColumn("dbo.TimesheetEventValueEntities", "TimesheetEventEntity_TimesheetEventEntityId", c => c.Int(nullable: false));
            CreateIndex("dbo.TimesheetEventValueEntities", "TimesheetEventEntity_TimesheetEventEntityId");
            CreateIndex("dbo.TimesheetEventValueEntities", "TimesheetEventEntityId");
            // These keys are added without cascadeDelete, so after a rollback, deleting an event
            // that still has value rows is refused.
            AddForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntityId", "dbo.TimesheetEventEntities", "TimesheetEventEntityId");
            AddForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities", "TimesheetEventEntityId");
        }
    }
}
