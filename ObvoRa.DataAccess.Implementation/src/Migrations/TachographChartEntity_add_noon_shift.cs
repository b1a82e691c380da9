/*
 * Adds a required long NoonShiftTicks column to the chart table on upgrade, and drops it with its
 * values on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TachographChartEntity_add_noon_shift : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverTachographChartEntities", "NoonShiftTicks", c => c.Long(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverTachographChartEntities", "NoonShiftTicks");
        }
    }
}
