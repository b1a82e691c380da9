/*
 * Adds a required integer OdometerValue column to DriverPlaceEntities; Down drops it again,
 * discarding any values stored in it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverPlaceEntity_OdometerValue : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverPlaceEntities", "OdometerValue", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverPlaceEntities", "OdometerValue");
        }
    }
}
