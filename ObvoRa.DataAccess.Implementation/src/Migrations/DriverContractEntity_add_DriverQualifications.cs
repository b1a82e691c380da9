/*
 * Adds a non-nullable integer DriverQualifications column to the driver contract table on upgrade,
 * and removes it on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_DriverQualifications : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "DriverQualifications", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards every value stored in it.
            DropColumn("dbo.DriverContractEntities", "DriverQualifications");
        }
    }
}
