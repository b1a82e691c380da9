/*
 * Adds a nullable IsAnnex flag to DriverContractSnapshotEntities and drops it on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ContractSnapshotEntity_add_IsAnnex : DbMigration
    {
        public override void Up()
        {
            // No nullable:false or default value is given, so existing rows hold NULL.
            AddColumn("dbo.DriverContractSnapshotEntities", "IsAnnex", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "IsAnnex");
        }
    }
}
