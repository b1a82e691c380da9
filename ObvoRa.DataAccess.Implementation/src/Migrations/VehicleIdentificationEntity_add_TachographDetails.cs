/*
 * Adds two nullable text columns, TachographManufacturer and TachographGeneration, to
 * VehicleIdentificationEntities and removes them on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VehicleIdentificationEntity_add_TachographDetails : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleIdentificationEntities", "TachographManufacturer", c => c.String());
            AddColumn("dbo.VehicleIdentificationEntities", "TachographGeneration", c => c.String());
        }
        
        public override void Down()
        {
            // The columns are dropped in reverse order of creation, and the values they hold are
            // lost.
            DropColumn("dbo.VehicleIdentificationEntities", "TachographGeneration");
            DropColumn("dbo.VehicleIdentificationEntities", "TachographManufacturer");
        }
    }
}
