/*
 * Adds OrderIndex and IgnoreRests as non-nullable columns to
 * ActivityToEventMappingsConfigurationEntities and numbers the existing rows by their id; Down
 * drops both columns.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ActivityToEventMappingsConfigurationEntity_add_OrderIndex : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ActivityToEventMappingsConfigurationEntities", "OrderIndex", c => c.Int(nullable: false));
            AddColumn("dbo.ActivityToEventMappingsConfigurationEntities", "IgnoreRests", c => c.Boolean(nullable: false));
            // ROW_NUMBER over the id writes 1 to n into OrderIndex in id order, so rows with ids
            // 5, 9 and 12 get 1, 2 and 3; IgnoreRests is left as added.
            Sql(@"UPDATE x SET x.OrderIndex = x.New_OrderIndex
                FROM (
                SELECT OrderIndex, ROW_NUMBER() OVER (ORDER BY [ActivityToEventMappingsConfigurationEntityId]) AS New_OrderIndex
                    FROM ActivityToEventMappingsConfigurationEntities
                ) x");
        }
        
        public override void Down()
        {
            DropColumn("dbo.ActivityToEventMappingsConfigurationEntities", "IgnoreRests");
            DropColumn("dbo.ActivityToEventMappingsConfigurationEntities", "OrderIndex");
        }
    }
}
