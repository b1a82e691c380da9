/*
 * Adds two non-null decimal columns, AmountToPay and AmountToPayInHomelandCurrency, to
 * TimesheetForeignCountryAmountsEntities; Down drops both and discards their stored values.
 */
using System;
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class ForeignAmounts_add_AmountToPay : DbMigration
    {
        public override void Up()
        {
            // Precision 18 with scale 2 keeps two decimal places and up to 16 digits before the
            // point, so a value of 1234.567 is stored as 1234.57.
            AddColumn("dbo.TimesheetForeignCountryAmountsEntities", "AmountToPay", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.TimesheetForeignCountryAmountsEntities", "AmountToPayInHomelandCurrency", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "AmountToPayInHomelandCurrency");
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "AmountToPay");
        }
    }
}
