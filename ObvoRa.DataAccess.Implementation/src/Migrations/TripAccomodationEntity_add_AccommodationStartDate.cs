/*
 * Up adds a nullable date column to dbo.TripAccommodationEntities, and Down drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripAccomodationEntity_add_AccommodationStartDate : DbMigration
    {
        public override void Up()
        {
            // Because the column is nullable, existing rows get null and no default is needed;
            // precision 7 gives full datetime2 resolution.
            AddColumn("dbo.TripAccommodationEntities", "AccommodationStartDate", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TripAccommodationEntities", "AccommodationStartDate");
        }
    }
}
