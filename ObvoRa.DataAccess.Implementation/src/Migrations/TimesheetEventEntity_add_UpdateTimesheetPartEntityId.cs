/*
 * Moves timesheet events from a parent-event link to a required part link. Child events first copy
 * their parent's TimesheetPartEntityId. Then the self-referencing key, the related indexes and the
 * parent column are dropped, and the part column becomes non-nullable. Down restores the structure
 * but not the parent ids.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventEntity_add_UpdateTimesheetPartEntityId : DbMigration
    {
        public override void Up()
        {
            // For each event with a parent, fills the part id from the parent's row; Top 1 keeps
            // the subquery to one value. This must run before the parent column is dropped.
            Sql(@"UPDATE ChildEvents
            SET
                TimesheetPartEntityId = (Select Top 1 TimesheetPartEntityId From TimesheetEventEntities Where TimesheetEventEntityId = ChildEvents.TimesheetParentEventEntityId )
            FROM
                TimesheetEventEntities AS ChildEvents
            WHERE
                TimesheetParentEventEntityId Is Not Null");

            // Drops this index by name only if it exists, so the step works either way.
            Sql(@"IF EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_TimesheetEventEntities_EventTypeName_TimesheetPartEntityId_TimesheetParentEventEntityId_IncludeColumn_TimesheetPartEntityIdTi')
                  DROP INDEX IX_TimesheetEventEntities_EventTypeName_TimesheetPartEntityId_TimesheetParentEventEntityId_IncludeColumn_TimesheetPartEntityIdTi On dbo.TimesheetEventEntities");

            // Removes an alternately named self-referencing foreign key only when present.
            Sql("IF object_id(N'[dbo].[FK_dbo.TimesheetEventEntities_dbo.TimesheetEventEntities_TimesheetEventEntity_TimesheetEventEntityId]', N'F') IS NOT NULL\r\n                  ALTER TABLE [dbo].[TimesheetEventEntities] DROP CONSTRAINT [FK_dbo.TimesheetEventEntities_dbo.TimesheetEventEntities_TimesheetEventEntity_TimesheetEventEntityId]");

            DropForeignKey("dbo.TimesheetEventEntities", "TimesheetParentEventEntityId", "dbo.TimesheetEventEntities");
            DropIndex("dbo.TimesheetEventEntities", new[] { "TimesheetParentEventEntityId" });
            DropIndex("dbo.TimesheetEventEntities", new[] { "TimesheetPartEntityId" });

            // Fails if any row still holds null, such as an event whose part id was never set and
            // had no parent to copy from.
            AlterColumn("dbo.TimesheetEventEntities", "TimesheetPartEntityId", c => c.Int(nullable: false));

            CreateIndex("dbo.TimesheetEventEntities", "TimesheetPartEntityId");

            // Dropped last, once its foreign key and index are gone.
            DropColumn("dbo.TimesheetEventEntities", "TimesheetParentEventEntityId");
        }
        
        /// <summary>
        /// Reverses Up, but the re-added parent column stays null because the removed ids are not
        /// restored.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.TimesheetEventEntities", "TimesheetParentEventEntityId", c => c.Int());
            DropIndex("dbo.TimesheetEventEntities", new[] { "TimesheetPartEntityId" });
            AlterColumn("dbo.TimesheetEventEntities", "TimesheetPartEntityId", c => c.Int());
            CreateIndex("dbo.TimesheetEventEntities", "TimesheetPartEntityId");
            CreateIndex("dbo.TimesheetEventEntities", "TimesheetParentEventEntityId");
            AddForeignKey("dbo.TimesheetEventEntities", "TimesheetParentEventEntityId", "dbo.TimesheetEventEntities", "TimesheetEventEntityId");
        }
    }
}
