/*
 * Adds a non-nullable decimal contract rate and a non-nullable minimal-rate flag to driver
 * contract snapshots; Down removes both.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ContractSnapshot_add_contract_rate : DbMigration
    {
        public override void Up()
        {
            // Existing rows receive 0; precision 18 with scale 2 allows 16 integer digits and two
            // decimals, e.g. 1234.56.
            AddColumn("dbo.DriverContractSnapshotEntities", "ContractRate", c => c.Decimal(nullable: false, precision: 18, scale: 2, defaultValue: 0m));
            AddColumn("dbo.DriverContractSnapshotEntities", "IsMinimalContractRate", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "IsMinimalContractRate");
            DropColumn("dbo.DriverContractSnapshotEntities", "ContractRate");
        }
    }
}
