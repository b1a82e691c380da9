/*
 * Adds two required boolean columns, IncludePit and HomelandTaxResidence, to
 * DriverContractEntities. Down drops both columns.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverContract_add_HomelandTaxResidence : DbMigration
    {
        public override void Up()
        {
            // Existing rows first get false, the default for non-nullable booleans. The update
            // below then sets both flags true on every contract.
            AddColumn("dbo.DriverContractEntities", "IncludePit", c => c.Boolean(nullable: false));
            AddColumn("dbo.DriverContractEntities", "HomelandTaxResidence", c => c.Boolean(nullable: false));
            Sql("Update dbo.DriverContractEntities Set IncludePit = 1, HomelandTaxResidence = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverContractEntities", "HomelandTaxResidence");
            DropColumn("dbo.DriverContractEntities", "IncludePit");
        }
    }
}
