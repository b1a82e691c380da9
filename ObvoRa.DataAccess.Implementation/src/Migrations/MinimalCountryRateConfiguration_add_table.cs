/*
 * Creates the table of minimal rates per country and currency, each with a date range and an
 * amount, and removes it again on rollback. Up builds the table with its key, links and indexes,
 * and Down undoes those steps in the opposite order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfiguration_add_table : DbMigration
    {
        public override void Up()
        {
            // Amount keeps up to 18 digits with 2 after the point, so 1234.56 fits. ToDate,
            // Created and Modified are the only nullable columns. Neither foreign key cascades, so
            // the database rejects deleting a country or currency that a row here still
            // references.
            CreateTable(
                "dbo.MinimalCountryRateConfigurationEntities",
                c => new
                    {
                        MinimalCountryRateConfigurationEntityId = c.Int(nullable: false, identity: true),
                        FromDate = c.DateTime(nullable: false, precision: 7),
                        ToDate = c.DateTime(precision: 7),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RateCurrencyId = c.Int(nullable: false),
                        CountryId = c.Int(nullable: false),
                        Created = c.DateTime(precision: 7),
                        Modified = c.DateTime(precision: 7),
                    })
                .PrimaryKey(t => t.MinimalCountryRateConfigurationEntityId)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.CountryId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.RateCurrencyId)
                .Index(t => t.CountryId)
                .Index(t => t.RateCurrencyId);
        }
        
        /// <summary>
        /// Foreign keys go first, then their indexes, and the table last.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.MinimalCountryRateConfigurationEntities", "RateCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.MinimalCountryRateConfigurationEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.MinimalCountryRateConfigurationEntities", new[] { "RateCurrencyId" });
            DropIndex("dbo.MinimalCountryRateConfigurationEntities", new[] { "CountryId" });
            DropTable("dbo.MinimalCountryRateConfigurationEntities");
        }
    }
}
