/*
 * A migration that adds four required integer columns to DriverTachographChartEntities. They hold
 * a circle centre and two radii, and Down drops them again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TachographChartEntity_add_distance_radius : DbMigration
    {
        public override void Up()
        {
            // The four columns are required ints, so reading them back as a nullable type would
            // not match this schema.
            AddColumn("dbo.DriverTachographChartEntities", "DistanceCircleCenterX", c => c.Int(nullable: false));
            AddColumn("dbo.DriverTachographChartEntities", "DistanceCircleCenterY", c => c.Int(nullable: false));
            AddColumn("dbo.DriverTachographChartEntities", "DistanceCircleStartPointsRadius", c => c.Int(nullable: false));
            AddColumn("dbo.DriverTachographChartEntities", "DistanceCircleEndPointsRadius", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // These columns are dropped in the reverse order of Up, and any values stored in them
            // are lost.
            DropColumn("dbo.DriverTachographChartEntities", "DistanceCircleEndPointsRadius");
            DropColumn("dbo.DriverTachographChartEntities", "DistanceCircleStartPointsRadius");
            DropColumn("dbo.DriverTachographChartEntities", "DistanceCircleCenterY");
            DropColumn("dbo.DriverTachographChartEntities", "DistanceCircleCenterX");
        }
    }
}
