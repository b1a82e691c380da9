/*
 * Up and Down contain no operations, so applying it leaves schema and data unchanged.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class VehicleUsed_TachographChart : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
