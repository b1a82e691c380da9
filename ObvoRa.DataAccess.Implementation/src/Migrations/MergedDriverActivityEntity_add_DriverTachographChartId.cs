/*
 * Adds a nullable bigint DriverTachographChartId column to MergedDriverActivityEntities, so
 * existing rows get NULL; Down drops the column along with its values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MergedDriverActivityEntity_add_DriverTachographChartId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MergedDriverActivityEntities", "DriverTachographChartId", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.MergedDriverActivityEntities", "DriverTachographChartId");
        }
    }
}
