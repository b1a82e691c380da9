/*
 * Creates dbo.GpsDataEntities, with each row tied to dbo.DriverEntities by a required, indexed
 * DriverEntityId; Down removes the foreign key, then the index, then the table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GpsImport : DbMigration
    {
        public override void Up()
        {
            // Latitude, Longitude and RouteId are nullable strings of unlimited length, and
            // Timestamp and InputTimestamp are the only nullable dates. No cascade delete is set,
            // so a driver that GPS rows still reference cannot be deleted.
            CreateTable(
                "dbo.GpsDataEntities",
                c => new
                    {
                        GpsDataEntityId = c.Int(nullable: false, identity: true),
                        Latitude = c.String(),
                        Longitude = c.String(),
                        Date = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Creation = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DriverEntityId = c.Int(nullable: false),
                        RouteId = c.String(),
                        Number = c.Int(nullable: false),
                        Timestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        InputTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.GpsDataEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.GpsDataEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.GpsDataEntities", new[] { "DriverEntityId" });
            DropTable("dbo.GpsDataEntities");
        }
    }
}
