/*
 * Adds a non-null integer DriverQualificationsAustria column to both the driver contract table and
 * its snapshot table, then sets it on existing rows; Down drops both columns.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_DriverQualificationsAustria : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "DriverQualificationsAustria", c => c.Int(nullable: false, defaultValue: 0));
            AddColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsAustria", c => c.Int(nullable: false, defaultValue: 0));

            // The column default of 0 only fills rows while the column is added; these updates
            // then overwrite every existing row, in both tables, with 9.
            Sql("Update dbo.DriverContractEntities Set DriverQualificationsAustria = 9");
            Sql("Update dbo.DriverContractSnapshotEntities Set DriverQualificationsAustria = 9");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "DriverQualificationsAustria");
            DropColumn("dbo.DriverContractEntities", "DriverQualificationsAustria");
        }
    }
}
