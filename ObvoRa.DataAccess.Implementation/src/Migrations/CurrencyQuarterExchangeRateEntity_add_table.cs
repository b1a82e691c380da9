/*
 * Adds a table of quarterly exchange rates against PLN, one row per currency and date, keyed to
 * the currency dictionary, and drops it on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyQuarterExchangeRateEntity_add_table : DbMigration
    {
        public override void Up()
        {
            // Precision 18 with scale 12 leaves six digits before the decimal point, so the
            // largest storable rate is 999999.999999999999; the identity key here is a bigint
            // rather than an int.
            CreateTable(
                "dbo.CurrencyQuarterExchangeRateEntities",
                c => new
                    {
                        CurrencyQuarterExchangeRateEntityId = c.Long(nullable: false, identity: true),
                        PLNExchangeRate = c.Decimal(nullable: false, precision: 18, scale: 12),
                        Date = c.DateTime(nullable: false, precision: 7),
                        CurrencyId = c.Int(nullable: false),
                        CreatedDate = c.DateTime(precision: 7),
                        ModifyDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CurrencyQuarterExchangeRateEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.CurrencyId)
                .Index(t => t.CurrencyId);
        }
        
        public override void Down()
        {
            // The foreign key and its index are removed before the table is dropped.
            DropForeignKey("dbo.CurrencyQuarterExchangeRateEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.CurrencyQuarterExchangeRateEntities", new[] { "CurrencyId" });
            DropTable("dbo.CurrencyQuarterExchangeRateEntities");
        }
    }
}
