/*
 * Removes the city dictionary table and replaces the trip item and accommodation references to it
 * with free-text city name columns. Up drops the foreign keys and indexes before the table,
 * because a table that is still referenced cannot be dropped. Down recreates the table first so
 * that the restored keys have a target again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Trips_remove_city_dictionary : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.TripAccommodationEntities", "CityId", "dbo.CityDictionaryEntities");
            DropForeignKey("dbo.TripItemEntities", "DestinationCityId", "dbo.CityDictionaryEntities");
            DropIndex("dbo.TripAccommodationEntities", new[] { "CityId" });
            DropIndex("dbo.TripItemEntities", new[] { "DestinationCityId" });
            AddColumn("dbo.TripAccommodationEntities", "CityName", c => c.String());
            AddColumn("dbo.TripItemEntities", "DestinationCityName", c => c.String());
            // Only DestinationCityId is dropped, so TripAccommodationEntities.CityId stays as a
            // plain column with no index or key. Down relies on that column still being there when
            // it indexes it again.
            DropColumn("dbo.TripItemEntities", "DestinationCityId");
            DropTable("dbo.CityDictionaryEntities");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.CityDictionaryEntities",
                c => new
                    {
                        CityDictionaryEntityId = c.Int(nullable: false, identity: true),
                        Name = c.String(),
                        CreateTime = c.DateTime(precision: 7, storeType: "datetime2"),
                        ModifyTime = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CityDictionaryEntityId);
            
            AddColumn("dbo.TripItemEntities", "DestinationCityId", c => c.Int());
            // The name columns are dropped without copying any text back, and the recreated
            // dictionary table starts empty.
            DropColumn("dbo.TripItemEntities", "DestinationCityName");
            DropColumn("dbo.TripAccommodationEntities", "CityName");
            CreateIndex("dbo.TripItemEntities", "DestinationCityId");
            CreateIndex("dbo.TripAccommodationEntities", "CityId");
            AddForeignKey("dbo.TripItemEntities", "DestinationCityId", "dbo.CityDictionaryEntities", "CityDictionaryEntityId");
            AddForeignKey("dbo.TripAccommodationEntities", "CityId", "dbo.CityDictionaryEntities", "CityDictionaryEntityId");
        }
    }
}
