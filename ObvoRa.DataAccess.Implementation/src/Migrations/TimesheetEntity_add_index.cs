/*
 * Creates an index on DriverEntityId in the timesheet table, and Down drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEntity_add_index : DbMigration
    {
        public override void Up()
        {
            CreateIndex("dbo.TimesheetEntities", "DriverEntityId");
        }
        
        public override void Down()
        {
            // DropIndex finds the index by table and column list, so this list must match Up.
            DropIndex("dbo.TimesheetEntities", new[] { "DriverEntityId" });
        }
    }
}
