/*
 * Creates the HistoricalEntryEntities table with a long identity key and an index on EntryType;
 * Down drops that index and then the table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_HistoricalEntriesEntity : DbMigration
    {
        public override void Up()
        {
            // EntryStart is required, while EntryEnd and LastModification may be null; all three
            // use datetime2 with precision 7, giving 100-nanosecond resolution instead of
            // datetime.
            CreateTable(
                "dbo.HistoricalEntryEntities",
                c => new
                    {
                        HistoricalEntryEntityId = c.Long(nullable: false, identity: true),
                        GID = c.Int(nullable: false),
                        EntryType = c.Int(nullable: false),
                        EntryStart = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        EntryEnd = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastModification = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.HistoricalEntryEntityId)
                .Index(t => t.EntryType);
            
        }
        
        public override void Down()
        {
            // The index has to go before the table that it belongs to is dropped.
            DropIndex("dbo.HistoricalEntryEntities", new[] { "EntryType" });
            DropTable("dbo.HistoricalEntryEntities");
        }
    }
}
