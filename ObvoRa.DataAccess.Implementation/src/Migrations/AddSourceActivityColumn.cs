/*
 * Adds a required integer Source column to the user-modified driver activity table on upgrade, and
 * drops that column again on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSourceActivityColumn : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.UserModifiedDriverActivityEntities", "Source", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.UserModifiedDriverActivityEntities", "Source");
        }
    }
}
