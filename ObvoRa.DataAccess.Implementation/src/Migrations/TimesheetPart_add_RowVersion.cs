/*
 * Adds a rowversion column to timesheet parts; Down drops it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPart_add_RowVersion : DbMigration
    {
        public override void Up()
        {
            // SQL Server sets rowversion on every insert and update, and timestamp: true makes EF
            // check it as a concurrency token.
            AddColumn("dbo.TimesheetPartEntities", "RowVersion", c => c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "RowVersion");
        }
    }
}
