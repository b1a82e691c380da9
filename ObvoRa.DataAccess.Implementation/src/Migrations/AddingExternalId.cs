/*
 * Up adds ExternalId to DriverEntities and RegistryNumber to VehicleEntities, then drops TrimbleId
 * and TransicsId from both tables; Down undoes these steps in reverse.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingExternalId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "ExternalId", c => c.String());
            AddColumn("dbo.VehicleEntities", "RegistryNumber", c => c.String());
            // Dropping discards these columns' values, and no step copies them into the new
            // columns.
            DropColumn("dbo.DriverEntities", "TrimbleId");
            DropColumn("dbo.DriverEntities", "TransicsId");
            DropColumn("dbo.VehicleEntities", "TrimbleId");
            DropColumn("dbo.VehicleEntities", "TransicsId");
        }
        
        /// <summary>
        /// Columns re-created here come back empty, because the old values were lost when Up
        /// dropped them.
        /// </summary>
        public override void Down()
        {
            AddColumn("dbo.VehicleEntities", "TransicsId", c => c.String());
            AddColumn("dbo.VehicleEntities", "TrimbleId", c => c.String());
            AddColumn("dbo.DriverEntities", "TransicsId", c => c.String());
            AddColumn("dbo.DriverEntities", "TrimbleId", c => c.String());
            DropColumn("dbo.VehicleEntities", "RegistryNumber");
            DropColumn("dbo.DriverEntities", "ExternalId");
        }
    }
}
