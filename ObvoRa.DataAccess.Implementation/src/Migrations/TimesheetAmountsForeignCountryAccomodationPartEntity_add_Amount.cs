/*
 * Adds a home-currency amount and its currency foreign key to the accommodation part rows, then
 * fills both from the existing rate columns. Down removes them in reverse order.
 */
using System;
using System.Data.Entity.Migrations;
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class TimesheetAmountsForeignCountryAccomodationPartEntity_add_Amount : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "AmountInHomeCurrency", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            // Existing rows get currency id 1 from the default, so that id must exist in
            // CurrencyDictionaryEntities before the foreign key below is created.
            AddColumn("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "AmountInHomeCurrencyCurrencyId", c => c.Int(nullable: false, defaultValue: 1));
            CreateIndex("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "AmountInHomeCurrencyCurrencyId");
            AddForeignKey("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "AmountInHomeCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
            
            // This update runs after the key exists, so every RateInHomeCurrencyCurrencyId must
            // also be a valid currency id. Example: RateInHomeCurrency 40.50 and
            // AccomodationCounter 3 give AmountInHomeCurrency 121.50, stored with two decimals.
            Sql("Update dbo.TimesheetAmountsForeignCountryAccomodationPartEntities Set AmountInHomeCurrencyCurrencyId = RateInHomeCurrencyCurrencyId, AmountInHomeCurrency = RateInHomeCurrency * AccomodationCounter");
        }
        
        public override void Down()
        {
            // The key and the index are dropped first because SQL Server will not drop a column
            // that a constraint or index still references.
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "AmountInHomeCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", new[] { "AmountInHomeCurrencyCurrencyId" });
            DropColumn("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "AmountInHomeCurrencyCurrencyId");
            DropColumn("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "AmountInHomeCurrency");
        }
    }
}
