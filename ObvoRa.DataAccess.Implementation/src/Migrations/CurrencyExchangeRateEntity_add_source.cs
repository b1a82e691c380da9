/*
 * Merges two currency rate tables, CurrencyEntities and CurrencyQuarterExchangeRateEntities, into
 * one new CurrencyExchangeRateEntities table. ExchangeRateSource records where each row came from:
 * 0 for rows from CurrencyEntities and 1 for quarter rows. Up creates the new table, copies both
 * sources into it with raw SQL, then drops the old tables. Down rebuilds the old schema and drops
 * the merged table, but copies no rows back.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyExchangeRateEntity_add_source : DbMigration
    {
        public override void Up()
        {
            // Removes the old tables' foreign keys and indexes to CurrencyDictionaryEntities
            // before those tables are dropped at the end of Up.
            DropForeignKey("dbo.CurrencyEntities", "CurrencyCodeId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.CurrencyQuarterExchangeRateEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.CurrencyEntities", new[] { "CurrencyCodeId" });
            DropIndex("dbo.CurrencyQuarterExchangeRateEntities", new[] { "CurrencyId" });
            // CurrencyRate is decimal(18,12) here. The old CurrencyEntities column was float, and
            // decimal(18,12) leaves only 6 integer digits, so a copied rate of 1000000 or more
            // overflows. CurrencyId gets its own foreign key to the dictionary.
            CreateTable(
                "dbo.CurrencyExchangeRateEntities",
                c => new
                    {
                        CurrencyExchangeRateEntityId = c.Int(nullable: false, identity: true),
                        CurrencyRate = c.Decimal(nullable: false, precision: 18, scale: 12),
                        CurrencyDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Converter = c.Int(nullable: false),
                        CurrencyId = c.Int(nullable: false),
                        AddedManually = c.Boolean(nullable: false),
                        ExchangeRateSource = c.Int(nullable: false),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CurrencyExchangeRateEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.CurrencyId)
                .Index(t => t.CurrencyDate)
                .Index(t => t.ExchangeRateSource)
                .Index(t => t.CurrencyId);
            
            // Copies rows from CurrencyEntities with ExchangeRateSource 0, mapping CurrencyCodeId
            // to CurrencyId. The string Converter is cast to int, so any non-numeric value makes
            // this statement fail. New identity values are generated, so old CurrencyEntityId
            // values are not kept.
            Sql("INSERT INTO CurrencyExchangeRateEntities\r\n                      (CurrencyRate, CurrencyDate, Converter, CurrencyId, AddedManually, Created, Modified, ExchangeRateSource)\r\n                      SELECT CurrencyRate, CurrencyDate, CAST(Converter AS int), CurrencyCodeId, AddedManually, Created, Modified, 0\r\n                      FROM CurrencyEntities");

            // Copies quarter rows with ExchangeRateSource 1. QuarterDate becomes CurrencyDate,
            // Converter is fixed at 1 and AddedManually at 0. The old long ids are replaced by new
            // int identities.
            Sql(@"INSERT INTO CurrencyExchangeRateEntities
                      (CurrencyRate, CurrencyDate, Converter, CurrencyId, AddedManually, Created, Modified, ExchangeRateSource)
                      SELECT ExchangeRate, QuarterDate, 1, CurrencyId, 0, Created, Modified, 1
                      FROM CurrencyQuarterExchangeRateEntities");
            // Drops the old tables only after both INSERT statements have read from them.
            DropTable("dbo.CurrencyEntities");
            DropTable("dbo.CurrencyQuarterExchangeRateEntities");
        }
        
        /// <summary>
        /// Recreates the old tables first, without keys or indexes, so the merged table can be
        /// dropped in between. The recreated tables start empty.
        /// </summary>
        public override void Down()
        {
            CreateTable(
                "dbo.CurrencyQuarterExchangeRateEntities",
                c => new
                    {
                        CurrencyQuarterExchangeRateEntityId = c.Long(nullable: false, identity: true),
                        ExchangeRate = c.Decimal(nullable: false, precision: 18, scale: 12),
                        QuarterDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        CurrencyId = c.Int(nullable: false),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CurrencyQuarterExchangeRateEntityId);
            
            CreateTable(
                "dbo.CurrencyEntities",
                c => new
                    {
                        CurrencyEntityId = c.Int(nullable: false, identity: true),
                        CurrencyRate = c.Double(nullable: false),
                        CurrencyDate = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Converter = c.String(),
                        CurrencyCodeId = c.Int(nullable: false),
                        AddedManually = c.Boolean(nullable: false),
                        Created = c.DateTime(precision: 7, storeType: "datetime2"),
                        Modified = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CurrencyEntityId);
            
            // Removes the merged table's foreign key and three indexes before the table itself, in
            // reverse of Up.
            DropForeignKey("dbo.CurrencyExchangeRateEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.CurrencyExchangeRateEntities", new[] { "CurrencyId" });
            DropIndex("dbo.CurrencyExchangeRateEntities", new[] { "ExchangeRateSource" });
            DropIndex("dbo.CurrencyExchangeRateEntities", new[] { "CurrencyDate" });
            DropTable("dbo.CurrencyExchangeRateEntities");
            // Restores the indexes and the foreign keys to CurrencyDictionaryEntityId once the old
            // tables exist again.
            CreateIndex("dbo.CurrencyQuarterExchangeRateEntities", "CurrencyId");
            CreateIndex("dbo.CurrencyEntities", "CurrencyCodeId");
            AddForeignKey("dbo.CurrencyQuarterExchangeRateEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
            AddForeignKey("dbo.CurrencyEntities", "CurrencyCodeId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
        }
    }
}
