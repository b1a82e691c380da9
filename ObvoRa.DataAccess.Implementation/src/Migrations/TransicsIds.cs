/*
 * Adds a nullable string TransicsId column to the driver and vehicle tables; Down drops both in
 * reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TransicsIds : DbMigration
    {
        public override void Up()
        {
            // Existing rows get NULL, since no default is given.
            AddColumn("dbo.DriverEntities", "TransicsId", c => c.String());
            AddColumn("dbo.VehicleEntities", "TransicsId", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleEntities", "TransicsId");
            DropColumn("dbo.DriverEntities", "TransicsId");
        }
    }
}
