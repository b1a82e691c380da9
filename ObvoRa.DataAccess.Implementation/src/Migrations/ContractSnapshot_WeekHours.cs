/*
 * Adds a required integer WeekWorkTimeHours column to the driver contract snapshot table; Down
 * drops it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ContractSnapshot_WeekHours : DbMigration
    {
        public override void Up()
        {
            // Existing rows get the integer default, zero.
            AddColumn("dbo.DriverContractSnapshotEntities", "WeekWorkTimeHours", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "WeekWorkTimeHours");
        }
    }
}
