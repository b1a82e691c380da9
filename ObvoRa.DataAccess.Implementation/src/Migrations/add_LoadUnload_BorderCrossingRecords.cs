/*
 * Adds two event tables to the schema through an Entity Framework 6 migration: vehicle load/unload
 * events and vehicle border-crossing events. Each row is tied to one vehicle identification row
 * and one driver card row through non-null foreign keys. Up creates both tables with identity
 * bigint keys, cascading foreign keys and an index on each foreign key column. Down undoes this in
 * the opposite order: foreign keys, then indexes, then tables. The migration Id comes from the
 * companion metadata part of this partial class.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_LoadUnload_BorderCrossingRecords : DbMigration
    {
        /// <summary>
        /// Because of cascadeDelete, deleting a driver card or vehicle identification row also
        /// deletes all of its load/unload and border-crossing rows.
        /// </summary>
        public override void Up()
        {
            // Loading is required but Unloading is nullable, and Index is a short here.
            // DownloadTimeUtc and UploadTimeUtc are nullable, so a row can be inserted before
            // either time is known, while both EventTime columns must always be set.
            CreateTable(
                "dbo.VehicleLoadUnloadEntities",
                c => new
                    {
                        VehicleLoadUnloadEntityId = c.Long(nullable: false, identity: true),
                        VehicleIdentificationEntityId = c.Int(nullable: false),
                        DriverCardEntityId = c.Int(nullable: false),
                        Index = c.Short(nullable: false),
                        EventTime = c.DateTime(nullable: false, precision: 7),
                        EventTimeUtc = c.DateTime(nullable: false, precision: 7),
                        Latitude = c.Single(nullable: false),
                        Longitude = c.Single(nullable: false),
                        Loading = c.Int(nullable: false),
                        Unloading = c.Int(),
                        CargoVolume = c.Int(nullable: false),
                        Odometer = c.Int(nullable: false),
                        DownloadTimeUtc = c.DateTime(precision: 7),
                        UploadTimeUtc = c.DateTime(precision: 7),
                        DeviceNode = c.String(),
                        Center = c.String(),
                    })
                .PrimaryKey(t => t.VehicleLoadUnloadEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId, cascadeDelete: true)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId, cascadeDelete: true)
                .Index(t => t.VehicleIdentificationEntityId)
                .Index(t => t.DriverCardEntityId);
            
            // The key column is named VehicleBorderCrossingRecordEntityId, not after the table
            // name, and Index is an int here rather than a short.
            CreateTable(
                "dbo.VehicleBorderCrossingEntities",
                c => new
                    {
                        VehicleBorderCrossingRecordEntityId = c.Long(nullable: false, identity: true),
                        VehicleIdentificationEntityId = c.Int(nullable: false),
                        DriverCardEntityId = c.Int(nullable: false),
                        Index = c.Int(nullable: false),
                        EventTime = c.DateTime(nullable: false, precision: 7),
                        EventTimeUtc = c.DateTime(nullable: false, precision: 7),
                        Latitude = c.Single(nullable: false),
                        Longitude = c.Single(nullable: false),
                        CountryLeft = c.Int(nullable: false),
                        CountryEntered = c.Int(nullable: false),
                        Odometer = c.Int(nullable: false),
                        DownloadTimeUtc = c.DateTime(precision: 7),
                        UploadTimeUtc = c.DateTime(precision: 7),
                        DeviceNode = c.String(),
                        Center = c.String(),
                    })
                .PrimaryKey(t => t.VehicleBorderCrossingRecordEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId, cascadeDelete: true)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId, cascadeDelete: true)
                .Index(t => t.VehicleIdentificationEntityId)
                .Index(t => t.DriverCardEntityId);
            
        }
        
        /// <summary>
        /// The table and column names passed here must match those created in Up exactly, or the
        /// rollback fails against the database. The parent tables DriverCardEntities and
        /// VehicleIdentificationEntities are left in place.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.VehicleBorderCrossingEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleBorderCrossingEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.VehicleLoadUnloadEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleLoadUnloadEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            // The indexes are dropped only after the foreign keys on the same columns have been
            // removed.
            DropIndex("dbo.VehicleBorderCrossingEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleBorderCrossingEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehicleLoadUnloadEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleLoadUnloadEntities", new[] { "DriverCardEntityId" });
            // The tables are dropped last, once no constraint or index created by this migration
            // remains on them.
            DropTable("dbo.VehicleBorderCrossingEntities");
            DropTable("dbo.VehicleLoadUnloadEntities");
        }
    }
}
