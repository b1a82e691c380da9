/*
 * Adds three nullable decimal columns to timesheet parts: AmountToPay, CalculatedBonus and
 * ExpectedNettoAmount. Down drops them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntitiy_BonusMode : DbMigration
    {
        public override void Up()
        {
            // Nullable columns need no default, so existing rows get NULL; with scale 2, 10.005 is
            // stored as 10.01.
            AddColumn("dbo.TimesheetPartEntities", "AmountToPay", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "CalculatedBonus", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "ExpectedNettoAmount", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "ExpectedNettoAmount");
            DropColumn("dbo.TimesheetPartEntities", "CalculatedBonus");
            DropColumn("dbo.TimesheetPartEntities", "AmountToPay");
        }
    }
}
