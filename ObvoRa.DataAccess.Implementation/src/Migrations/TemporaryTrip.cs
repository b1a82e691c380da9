/*
 * Adds a non-nullable boolean IsTemporaryTrip column to TripEntities on upgrade and removes it on
 * downgrade, which discards its stored values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TemporaryTrip : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripEntities", "IsTemporaryTrip", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "IsTemporaryTrip");
        }
    }
}
