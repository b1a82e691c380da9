/*
 * Adds a non-nullable integer Source column to VehicleActivityEntities on upgrade, and Down drops
 * it, returning the table to its prior shape.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSourceColumnToVehicleActivity : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleActivityEntities", "Source", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleActivityEntities", "Source");
        }
    }
}
