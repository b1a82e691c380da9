/*
 * Neither Up nor Down does anything, so this migration leaves every table and row unchanged.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MinimalPayment_add_rates : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
