/*
 * Up adds three non-nullable short mode columns to timesheet configurations and four nullable
 * decimal columns (gross and netto for leave and sick leave) to timesheet parts. Down removes them
 * in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfiguration_leave_modes : DbMigration
    {
        public override void Up()
        {
            // Non-nullable, so each existing configuration row must receive a value as the column
            // is added, and no Sql step here sets one.
            AddColumn("dbo.TimesheetConfigurationEntities", "PpkTaxMode", c => c.Short(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "SickLeaveMode", c => c.Short(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "LeaveMode", c => c.Short(nullable: false));
            // Precision 18 and scale 2 keep two decimals, so 1234.567 is stored as 1234.57; rows
            // not yet written hold NULL.
            AddColumn("dbo.TimesheetPartEntities", "SickLeaveGrossAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "LeaveGrossAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "SickLeaveNettoAmount", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "LeaveNettoAmount", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "LeaveNettoAmount");
            DropColumn("dbo.TimesheetPartEntities", "SickLeaveNettoAmount");
            DropColumn("dbo.TimesheetPartEntities", "LeaveGrossAmount");
            DropColumn("dbo.TimesheetPartEntities", "SickLeaveGrossAmount");
            DropColumn("dbo.TimesheetConfigurationEntities", "LeaveMode");
            DropColumn("dbo.TimesheetConfigurationEntities", "SickLeaveMode");
            DropColumn("dbo.TimesheetConfigurationEntities", "PpkTaxMode");
        }
    }
}
