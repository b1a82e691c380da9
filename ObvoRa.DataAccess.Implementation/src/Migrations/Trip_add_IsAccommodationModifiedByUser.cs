/*
 * Adds a required IsAccommodationModifiedByUser flag to trip rows, then sets it for every trip
 * already stored.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Trip_add_IsAccommodationModifiedByUser : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripEntities", "IsAccommodationModifiedByUser", c => c.Boolean(nullable: false));
            // Has no WHERE clause, so each existing trip is marked 1 (true); Down simply drops the
            // column.
            Sql("Update dbo.TripEntities Set IsAccommodationModifiedByUser = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripEntities", "IsAccommodationModifiedByUser");
        }
    }
}
