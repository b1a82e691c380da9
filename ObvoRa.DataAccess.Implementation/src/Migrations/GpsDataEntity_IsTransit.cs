/*
 * Replaces the VehicleBorderEntities table with two required columns on GpsDataEntities: IsTransit
 * and an indexed BorderCrossingCounter. Up removes the table's foreign keys and indexes before
 * dropping it. Down recreates the table with only its primary key, removes the new columns, then
 * restores the indexes and foreign keys.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GpsDataEntity_IsTransit : DbMigration
    {
        public override void Up()
        {
            // The foreign keys to the country dictionary and vehicle tables go first, and the
            // table itself is dropped only at the end.
            DropForeignKey("dbo.VehicleBorderEntities", "CountryDictionaryEntityId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.VehicleBorderEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropIndex("dbo.VehicleBorderEntities", new[] { "CountryDictionaryEntityId" });
            DropIndex("dbo.VehicleBorderEntities", new[] { "VehicleEntityId" });
            AddColumn("dbo.GpsDataEntities", "IsTransit", c => c.Boolean(nullable: false));
            AddColumn("dbo.GpsDataEntities", "BorderCrossingCounter", c => c.Int(nullable: false));
            CreateIndex("dbo.GpsDataEntities", "BorderCrossingCounter");
            DropTable("dbo.VehicleBorderEntities");
        }
        
        public override void Down()
        {
            // Rows removed by Up are not restored, so the table comes back empty.
            CreateTable(
                "dbo.VehicleBorderEntities",
                c => new
                    {
                        VehicleBorderEntityId = c.Long(nullable: false, identity: true),
                        VehicleEntityId = c.Int(nullable: false),
                        BorderCrossingTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        IsInbound = c.Boolean(nullable: false),
                        CountryDictionaryEntityId = c.Int(nullable: false),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastModified = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.VehicleBorderEntityId);
            
            // The index must be dropped before its column, because SQL Server will not drop a
            // column that an index still uses.
            DropIndex("dbo.GpsDataEntities", new[] { "BorderCrossingCounter" });
            DropColumn("dbo.GpsDataEntities", "BorderCrossingCounter");
            DropColumn("dbo.GpsDataEntities", "IsTransit");
            CreateIndex("dbo.VehicleBorderEntities", "VehicleEntityId");
            CreateIndex("dbo.VehicleBorderEntities", "CountryDictionaryEntityId");
            // Both foreign keys are added last, once the table and its indexes exist again.
            AddForeignKey("dbo.VehicleBorderEntities", "VehicleEntityId", "dbo.VehicleEntities", "VehicleEntityId");
            AddForeignKey("dbo.VehicleBorderEntities", "CountryDictionaryEntityId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
        }
    }
}
