/*
 * Adds a non-nullable integer DriverQualificationsFinland column to the driver contract table and
 * to its snapshot table, then sets the column to 36 in every existing row of both.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_DriverQualificationsFinland : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "DriverQualificationsFinland", c => c.Int(nullable: false));
            AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsFinland", c => c.Int(nullable: false));
            // The updates have no WHERE clause, so every row already in each table gets 36. Rows
            // inserted later are not touched by this migration.
            Sql("Update dbo.DriverContractEntities Set DriverQualificationsFinland = 36");
            Sql("Update dbo.DriverContractSnapshotEntities Set DriverQualificationsFinland = 36");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsFinland");
            DropColumn("dbo.DriverContractEntities", "DriverQualificationsFinland");
        }
    }
}
