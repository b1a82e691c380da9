/*
 * Adds a TripTarget string column to dbo.TripEntities, and Down drops it, discarding its data.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripEntity_add_target : DbMigration
    {
        public override void Up()
        {
            // c.String() with no options creates a nullable column, so existing rows get NULL.
            AddColumn("dbo.TripEntities", "TripTarget", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "TripTarget");
        }
    }
}
