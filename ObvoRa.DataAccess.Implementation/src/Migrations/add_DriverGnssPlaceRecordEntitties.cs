using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class add_DriverGnssPlaceRecordEntitties : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(add_DriverGnssPlaceRecordEntitties));
        
        string IMigrationMetadata.Id
        {
            get { return "201911141000296_add_DriverGnssPlaceRecordEntitties"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.DriverGnssPlaceRecordEntities",
                c => new
                    {
                        DriverGnssPlaceRecordEntityId = c.Long(nullable: false, identity: true),
                        GnssTimeStamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        GnssLatitude = c.Single(nullable: false),
                        GnssLongitude = c.Single(nullable: false),
                        DriverVersion = c.Int(nullable: false),
                        DriverCardEntityId = c.Int(nullable: false),
                        ImportDateTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreationDateTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        ImportUser = c.String(),
                        CreationUser = c.String(),
                    })
                .PrimaryKey(t => t.DriverGnssPlaceRecordEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId)
                .Index(t => t.DriverCardEntityId);
            
            AddColumn("dbo.DriverPlaceEntities", "GnssTimeStamp", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverPlaceEntities", "GnssLatitude", c => c.Single());
            AddColumn("dbo.DriverPlaceEntities", "GnssLongitude", c => c.Single());
            AddColumn("dbo.VehicleGnssPlaceRecordEntities", "OdometerValue", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DriverGnssPlaceRecordEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.DriverGnssPlaceRecordEntities", new[] { "DriverCardEntityId" });
            DropColumn("dbo.VehicleGnssPlaceRecordEntities", "OdometerValue");
            DropColumn("dbo.DriverPlaceEntities", "GnssLongitude");
            DropColumn("dbo.DriverPlaceEntities", "GnssLatitude");
            DropColumn("dbo.DriverPlaceEntities", "GnssTimeStamp");
            DropTable("dbo.DriverGnssPlaceRecordEntities");
        }
    }
}
