/*
 * Adds a required IsDeleted flag to VehiclePlaceEntities and drops it again on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddIsDeletedToVehiclePlaces : DbMigration
    {
        public override void Up()
        {
            // Existing rows get false, since a non-nullable column needs a value.
            AddColumn("dbo.VehiclePlaceEntities", "IsDeleted", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehiclePlaceEntities", "IsDeleted");
        }
    }
}
