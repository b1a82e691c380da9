/*
 * Creates the VehicleLockEntities table, where each row belongs to one
 * VehicleIdentificationEntities row through a required foreign key. Downgrading removes the table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_VehicleLockEntity : DbMigration
    {
        public override void Up()
        {
            // VehicleLockEntityId is a bigint identity key, and both dates are required datetime2
            // columns with precision 7. The foreign key column is indexed so that locks can be
            // found by vehicle identification.
            CreateTable(
                "dbo.VehicleLockEntities",
                c => new
                    {
                        VehicleLockEntityId = c.Long(nullable: false, identity: true),
                        Date = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ModifiedDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Status = c.String(),
                        SerialNumber = c.String(),
                        VehicleIdentificationEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.VehicleLockEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
            
        }
        
        public override void Down()
        {
            // The order reverses Up: the foreign key goes first, then the index, then the table
            // itself with all its rows.
            DropForeignKey("dbo.VehicleLockEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropIndex("dbo.VehicleLockEntities", new[] { "VehicleIdentificationEntityId" });
            DropTable("dbo.VehicleLockEntities");
        }
    }
}
