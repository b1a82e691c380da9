/*
 * Creates the VehiclesUsedEntities table, keyed by an identity long, with each row linked to a
 * driver card and a vehicle identification through required foreign keys. Down undoes Up by
 * removing those keys and the table's indexes before dropping the table itself.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VehiclesUsedEntity_add : DbMigration
    {
        public override void Up()
        {
            // StartTime and EndTime are required datetime2 columns. OdometerValueMid, both
            // VuManufacturerInformationEntity columns, CreateDate and LastChange are nullable. The
            // VuManufacturerInformationEntity columns get no foreign key or index here. Indexes
            // are built on StartTime and on both foreign key columns.
            CreateTable(
                "dbo.VehiclesUsedEntities",
                c => new
                    {
                        VehiclesUsedEntityId = c.Long(nullable: false, identity: true),
                        StartTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        EndTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        CardSlotNumber = c.Int(nullable: false),
                        VehicleRegNationNumeric = c.Int(nullable: false),
                        VehicleRegNumber = c.Int(nullable: false),
                        VuDataBlockCounter = c.Int(nullable: false),
                        OdometerValueMid = c.Int(),
                        DriverCardEntityId = c.Int(nullable: false),
                        VehicleIdentificationEntityId = c.Int(nullable: false),
                        VuManufacturerInformationEntity_VuManufacturerInformationEntityId = c.Int(),
                        VuManufacturerInformationEntity_ObvoRaEntityId = c.Int(),
                        CreateDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastChange = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.VehiclesUsedEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.StartTime)
                .Index(t => t.DriverCardEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
        }
        
        public override void Down()
        {
            // Steps run in reverse order of creation: the two foreign keys, then the three
            // indexes, then the table.
            DropForeignKey("dbo.VehiclesUsedEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehiclesUsedEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.VehiclesUsedEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehiclesUsedEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehiclesUsedEntities", new[] { "StartTime" });
            // Dropping the table deletes every stored vehicle-use row. The referenced
            // DriverCardEntities and VehicleIdentificationEntities tables are left in place.
            DropTable("dbo.VehiclesUsedEntities");
        }
    }
}
