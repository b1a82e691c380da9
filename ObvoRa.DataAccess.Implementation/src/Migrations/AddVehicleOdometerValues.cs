namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddVehicleOdometerValues : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddVehicleOdometerValues));

        public override void Up()
        {
            CreateTable(
                "dbo.VehicleOdometerEntities",
                c => new
                    {
                        VehicleOdometerEntityId = c.Long(nullable: false, identity: true),
                        Date = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        FirstUse = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        LastUse = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        OdometerBegin = c.Int(nullable: false),
                        OdometerEnd = c.Int(nullable: false),
                        DriverCardEntityId = c.Int(nullable: false),
                        Distance = c.Int(),
                        VehicleIdentificationEntityId = c.Int(nullable: false),
                        ModifiedDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        DeletedDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.VehicleOdometerEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.DriverCardEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
        }

        public override void Down()
        {
            DropForeignKey("dbo.VehicleOdometerEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleOdometerEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.VehicleOdometerEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleOdometerEntities", new[] { "DriverCardEntityId" });
            DropTable("dbo.VehicleOdometerEntities");
        }

        string IMigrationMetadata.Id
        {
            get
            {
                return "201703032014186_AddVehicleOdometerValues";
            }
        }

        string IMigrationMetadata.Source
        {
            get
            {
                return null;
            }
        }

        string IMigrationMetadata.Target
        {
            get
            {
                return Resources.GetString("Target");
            }
        }
    }
}
