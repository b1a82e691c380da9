/*
 * Adds three nullable decimal(18,2) columns to the timesheet netto component table for PPK, income
 * costs and tax relief; Down drops them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetNettoComponent_new_fields : DbMigration
    {
        public override void Up()
        {
            // No default is given, so every row that already exists starts with NULL in each new
            // column.
            AddColumn("dbo.TimesheetNettoAmountComponentEntities", "EmployeePpk", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetNettoAmountComponentEntities", "IncomeCosts", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetNettoAmountComponentEntities", "TaxRelief", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            // Dropping a column discards its stored values, so reverting loses any data written to
            // these three columns.
            DropColumn("dbo.TimesheetNettoAmountComponentEntities", "TaxRelief");
            DropColumn("dbo.TimesheetNettoAmountComponentEntities", "IncomeCosts");
            DropColumn("dbo.TimesheetNettoAmountComponentEntities", "EmployeePpk");
        }
    }
}
