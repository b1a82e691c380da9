/*
 * Adds a nullable string TrimbleId column to the driver and vehicle tables. Down drops both
 * columns, which loses any values stored in them.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTrimbleId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "TrimbleId", c => c.String());
            AddColumn("dbo.VehicleEntities", "TrimbleId", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleEntities", "TrimbleId");
            DropColumn("dbo.DriverEntities", "TrimbleId");
        }
    }
}
