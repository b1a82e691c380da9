/*
 * Entity Framework 6 migration that extends dbo.DriverContractSnapshotEntities with six columns in
 * Up and removes the same six in Down, so the migrator can move the schema forward or back.
 */
using System;
using System.Data.Entity.Migrations;
    
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class ContractSnapshot_add_new_fields : DbMigration
    {
        public override void Up()
        {
            // The three Int columns are declared non-nullable, while the three Boolean columns
            // omit nullable and so may hold null.
            AddColumn("dbo.DriverContractSnapshotEntities", "CivilLawIncomeCosts", c => c.Int(nullable: false));
            AddColumn("dbo.DriverContractSnapshotEntities", "IncreasedTaxCosts", c => c.Int(nullable: false));
            AddColumn("dbo.DriverContractSnapshotEntities", "IsNewOrderEnabled", c => c.Boolean());
            AddColumn("dbo.DriverContractSnapshotEntities", "IsTaxExempt", c => c.Boolean());
            AddColumn("dbo.DriverContractSnapshotEntities", "IncludeTaxFreeAmount", c => c.Boolean());
            AddColumn("dbo.DriverContractSnapshotEntities", "TaxFreeAmount", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Drops the columns in reverse order of Up, and any values stored in them are lost on
        /// rollback.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.DriverContractSnapshotEntities", "TaxFreeAmount");
            DropColumn("dbo.DriverContractSnapshotEntities", "IncludeTaxFreeAmount");
            DropColumn("dbo.DriverContractSnapshotEntities", "IsTaxExempt");
            DropColumn("dbo.DriverContractSnapshotEntities", "IsNewOrderEnabled");
            DropColumn("dbo.DriverContractSnapshotEntities", "IncreasedTaxCosts");
            DropColumn("dbo.DriverContractSnapshotEntities", "CivilLawIncomeCosts");
        }
    }
}
