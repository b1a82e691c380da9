/*
 * Migration that adds a non-nullable integer DriverQualifications column to
 * dbo.DriverContractSnapshotEntities, and Down removes it again.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractStorageEntity_add_DriverQualifications : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualifications", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Reverting loses every value stored in this column, and running Up again does not
            // bring them back.
            DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualifications");
        }
    }
}
