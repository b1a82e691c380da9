/*
 * Entity Framework 6 schema migration that stores GNSS position records. Up creates a table of
 * these records, each linked to one driver card row and one vehicle identification row, and adds
 * three nullable GNSS columns to the existing vehicle place table. Down undoes each of these
 * steps.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_GnssPlaceRecordEntity : DbMigration
    {
        public override void Up()
        {
            // Both foreign keys have cascade delete turned off, so the database rejects deleting a
            // driver card or vehicle identification row that still has GNSS records. Altitude and
            // GnssTimeStamp are the only nullable measurement columns here.
            CreateTable(
                "dbo.VehicleGnssPlaceRecordEntities",
                c => new
                    {
                        VehicleGnssPlaceRecordEntityId = c.Long(nullable: false, identity: true),
                        SpeedTimeStamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Latitude = c.Single(nullable: false),
                        Longitude = c.Single(nullable: false),
                        Altitude = c.Int(),
                        Speed = c.Int(nullable: false),
                        GnssTimeStamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreationTimeStamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DriverCardNumber = c.String(),
                        VehicleIdentificationNumber = c.String(),
                        DriverCardEntityId = c.Long(nullable: false),
                        VehicleIdentificationEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.VehicleGnssPlaceRecordEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId, cascadeDelete: false)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId, cascadeDelete: false)
                .Index(t => t.DriverCardEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
            
            // These columns are nullable, so rows already in VehiclePlaceEntities get NULL. A
            // non-nullable column on a populated table would need a default value.
            AddColumn("dbo.VehiclePlaceEntities", "GnssTimeStamp", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.VehiclePlaceEntities", "GnssLatitude", c => c.Single());
            AddColumn("dbo.VehiclePlaceEntities", "GnssLongitude", c => c.Single());
        }
        
        public override void Down()
        {
            // Down runs Up in reverse: it removes the keys and indexes on the new table, then the
            // added columns, and drops the table last.
            DropForeignKey("dbo.VehicleGnssPlaceRecordEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleGnssPlaceRecordEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.VehicleGnssPlaceRecordEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleGnssPlaceRecordEntities", new[] { "DriverCardEntityId" });
            DropColumn("dbo.VehiclePlaceEntities", "GnssLongitude");
            DropColumn("dbo.VehiclePlaceEntities", "GnssLatitude");
            DropColumn("dbo.VehiclePlaceEntities", "GnssTimeStamp");
            DropTable("dbo.VehicleGnssPlaceRecordEntities");
        }
    }
}
