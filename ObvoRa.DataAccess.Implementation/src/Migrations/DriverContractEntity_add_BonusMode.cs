/*
 * Adds six non-null contract setting columns to driver contracts and drops the contract netto rate
 * column from their snapshots. Down re-adds that column first, then drops the six columns in
 * reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContractEntity_add_BonusMode : DbMigration
    {
        public override void Up()
        {
            // All six columns are non-null and no default value is passed, so the SQL generator
            // decides what existing contract rows hold in them.
            AddColumn("dbo.DriverContractEntities", "NettoType", c => c.Int(nullable: false));
            AddColumn("dbo.DriverContractEntities", "AdditionalNettoRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.DriverContractEntities", "IsNewOrderEnabled", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "IsTaxExempt", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "IncreasedTaxCosts", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "IncludeTaxFreeAmount", c => c.Boolean(nullable: false));
            // Dropping this column discards the stored snapshot rates. Down re-adds the column but
            // cannot bring those values back.
            DropColumn("dbo.DriverContractSnapshotEntities", "ContractNettoRate");
        }
        
        public override void Down()
        {
            AddColumn("dbo.DriverContractSnapshotEntities", "ContractNettoRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            DropColumn("dbo.DriverContractEntities", "IncludeTaxFreeAmount");
            DropColumn("dbo.DriverContractEntities", "IncreasedTaxCosts");
            DropColumn("dbo.DriverContractEntities", "IsTaxExempt");
            DropColumn("dbo.DriverContractEntities", "IsNewOrderEnabled");
            DropColumn("dbo.DriverContractEntities", "AdditionalNettoRate");
            DropColumn("dbo.DriverContractEntities", "NettoType");
        }
    }
}
