/*
 * Adds a required integer UsageStatus column to dbo.TachoDataPoints; Down removes it together with
 * every value stored in it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class UserActivities : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TachoDataPoints", "UsageStatus", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TachoDataPoints", "UsageStatus");
        }
    }
}
