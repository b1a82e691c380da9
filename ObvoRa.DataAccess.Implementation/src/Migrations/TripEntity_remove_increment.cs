/*
 * Drops the Increment column from TripEntities, and rollback re-adds it as a required integer.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TripEntity_remove_increment : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.TripEntities", "Increment");
        }
        
        public override void Down()
        {
            // Values removed by Up are not brought back.
            AddColumn("dbo.TripEntities", "Increment", c => c.Int(nullable: false));
        }
    }
}
