/*
 * Adds a table of merged driver activity records to the database schema through Entity Framework
 * code-first migrations. Up creates the table with its keys and indexes, and Down removes the same
 * objects so the schema returns to its earlier state. The paired designer metadata supplies this
 * migration's identifier and target model. Each row ties a time span of activity, its violation
 * flags and odometer text to a vehicle and, optionally, to a driver card.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_MergedDriverActivityEntity : DbMigration
    {
        public override void Up()
        {
            // The driver card column is created without nullable false, so a row may have no
            // driver card, while every row must reference a vehicle. StartTime and both foreign
            // key columns each get their own index, and the timestamps use datetime2 with
            // precision 7.
            CreateTable(
                "dbo.MergedDriverActivityEntities",
                c => new
                    {
                        MergedDriverActivityEntityId = c.Int(nullable: false, identity: true),
                        StartTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        EndTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DistanceKm = c.Short(nullable: false),
                        ActivityType = c.Byte(nullable: false),
                        DrivingStatus = c.Byte(nullable: false),
                        IsAnyViolations = c.Boolean(nullable: false),
                        IsAMViolation = c.Boolean(nullable: false),
                        IsDrivingSpeedViolation = c.Boolean(nullable: false),
                        IsBelow24HoursViolation = c.Boolean(nullable: false),
                        IsDailyDrivingSpeedViolation = c.Boolean(nullable: false),
                        DailyMaxDrivingSpeedKmh = c.Int(nullable: false),
                        DriverCardEntityId = c.Int(),
                        VehicleIdentificationEntityId = c.Int(nullable: false),
                        LastUpdateDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreationDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        OdometerStart = c.String(),
                        OdometerEnd = c.String(),
                    })
                .PrimaryKey(t => t.MergedDriverActivityEntityId)
                .ForeignKey("dbo.DriverCardEntities", t => t.DriverCardEntityId)
                .ForeignKey("dbo.VehicleIdentificationEntities", t => t.VehicleIdentificationEntityId)
                .Index(t => t.StartTime)
                .Index(t => t.DriverCardEntityId)
                .Index(t => t.VehicleIdentificationEntityId);
            
        }
        
        public override void Down()
        {
            // Undoes Up in reverse order: the two foreign keys first, then the three indexes, then
            // the table itself.
            DropForeignKey("dbo.MergedDriverActivityEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.MergedDriverActivityEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropIndex("dbo.MergedDriverActivityEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.MergedDriverActivityEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.MergedDriverActivityEntities", new[] { "StartTime" });
            DropTable("dbo.MergedDriverActivityEntities");
        }
    }
}
