/*
 * Creates two tables that point at VehicleEntities. One holds a required change date per vehicle.
 * The other records border entries per vehicle and country, with a customs approval flag and
 * optional import start and end times. Both tables reference existing tables through foreign keys,
 * so VehicleEntities and CountryDictionaryEntities must exist before Up runs. Down removes
 * everything Up created in reverse dependency order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_VehicleBordersImport : DbMigration
    {
        public override void Up()
        {
            // Each foreign key column also gets its own index. The table key is a long identity,
            // while the referenced vehicle key is an int.
            CreateTable(
                "dbo.VehicleImportInfomationEntities",
                c => new
                    {
                        VehicleImportInfomationEntityId = c.Long(nullable: false, identity: true),
                        ChangedDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        VehicleEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.VehicleImportInfomationEntityId)
                .ForeignKey("dbo.VehicleEntities", t => t.VehicleEntityId)
                .Index(t => t.VehicleEntityId);
            
            // ImportBeginTime and ImportEndTime are nullable, while ChangedDate and
            // IsCustomsApproved are required. A vehicle can have many rows here, because its index
            // is not unique.
            CreateTable(
                "dbo.VehicleBorderEntities",
                c => new
                    {
                        VehicleBorderEntityId = c.Long(nullable: false, identity: true),
                        CountryDictionaryEntityId = c.Int(nullable: false),
                        ChangedDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        IsCustomsApproved = c.Boolean(nullable: false),
                        VehicleEntityId = c.Int(nullable: false),
                        ImportEndTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        ImportBeginTime = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.VehicleBorderEntityId)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.CountryDictionaryEntityId)
                .ForeignKey("dbo.VehicleEntities", t => t.VehicleEntityId)
                .Index(t => t.CountryDictionaryEntityId)
                .Index(t => t.VehicleEntityId);
            
        }
        
        public override void Down()
        {
            // Constraints are dropped first, then the indexes on their columns, and only then the
            // tables.
            DropForeignKey("dbo.VehicleBorderEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropForeignKey("dbo.VehicleBorderEntities", "CountryDictionaryEntityId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.VehicleImportInfomationEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropIndex("dbo.VehicleBorderEntities", new[] { "VehicleEntityId" });
            DropIndex("dbo.VehicleBorderEntities", new[] { "CountryDictionaryEntityId" });
            DropIndex("dbo.VehicleImportInfomationEntities", new[] { "VehicleEntityId" });
            DropTable("dbo.VehicleBorderEntities");
            DropTable("dbo.VehicleImportInfomationEntities");
        }
    }
}
