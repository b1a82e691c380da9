/*
 * Adds a non-nullable boolean SkipAccommodationGeneration column to DriverEntities in Up; Down
 * drops it, discarding the stored flags, so the two steps reverse each other only in schema.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverEntity_add_SkipAccommodationGeneration : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "SkipAccommodationGeneration", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "SkipAccommodationGeneration");
        }
    }
}
