/*
 * Adds a nullable string serial number and a nullable int major version, both for the tachograph,
 * to dbo.VehicleSession; Down removes both, the last one added first.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tachograph_serialno : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehicleSession", "Tachograph_SerialNumber", c => c.String());
            AddColumn("dbo.VehicleSession", "Tachograph_VersionMajor", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.VehicleSession", "Tachograph_VersionMajor");
            DropColumn("dbo.VehicleSession", "Tachograph_SerialNumber");
        }
    }
}
