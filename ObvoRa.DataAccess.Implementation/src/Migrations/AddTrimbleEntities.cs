/*
 * Creates the two tables for trace data. The parent table holds one row per timestamped reading,
 * with its position, heading, speed, rpm and validity flags. The child table holds name/value
 * properties, each tied to one trace by a foreign key. Down undoes Up in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTrimbleEntities : DbMigration
    {
        public override void Up()
        {
            // Timestamp is stored as datetime2 with precision 7, and only Id is an identity
            // column.
            CreateTable(
                "dbo.TraceEntities",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        TrimbleId = c.Int(nullable: false),
                        AccountId = c.String(),
                        Timestamp = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Longitude = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Latitude = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Heading = c.Int(nullable: false),
                        GPSValid = c.Boolean(nullable: false),
                        Speed = c.Int(nullable: false),
                        LON485Valid = c.Boolean(nullable: false),
                        Rpm = c.Int(nullable: false),
                        WheelSpeedValid = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // This table has to be created after TraceEntities because its foreign key references
            // that table. The index on TraceEntityId serves lookups of one trace's properties.
            CreateTable(
                "dbo.PropertyEntities",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        Value = c.String(),
                        TraceEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.TraceEntities", t => t.TraceEntityId)
                .Index(t => t.TraceEntityId);
            
        }
        
        public override void Down()
        {
            // The foreign key and index are dropped first, and PropertyEntities is dropped before
            // TraceEntities, because a referenced table cannot be dropped while the constraint
            // exists.
            DropForeignKey("dbo.PropertyEntities", "TraceEntityId", "dbo.TraceEntities");
            DropIndex("dbo.PropertyEntities", new[] { "TraceEntityId" });
            DropTable("dbo.PropertyEntities");
            DropTable("dbo.TraceEntities");
        }
    }
}
