/*
 * Makes ExchangeRate nullable in four trip tables while keeping decimal(18,12); Down makes each
 * column required again in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TripEntities_ExchangeRate_nullable : DbMigration
    {
        public override void Up()
        {
            // Leaving out nullable keeps it at the default of true, which relaxes the column;
            // precision and scale are repeated so the type stays the same.
            AlterColumn("dbo.TripAccommodationEntities", "ExchangeRate", c => c.Decimal(precision: 18, scale: 12));
            AlterColumn("dbo.TripInvoicesEntities", "ExchangeRate", c => c.Decimal(precision: 18, scale: 12));
            AlterColumn("dbo.TripLoanEntities", "ExchangeRate", c => c.Decimal(precision: 18, scale: 12));
            AlterColumn("dbo.TripPartEntities", "ExchangeRate", c => c.Decimal(precision: 18, scale: 12));
        }
        
        public override void Down()
        {
            // This fails if any row in the table holds a NULL ExchangeRate, so such rows must be
            // filled or removed before reverting.
            AlterColumn("dbo.TripPartEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
            AlterColumn("dbo.TripLoanEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
            AlterColumn("dbo.TripInvoicesEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
            AlterColumn("dbo.TripAccommodationEntities", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 12));
        }
    }
}
