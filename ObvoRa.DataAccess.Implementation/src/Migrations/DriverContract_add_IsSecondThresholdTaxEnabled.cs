/*
 * Adds a non-nullable IsSecondThresholdTaxEnabled flag, which existing rows get as false, and a
 * nullable decimal(18,2) TaxBaseSummary column to DriverContractEntities, and drops both on
 * downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContract_add_IsSecondThresholdTaxEnabled : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DriverContractEntities", "IsSecondThresholdTaxEnabled", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.DriverContractEntities", "TaxBaseSummary", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            // The columns are dropped in the reverse order of the adds in Up.
            DropColumn("dbo.DriverContractEntities", "TaxBaseSummary");
            DropColumn("dbo.DriverContractEntities", "IsSecondThresholdTaxEnabled");
        }
    }
}
