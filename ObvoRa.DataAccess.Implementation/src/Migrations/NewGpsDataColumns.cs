namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class NewGpsDataColumns : DbMigration
    {
        public override void Up()
        {
            DropIndex("dbo.GpsDataEntities", new[] { "DriverEntityId" });
            AddColumn("dbo.GpsDataEntities", "VehicleEntityId", c => c.Int());
            AddColumn("dbo.GpsDataEntities", "Verified", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("dbo.GpsDataEntities", "InProgress", c => c.Boolean(nullable: false, defaultValue: false));
            AlterColumn("dbo.GpsDataEntities", "DriverEntityId", c => c.Int());
            CreateIndex("dbo.GpsDataEntities", "DriverEntityId");
            CreateIndex("dbo.GpsDataEntities", "VehicleEntityId");
            AddForeignKey("dbo.GpsDataEntities", "VehicleEntityId", "dbo.VehicleEntities", "VehicleEntityId");
            DropColumn("dbo.GpsDataEntities", "Vehicle");
        }
        
        public override void Down()
        {
            AddColumn("dbo.GpsDataEntities", "Vehicle", c => c.String());
            DropForeignKey("dbo.GpsDataEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropIndex("dbo.GpsDataEntities", new[] { "VehicleEntityId" });
            DropIndex("dbo.GpsDataEntities", new[] { "DriverEntityId" });
            AlterColumn("dbo.GpsDataEntities", "DriverEntityId", c => c.Int(nullable: false));
            DropColumn("dbo.GpsDataEntities", "InProgress");
            DropColumn("dbo.GpsDataEntities", "Verified");
            DropColumn("dbo.GpsDataEntities", "VehicleEntityId");
            CreateIndex("dbo.GpsDataEntities", "DriverEntityId");
        }
    }
}
