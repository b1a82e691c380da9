/*
 * Creates the table for data access events, each optionally linked to a driver; Down removes it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_DataAccessEventEntity : DbMigration
    {
        public override void Up()
        {
            // The key is an identity column. Event and EventType are required shorts, while the
            // driver, both timestamps, message and content may be null. The driver link gets both
            // a foreign key and an index.
            CreateTable(
                "dbo.DataAccessEventEntities",
                c => new
                    {
                        DataAccessEventEntityId = c.Int(nullable: false, identity: true),
                        Event = c.Short(nullable: false),
                        EventType = c.Short(nullable: false),
                        DriverEntityId = c.Int(),
                        TimeStamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        LocalTimeStamp = c.DateTime(precision: 7, storeType: "datetime2"),
                        Message = c.String(),
                        Content = c.String(),
                    })
                .PrimaryKey(t => t.DataAccessEventEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.DriverEntityId);
            
        }
        
        public override void Down()
        {
            // Drops the foreign key and index before the table, the reverse of the order in which
            // Up created them.
            DropForeignKey("dbo.DataAccessEventEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.DataAccessEventEntities", new[] { "DriverEntityId" });
            DropTable("dbo.DataAccessEventEntities");
        }
    }
}
