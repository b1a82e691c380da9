/*
 * Schema migration that adds a required integer DistanceFromTachographChart column to
 * dbo.VehiclesUsedEntities when applied and removes it when rolled back.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.SqlTypes;
    
    public partial class VehiclesUsedEntity_add_DistanceFromChart : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VehiclesUsedEntities", "DistanceFromTachographChart", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the stored column name DistanceFromTachographChart, not the shorter name in
            // the class name, matching Up.
            DropColumn("dbo.VehiclesUsedEntities", "DistanceFromTachographChart");
        }
    }
}
