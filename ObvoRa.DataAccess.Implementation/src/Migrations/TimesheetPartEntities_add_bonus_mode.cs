/*
 * Adds CalculatedNetto and PolishTripsAmount as nullable decimals and IsNettoAmountModifiedByUser
 * as a non-null flag to timesheet parts. Down drops them in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntities_add_bonus_mode : DbMigration
    {
        public override void Up()
        {
            // Precision 18, scale 2 keeps two decimals, e.g. 1234.567 is stored as 1234.57.
            AddColumn("dbo.TimesheetPartEntities", "CalculatedNetto", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "PolishTripsAmount", c => c.Decimal(precision: 18, scale: 2));
            // The false default fills existing rows so the non-null column can be added.
            AddColumn("dbo.TimesheetPartEntities", "IsNettoAmountModifiedByUser", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "IsNettoAmountModifiedByUser");
            DropColumn("dbo.TimesheetPartEntities", "PolishTripsAmount");
            DropColumn("dbo.TimesheetPartEntities", "CalculatedNetto");
        }
    }
}
