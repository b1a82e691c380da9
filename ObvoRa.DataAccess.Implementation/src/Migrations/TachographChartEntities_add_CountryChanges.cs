/*
 * Links driver places and GPS records to a tachograph chart through a nullable long key, with an
 * index and a foreign key on each table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;

    public partial class TachographChartEntities_add_CountryChanges : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing rows stay valid without a chart.
            AddColumn("dbo.DriverPlaceEntities", "DriverTachographChartEntityId", c => c.Long());
            AddColumn("dbo.GpsDataEntities", "DriverTachographChartEntityId", c => c.Long());
            CreateIndex("dbo.DriverPlaceEntities", "DriverTachographChartEntityId");
            CreateIndex("dbo.GpsDataEntities", "DriverTachographChartEntityId");
            AddForeignKey("dbo.GpsDataEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities", "DriverTachographChartEntityId", cascadeDelete: false);
            // No cascadeDelete argument is given, and the EF6 default is false, which matches the
            // GPS key, so deleting a chart that still has linked rows fails.
            AddForeignKey("dbo.DriverPlaceEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities", "DriverTachographChartEntityId");
        }
        
        public override void Down()
        {
            // Constraints go first, then indexes, then columns, because an index or foreign key on
            // a column blocks dropping it.
            DropForeignKey("dbo.DriverPlaceEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities");
            DropForeignKey("dbo.GpsDataEntities", "DriverTachographChartEntityId", "dbo.DriverTachographChartEntities");
            DropIndex("dbo.GpsDataEntities", new[] { "DriverTachographChartEntityId" });
            DropIndex("dbo.DriverPlaceEntities", new[] { "DriverTachographChartEntityId" });
            DropColumn("dbo.GpsDataEntities", "DriverTachographChartEntityId");
            DropColumn("dbo.DriverPlaceEntities", "DriverTachographChartEntityId");
        }
    }
}
