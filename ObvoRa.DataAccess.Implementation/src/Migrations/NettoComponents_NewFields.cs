/*
 * Adds two optional decimal(18,2) columns to the timesheet netto component table, and Down drops
 * them again in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class NettoComponents_NewFields : DbMigration
    {
        public override void Up()
        {
            // Both columns are nullable with no default, so rows that already exist get NULL in
            // each of them.
            AddColumn("dbo.TimesheetNettoAmountComponentEntities", "SickLeaveBaseAmountModifiedByUser", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetNettoAmountComponentEntities", "BaseAmountLeavesReduction", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetNettoAmountComponentEntities", "BaseAmountLeavesReduction");
            DropColumn("dbo.TimesheetNettoAmountComponentEntities", "SickLeaveBaseAmountModifiedByUser");
        }
    }
}
