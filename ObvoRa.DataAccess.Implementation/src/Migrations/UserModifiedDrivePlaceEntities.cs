/*
 * Creates the UserModifiedDriverPlaceEntities table, whose rows hold a time span, distance,
 * border-crossing flag, two country rates and audit fields, optionally tied to a driver; Down
 * removes it along with its key and indexes.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class UserModifiedDrivePlaceEntities : DbMigration
    {
        /// <summary>
        /// Builds the whole table in one CreateTable call, with the primary key, driver foreign key
        /// and three single-column indexes chained onto it.
        /// </summary>
        public override void Up()
        {
            // The key is a database-generated identity, and both span times are datetime2 at
            // precision 7; the audit times and DriverEntityId may be null, so a row can exist
            // without a driver.
            CreateTable(
                "dbo.UserModifiedDriverPlaceEntities",
                c => new
                    {
                        UserModifiedDriverPlaceEntityId = c.Int(nullable: false, identity: true),
                        StartTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        EndTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Distance = c.Int(nullable: false),
                        HasBorderCrossing = c.Boolean(nullable: false),
                        SpeedModifiedCountryRate = c.Int(nullable: false),
                        CalculatedCountryRate = c.Int(nullable: false),
                        CreatedTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdatedTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreatedBy = c.String(),
                        UpdatedBy = c.String(),
                        DriverEntityId = c.Int(),
                    })
                .PrimaryKey(t => t.UserModifiedDriverPlaceEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.StartTime)
                .Index(t => t.EndTime)
                .Index(t => t.DriverEntityId);
            
        }
        
        public override void Down()
        {
            // The foreign key and indexes are removed before the table, reversing what Up built.
            DropForeignKey("dbo.UserModifiedDriverPlaceEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.UserModifiedDriverPlaceEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.UserModifiedDriverPlaceEntities", new[] { "EndTime" });
            DropIndex("dbo.UserModifiedDriverPlaceEntities", new[] { "StartTime" });
            DropTable("dbo.UserModifiedDriverPlaceEntities");
        }
    }
}
