/*
 * Creates the tachograph tables DriverCards and Vehicles, plus TachoDataPoints, whose rows can
 * each point at one card and one vehicle. Up builds the tables with their primary keys, the two
 * foreign keys and one index per foreign key column. Down removes the foreign keys and indexes
 * before dropping any table, because SQL Server refuses to drop a table that a foreign key still
 * references.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class tacho : DbMigration
    {
        public override void Up()
        {
            // Serialized holds raw bytes with no length given, and ExpiryDate is required on every
            // card row; CardId is a nullable string with no uniqueness rule.
            CreateTable(
                "dbo.DriverCards",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CardId = c.String(),
                        Serialized = c.Binary(),
                        ExpiryDate = c.DateTime(nullable: false, precision: 7),
                    })
                .PrimaryKey(t => t.ID);
            
            // DriverCard_ID and Vehicle_ID are nullable, so a data point can exist without a card
            // or a vehicle. Each foreign key column gets its own index, so lookups of points by
            // card or by vehicle can use the index.
            CreateTable(
                "dbo.TachoDataPoints",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Accuracy = c.Int(nullable: false),
                        Mode = c.Int(nullable: false),
                        SpeedInKmh = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TotalDistance = c.Long(nullable: false),
                        Time = c.DateTime(nullable: false, precision: 7),
                        DriverCard_ID = c.Int(),
                        Vehicle_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.DriverCards", t => t.DriverCard_ID)
                .ForeignKey("dbo.Vehicles", t => t.Vehicle_ID)
                .Index(t => t.DriverCard_ID)
                .Index(t => t.Vehicle_ID);
            
            // VIN and RegPlate carry no uniqueness rule, so the same vehicle may be stored in
            // several rows, each with its own ID.
            CreateTable(
                "dbo.Vehicles",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        VIN = c.String(),
                        RegPlate = c.String(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            // Foreign keys go first, because Vehicles and DriverCards cannot be dropped while
            // TachoDataPoints still references them.
            DropForeignKey("dbo.TachoDataPoints", "Vehicle_ID", "dbo.Vehicles");
            DropForeignKey("dbo.TachoDataPoints", "DriverCard_ID", "dbo.DriverCards");
            // The indexes on the two link columns are removed before their table is dropped.
            DropIndex("dbo.TachoDataPoints", new[] { "Vehicle_ID" });
            DropIndex("dbo.TachoDataPoints", new[] { "DriverCard_ID" });
            // Vehicles can be dropped ahead of TachoDataPoints here only because both foreign keys
            // were removed above.
            DropTable("dbo.Vehicles");
            DropTable("dbo.TachoDataPoints");
            DropTable("dbo.DriverCards");
        }
    }
}
