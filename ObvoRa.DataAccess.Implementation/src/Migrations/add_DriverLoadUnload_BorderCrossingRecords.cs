/*
 * An Entity Framework 6 migration that adds two child tables of dbo.DriverCardEntities: one for
 * load/unload records and one for border crossing records. Up creates both tables, and Down
 * removes them in reverse: foreign keys first, then indexes, then tables. Each table gets an
 * identity key and a cascading foreign key to the driver card row, indexed on DriverCardEntityId.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_DriverLoadUnload_BorderCrossingRecords : DbMigration
    {
        /// <summary>
        /// Because of cascadeDelete: true, deleting a driver card row also deletes its load/unload
        /// and border crossing rows in the database.
        /// </summary>
        public override void Up()
        {
            // The timestamp columns use datetime2 with precision 7. CreatedTimestamp and
            // LastUpdatedTimestamp allow nulls because nullable: false is left out, while
            // StartTimestamp and EndTimestamp are required.
            CreateTable(
                "dbo.DriverLoadUnloadEntities",
                c => new
                    {
                        DriverLoadUnloadEntityId = c.Long(nullable: false, identity: true),
                        Kind = c.Short(nullable: false),
                        StartTimestamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        EndTimestamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Latitude = c.Single(nullable: false),
                        Longitude = c.Single(nullable: false),
                        DistanceInMeters = c.Int(nullable: false),
                        DurationInSeconds = c.Int(nullable: false),
                        FilePageNumber = c.Int(nullable: false),
                        CreatedTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastUpdatedTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastUpdatedAccountId = c.String(),
                        DriverCardEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.DriverLoadUnloadEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId, cascadeDelete: true)
                .Index(t => t.DriverCardEntityId);
            
            // The key column is named DriverBorderCrossingRecordEntityId, but the table is
            // DriverBorderCrossingEntities. Down refers only to the table and foreign key column
            // names, so renaming the key column would not affect it.
            CreateTable(
                "dbo.DriverBorderCrossingEntities",
                c => new
                    {
                        DriverBorderCrossingRecordEntityId = c.Long(nullable: false, identity: true),
                        CountryId = c.Int(nullable: false),
                        GnssAccuracy = c.Int(nullable: false),
                        RecordTimestamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Latitude = c.Single(nullable: false),
                        Longitude = c.Single(nullable: false),
                        DistanceInMeters = c.Int(nullable: false),
                        NumberOfTime = c.Int(nullable: false),
                        FilePageNumber = c.Int(nullable: false),
                        CreatedTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastUpdatedTimestamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastUpdatedAccountId = c.String(),
                        DriverCardEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.DriverBorderCrossingRecordEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId, cascadeDelete: true)
                .Index(t => t.DriverCardEntityId);
            
        }
        
        /// <summary>
        /// This step removes each foreign key constraint before the index on its column and the
        /// table that holds it.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.DriverBorderCrossingEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.DriverLoadUnloadEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.DriverBorderCrossingEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.DriverLoadUnloadEntities", new[] { "DriverCardEntityId" });
            // dbo.DriverCardEntities is left in place; only the two tables created in Up are
            // dropped.
            DropTable("dbo.DriverBorderCrossingEntities");
            DropTable("dbo.DriverLoadUnloadEntities");
        }
    }
}
