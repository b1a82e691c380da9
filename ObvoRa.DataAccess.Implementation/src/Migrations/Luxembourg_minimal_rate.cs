/*
 * Adds a non-nullable integer column DriverQualificationsLuxembourg to both driver contract tables
 * on Up and drops both on Down, with Up seeding live contracts with a starting value.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class Luxembourg_minimal_rate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "DriverQualificationsLuxembourg", c => c.Int(nullable: false));
            AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsLuxembourg", c => c.Int(nullable: false));
            // Only DriverContractEntities rows are set to 14; snapshot rows keep whatever default
            // the new column was created with.
            Sql("Update dbo.DriverContractEntities Set DriverQualificationsLuxembourg = 14");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsLuxembourg");
            DropColumn("dbo.DriverContractEntities", "DriverQualificationsLuxembourg");
        }
    }
}
