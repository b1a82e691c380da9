/*
 * Adds separate single-column indexes on StartTime and EndTime to the user-modified activity and
 * out-of-scope tables, and removes them in reverse order on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class UserModifiedDriverActivityEntity_add_indexes : DbMigration
    {
        public override void Up()
        {
            // Each time column gets its own index, so no combined index covers StartTime and
            // EndTime together.
            CreateIndex("dbo.UserModifiedDriverActivityEntities", "StartTime");
            CreateIndex("dbo.UserModifiedDriverActivityEntities", "EndTime");
            CreateIndex("dbo.UserModifiedOutOfScopeEntities", "StartTime");
            CreateIndex("dbo.UserModifiedOutOfScopeEntities", "EndTime");
        }
        
        public override void Down()
        {
            // DropIndex is given the column names so it can rebuild the default index name that
            // CreateIndex produced.
            DropIndex("dbo.UserModifiedOutOfScopeEntities", new[] { "EndTime" });
            DropIndex("dbo.UserModifiedOutOfScopeEntities", new[] { "StartTime" });
            DropIndex("dbo.UserModifiedDriverActivityEntities", new[] { "EndTime" });
            DropIndex("dbo.UserModifiedDriverActivityEntities", new[] { "StartTime" });
        }
    }
}
