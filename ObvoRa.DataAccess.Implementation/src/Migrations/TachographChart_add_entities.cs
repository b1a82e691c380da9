/*
 * Defines a schema migration that adds two tables for tachograph charts and links two existing
 * tables to the chart table. Up creates the chart table, which is tied to a driver, a vehicle and
 * a scanned image, and then the scanned image table. It then gives
 * UserModifiedDriverActivityEntities and VehiclesUsedEntities a nullable chart reference with an
 * index and a foreign key. Down removes all of it in dependency order, and the companion partial
 * class supplies the migration Id and target model.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TachographChart_add_entities : DbMigration
    {
        public override void Up()
        {
            // Each chart row needs a driver, a vehicle and a scanned image, since those three
            // columns are non-nullable, indexed foreign keys. The card number and the start and
            // end times may be null.
            CreateTable(
                "dbo.DriverTachographChartEntities",
                c => new
                    {
                        DriverTachographChartEntityId = c.Long(nullable: false, identity: true),
                        DriverEntityId = c.Int(nullable: false),
                        VehicleEntityId = c.Int(nullable: false),
                        ScannedImageId = c.Long(nullable: false),
                        TachographCardNumber = c.Long(),
                        StartTimeUtc = c.DateTime(precision: 7, storeType: "datetime2"),
                        EndTimeUtc = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.DriverTachographChartEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .ForeignKey("dbo.VehicleEntities", t => t.VehicleEntityId)
                .ForeignKey("dbo.ScannedTachographChartsEntities", t => t.ScannedImageId)
                .Index(t => t.DriverEntityId)
                .Index(t => t.VehicleEntityId)
                .Index(t => t.ScannedImageId);
            
            // Scanned image rows must have IsRecognized and Confidence. File name, card text and
            // reading times may be null, and this table holds no foreign keys of its own.
            CreateTable(
                "dbo.ScannedTachographChartsEntities",
                c => new
                    {
                        ScannedTachographChartsEntityId = c.Long(nullable: false, identity: true),
                        FileName = c.String(),
                        IsRecognized = c.Boolean(nullable: false),
                        CardNumberStreetChange = c.String(),
                        Confidence = c.Int(nullable: false),
                        ReadingTimeUtc = c.DateTime(precision: 7, storeType: "datetime2"),
                        ReadingEndTimeUtc = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.ScannedTachographChartsEntityId);
            
            // The column is nullable, so rows already in the table can take it without a default
            // value and start with no chart.
            AddColumn("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId", c => c.Long());
            AddColumn("dbo.VehiclesUsedEntities", "DriverTachographChartEntityId", c => c.Long());
            // Indexes the new reference columns, as the fluent Index calls do for the foreign keys
            // of the chart table.
            CreateIndex("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId");
            CreateIndex("dbo.VehiclesUsedEntities", "DriverTachographChartEntityId");
            // A non-null value must match an existing chart row, while null stays allowed and
            // refers to nothing.
            AddForeignKey("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities", "DriverTachographChartEntityId");
            AddForeignKey("dbo.VehiclesUsedEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities", "DriverTachographChartEntityId");
        }
        
        /// <summary>
        /// Reverses Up in a fixed order: constraints first, then indexes, then columns, then
        /// tables.
        /// </summary>
        public override void Down()
        {
            // All five foreign keys go before any table is dropped, so neither DropTable at the
            // end meets a constraint that still refers to its table.
            DropForeignKey("dbo.DriverTachographChartEntities", "ScannedImageId", "dbo.ScannedTachographChartsEntities");
            DropForeignKey("dbo.VehiclesUsedEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities");
            DropForeignKey("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities");
            DropForeignKey("dbo.DriverTachographChartEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropForeignKey("dbo.DriverTachographChartEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.VehiclesUsedEntities", new[] { "DriverTachographChartEntityId" });
            DropIndex("dbo.DriverTachographChartEntities", new[] { "ScannedImageId" });
            DropIndex("dbo.DriverTachographChartEntities", new[] { "VehicleEntityId" });
            DropIndex("dbo.DriverTachographChartEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.UserModifiedDriverActivityEntities", new[] { "DriverTachographChartEntityId" });
            // Columns are dropped only after their index and foreign key are gone, since SQL
            // Server will not drop a column an index or constraint still uses.
            DropColumn("dbo.VehiclesUsedEntities", "DriverTachographChartEntityId");
            DropColumn("dbo.UserModifiedDriverActivityEntities", "DriverTachographChartEntityId");
            DropTable("dbo.ScannedTachographChartsEntities");
            DropTable("dbo.DriverTachographChartEntities");
        }
    }
}
