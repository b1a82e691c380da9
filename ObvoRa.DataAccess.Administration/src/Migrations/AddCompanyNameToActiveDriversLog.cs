/*
 * Adds a string CompanyName column to dbo.ActiveDriversLogs when applied and drops it when
 * reverted.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class AddCompanyNameToActiveDriversLog : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ActiveDriversLogs", "CompanyName", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards any company names already stored in it.
            DropColumn("dbo.ActiveDriversLogs", "CompanyName");
        }
    }
}
