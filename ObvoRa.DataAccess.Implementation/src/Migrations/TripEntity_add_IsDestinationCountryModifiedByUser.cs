/*
 * Adds a required boolean IsDestinationCountryModifiedByUser column to trips without changing
 * existing data by hand; Down drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripEntity_add_IsDestinationCountryModifiedByUser : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripEntities", "IsDestinationCountryModifiedByUser", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "IsDestinationCountryModifiedByUser");
        }
    }
}
