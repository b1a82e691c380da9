/*
 * Adds a required integer EventType column to dbo.EventEntities; Down removes it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class EventEntity_add_EventType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.EventEntities", "EventType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the column and any values stored in it.
            DropColumn("dbo.EventEntities", "EventType");
        }
    }
}
