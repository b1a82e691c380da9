/*
 * Up adds a non-nullable int UserModifiedActivityId column to MergedDriverActivityEntities; Down
 * drops it, so the stored ids are lost on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MertedDriverActivityEntity_add_UserModifiedActivityId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MergedDriverActivityEntities", "UserModifiedActivityId", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MergedDriverActivityEntities", "UserModifiedActivityId");
        }
    }
}
