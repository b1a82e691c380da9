/*
 * Adds a non-nullable integer AdditionForLaundryType column to the DriverContractEntities table on
 * upgrade and drops it again on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_AdditionForLaundryType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "AdditionForLaundryType", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "AdditionForLaundryType");
        }
    }
}
