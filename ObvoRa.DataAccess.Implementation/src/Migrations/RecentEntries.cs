/*
 * Creates a table that stores recent entries per username as a JSON string with created and
 * modified timestamps; downgrade drops the table and all its rows.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class RecentEntries : DbMigration
    {
        public override void Up()
        {
            // The database assigns RecentEntryEntityId as an identity primary key; both timestamps
            // are datetime2 with precision 7 and may be null.
            CreateTable(
                "dbo.RecentEntryEntities",
                c => new
                    {
                        RecentEntryEntityId = c.Int(nullable: false, identity: true),
                        Username = c.String(),
                        RecentsJson = c.String(),
                        CreatedOn = c.DateTime(precision: 7, storeType: "datetime2"),
                        ModifiedOn = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.RecentEntryEntityId);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.RecentEntryEntities");
        }
    }
}
