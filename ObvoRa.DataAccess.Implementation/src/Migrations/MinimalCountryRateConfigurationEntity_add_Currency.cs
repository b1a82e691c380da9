/*
 * Adds an optional currency reference to timesheet foreign country amounts, with an index and a
 * foreign key to the currency dictionary. Down removes the key, then the index, then the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationEntity_add_Currency : DbMigration
    {
        public override void Up()
        {
            // Existing rows get null, which the foreign key below accepts.
            AddColumn("dbo.TimesheetForeignCountryAmountsEntities", "CurrencyDictionaryEntityId", c => c.Int());
            // Creating the index before the foreign key is the order Down reverses.
            CreateIndex("dbo.TimesheetForeignCountryAmountsEntities", "CurrencyDictionaryEntityId");
            AddForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "CurrencyDictionaryEntityId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
        }
        
        public override void Down()
        {
            // The key and the index depend on the column, so both must go before the column can be
            // dropped.
            DropForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "CurrencyDictionaryEntityId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "CurrencyDictionaryEntityId" });
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "CurrencyDictionaryEntityId");
        }
    }
}
