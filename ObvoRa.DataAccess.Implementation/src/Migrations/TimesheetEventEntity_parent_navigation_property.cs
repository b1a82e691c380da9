/*
 * Renames a column of the timesheet event table together with the index built on it, so stored
 * values are kept and only the names change.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventEntity_parent_navigation_property : DbMigration
    {
        public override void Up()
        {
            RenameColumn(table: "dbo.TimesheetEventEntities", name: "TimesheetEventEntity_TimesheetEventEntityId", newName: "TimesheetParentEventEntityId");
            RenameIndex(table: "dbo.TimesheetEventEntities", name: "IX_TimesheetEventEntity_TimesheetEventEntityId", newName: "IX_TimesheetParentEventEntityId");
        }
        
        public override void Down()
        {
            // Down undoes the two renames in the opposite order from Up, index first and then
            // column, restoring both names.
            RenameIndex(table: "dbo.TimesheetEventEntities", name: "IX_TimesheetParentEventEntityId", newName: "IX_TimesheetEventEntity_TimesheetEventEntityId");
            RenameColumn(table: "dbo.TimesheetEventEntities", name: "TimesheetParentEventEntityId", newName: "TimesheetEventEntity_TimesheetEventEntityId");
        }
    }
}
