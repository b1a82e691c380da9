/*
 * Adds three required integer columns, AverageSpeed, MaxSpeed and SimilarEvents, to the vehicle
 * event table only; Down drops them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSpeedInfoToFaultsAndEvents : DbMigration
    {
        public override void Up()
        {
            // The column is non-nullable, so rows already present need a value; EF's SQL Server
            // generator supplies the type default, 0.
            AddColumn("dbo.VehicleEventEntities", "AverageSpeed", c => c.Int(nullable: false));
            AddColumn("dbo.VehicleEventEntities", "MaxSpeed", c => c.Int(nullable: false));
            AddColumn("dbo.VehicleEventEntities", "SimilarEvents", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleEventEntities", "SimilarEvents");
            DropColumn("dbo.VehicleEventEntities", "MaxSpeed");
            DropColumn("dbo.VehicleEventEntities", "AverageSpeed");
        }
    }
}
