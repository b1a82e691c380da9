/*
 * Adds a non-nullable integer Source column to the driver, vehicle and trip tables, and Down drops
 * them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class add_EntitySource : DbMigration
    {
        public override void Up()
        {
            // The column is not nullable, so rows already in these tables must get a value when it
            // is added.
            AddColumn("dbo.DriverEntities", "Source", c => c.Int(nullable: false));
            AddColumn("dbo.VehicleEntities", "Source", c => c.Int(nullable: false));
            AddColumn("dbo.TripEntities", "Source", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "Source");
            DropColumn("dbo.VehicleEntities", "Source");
            DropColumn("dbo.DriverEntities", "Source");
        }
    }
}
