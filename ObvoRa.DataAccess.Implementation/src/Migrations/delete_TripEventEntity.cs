/*
 * Up removes TripEventDictionaryEntities together with the foreign key and index that tie
 * TripItemEntities.EventId to it. Down rebuilds the table's schema and relinks it.
 */
using System;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class delete_TripEventEntity : DbMigration
    {
        public override void Up()
        {
            // The key must go before DropTable, because SQL Server refuses to drop a table that is
            // still referenced by a foreign key.
            DropForeignKey("dbo.TripItemEntities", "EventId", "dbo.TripEventDictionaryEntities");
            // Only the index is removed, and the EventId column itself stays on TripItemEntities.
            DropIndex("dbo.TripItemEntities", new[] {"EventId"});
            DropTable("dbo.TripEventDictionaryEntities");
        }
        
        public override void Down()
        {
            // The table is recreated empty, so its former rows are not restored.
            CreateTable(
                "dbo.TripEventDictionaryEntities",
                c => new
                    {
                        TripEventDictionaryEntityId = c.Int(nullable: false, identity: true),
                        Code = c.String(),
                        CreatedAt = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdatedAt = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TripEventDictionaryEntityId);
            
            CreateIndex("dbo.TripItemEntities", "EventId");
            // This runs after CreateTable so the referenced key exists. It fails if any non-null
            // EventId has no matching row in the recreated table.
            AddForeignKey("dbo.TripItemEntities", "EventId", "dbo.TripEventDictionaryEntities", "TripEventDictionaryEntityId");
        }
    }
}
