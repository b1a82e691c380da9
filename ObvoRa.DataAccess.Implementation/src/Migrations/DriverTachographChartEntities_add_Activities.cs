/*
 * An empty migration whose Up and Down make no schema change, so applying it only records it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverTachographChartEntities_add_Activities : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
