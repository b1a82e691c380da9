/*
 * Up adds a required integer AccommodationFilterOption column to
 * MinimalCountryRateConfigurationEntities, and Down drops it.
 */
using System.Data.Entity.Migrations;
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class MinimalCountryRateConfigurationEntity_add_AccommodationFilterOption : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "AccommodationFilterOption", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored filter option, and running Up again does
            // not restore them.
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "AccommodationFilterOption");
        }
    }
}
