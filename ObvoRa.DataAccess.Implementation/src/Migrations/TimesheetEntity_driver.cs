/*
 * Up adds a foreign key from the existing DriverEntityId column of dbo.TimesheetEntities to
 * dbo.DriverEntities, and Down removes only that constraint.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEntity_driver : DbMigration
    {
        public override void Up()
        {
            AddForeignKey("dbo.TimesheetEntities", "DriverEntityId", "dbo.DriverEntities", "DriverEntityId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TimesheetEntities", "DriverEntityId", "dbo.DriverEntities");
        }
    }
}
