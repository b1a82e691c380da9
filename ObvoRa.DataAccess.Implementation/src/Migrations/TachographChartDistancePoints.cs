/*
 * Adds a table of distance points, each optionally linked to a driver tachograph chart, and
 * removes it again on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TachographChartDistancePoints : DbMigration
    {
        public override void Up()
        {
            // Only the chart link column may be null, so a point can exist without a chart; the
            // key is a long identity that the database generates.
            CreateTable(
                "dbo.TachographChartDistancePointEntities",
                c => new
                    {
                        TachographChartDistancePointEntityId = c.Long(nullable: false, identity: true),
                        IsInsufficientData = c.Boolean(nullable: false),
                        DistanceInKmMotion = c.Double(nullable: false),
                        DistanceInKmDelta = c.Double(nullable: false),
                        DriverTachographChartEntityId = c.Long(),
                    })
                .PrimaryKey(t => t.TachographChartDistancePointEntityId)
                .ForeignKey("dbo.DriverTachographChartEntities", t => t.DriverTachographChartEntityId)
                .Index(t => t.DriverTachographChartEntityId);
            
        }
        
        public override void Down()
        {
            // Undoes Up in reverse order: the foreign key and index are dropped before the table
            // they belong to.
            DropForeignKey("dbo.TachographChartDistancePointEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities");
            DropIndex("dbo.TachographChartDistancePointEntities", new[] { "DriverTachographChartEntityId" });
            DropTable("dbo.TachographChartDistancePointEntities");
        }
    }
}
