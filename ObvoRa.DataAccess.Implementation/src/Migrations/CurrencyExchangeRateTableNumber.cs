/*
 * Adds nullable string columns that hold an exchange rate table number: ExchangeRateTableNumber on
 * four trip-related tables, and TableNumber on CurrencyExchangeRateEntities.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyExchangeRateTableNumber : DbMigration
    {
        public override void Up()
        {
            // c.String() with no length or nullability set gives a nullable nvarchar(max) column,
            // so existing rows read NULL.
            AddColumn("dbo.TripAccommodationEntities", "ExchangeRateTableNumber", c => c.String());
            AddColumn("dbo.TripInvoicesEntities", "ExchangeRateTableNumber", c => c.String());
            AddColumn("dbo.TripLoanEntities", "ExchangeRateTableNumber", c => c.String());
            AddColumn("dbo.TripPartEntities", "ExchangeRateTableNumber", c => c.String());
            AddColumn("dbo.CurrencyExchangeRateEntities", "TableNumber", c => c.String());
        }
        
        /// <summary>
        /// Drops the five columns in the reverse order of Up, which discards any values stored in
        /// them.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.CurrencyExchangeRateEntities", "TableNumber");
            DropColumn("dbo.TripPartEntities", "ExchangeRateTableNumber");
            DropColumn("dbo.TripLoanEntities", "ExchangeRateTableNumber");
            DropColumn("dbo.TripInvoicesEntities", "ExchangeRateTableNumber");
            DropColumn("dbo.TripAccommodationEntities", "ExchangeRateTableNumber");
        }
    }
}
