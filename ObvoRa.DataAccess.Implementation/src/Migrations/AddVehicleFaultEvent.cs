/*
 * Adds two tables with the same shape, one for vehicle events and one for vehicle faults. Each is
 * keyed by an auto-incrementing long and tied to a row in dbo.VehicleIdentificationEntities. Up
 * builds both tables, and Down removes them in reverse order: constraints, then indexes, then
 * tables.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddVehicleFaultEvent : DbMigration
    {
        public override void Up()
        {
            // Both date bounds are required datetime2(7) columns, while DateOfDelete and
            // DateOfInsert may be null. The foreign key is declared without cascade delete, so a
            // vehicle identification row that still has events attached cannot be deleted.
            CreateTable(
                    "dbo.VehicleEventEntities",
                    c => new
                        {
                            VehicleEventEntityId = c.Long(nullable: false, identity: true),
                            FaultCode = c.String(),
                            Date_From = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                            Date_To = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                            VehicleIdentificationEntityId = c.Int(nullable: false),
                            DateOfDelete = c.DateTime(precision: 7, storeType: "datetime2"),
                            DateOfInsert = c.DateTime(precision: 7, storeType: "datetime2"),
                        })
                .PrimaryKey(t => t.VehicleEventEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
            
            // This table has the same columns, constraint and index as the events table; only the
            // table and key names differ.
            CreateTable(
                    "dbo.VehicleFaultEntities",
                    c => new
                        {
                            VehicleFaultEntityId = c.Long(nullable: false, identity: true),
                            FaultCode = c.String(),
                            Date_From = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                            Date_To = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                            VehicleIdentificationEntityId = c.Int(nullable: false),
                            DateOfDelete = c.DateTime(precision: 7, storeType: "datetime2"),
                            DateOfInsert = c.DateTime(precision: 7, storeType: "datetime2"),
                        })
                .PrimaryKey(t => t.VehicleFaultEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
            
        }
        
        public override void Down()
        {
            // The foreign keys are dropped first, so neither constraint still references
            // dbo.VehicleIdentificationEntities when the indexes and tables are removed.
            DropForeignKey("dbo.VehicleFaultEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleEventEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropIndex("dbo.VehicleFaultEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleEventEntities", new[] { "VehicleIdentificationEntityId" });
            // The tables go last, after their constraints and indexes. The two tables do not
            // reference each other, so their order here does not matter.
            DropTable("dbo.VehicleFaultEntities");
            DropTable("dbo.VehicleEventEntities");
        }
    }
}
