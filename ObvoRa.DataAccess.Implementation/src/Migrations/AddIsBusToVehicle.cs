/*
 * Adds a non-null boolean IsBus column to the vehicle table, filling existing rows with false, and
 * Down drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddIsBusToVehicle : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleEntities", "IsBus", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleEntities", "IsBus");
        }
    }
}
