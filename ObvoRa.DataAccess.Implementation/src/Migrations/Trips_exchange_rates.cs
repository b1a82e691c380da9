/*
 * Adds a decimal(18,12) ExchangeRate to invoice and loan rows, widens the accommodation and part
 * rates to that type, and fills the new columns from stored amounts.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Trips_exchange_rates : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TripInvoicesEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
            AddColumn("dbo.TripLoanEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
            AlterColumn("dbo.TripAccommodationEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
            AlterColumn("dbo.TripPartEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
            // Derives the rate as AmountPLN / Amount, so 430 over 100 gives 4.3. Rows with an
            // AmountPLN of 0 are skipped and keep the value the column was added with.
            Sql("Update dbo.TripInvoicesEntities Set ExchangeRate = AmountPLN / Amount Where AmountPLN <> 0");
            Sql("Update dbo.TripLoanEntities Set ExchangeRate = AmountPLN / Amount Where AmountPLN <> 0");
        }
        
        public override void Down()
        {
            // Converting back to Single keeps only about seven significant digits of the
            // twelve-place rates.
            AlterColumn("dbo.TripPartEntities", "ExchangeRate", c => c.Single(nullable: false));
            AlterColumn("dbo.TripAccommodationEntities", "ExchangeRate", c => c.Single(nullable: false));
            DropColumn("dbo.TripLoanEntities", "ExchangeRate");
            DropColumn("dbo.TripInvoicesEntities", "ExchangeRate");
        }
    }
}
