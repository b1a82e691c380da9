/*
 * Splits the accommodation figures of each foreign-country timesheet amounts row into its own
 * child table, copying existing data across before the old columns are removed. Up must run its
 * steps in order: the foreign key and index on the old currency column come off first, the new
 * table is created, rows are copied with plain SQL, and only then are the old columns dropped.
 * Down restores the old columns and constraints but copies no data back.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class TimesheetAmountsForeignCountryAccomodationPartEntity_add_table : DbMigration
    {
        public override void Up()
        {
            // The constraint and index on this column must go before DropColumn below, because SQL
            // Server refuses to drop a column that a key or index still depends on.
            DropForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "AccomodationAmountInHomelandCurrencyCurrencyId" });
            // Each child row gets an identity key and belongs to one parent amounts row; deleting
            // the parent cascades to its accommodation parts.
            CreateTable(
                "dbo.TimesheetAmountsForeignCountryAccomodationPartEntities",
                c => new
                    {
                        TimesheetAmountsForeignCountryAccomodationPartEntityId = c.Long(nullable: false, identity: true),
                        CountryCurrencyExchangeRate = c.Decimal(nullable: false, precision: 18, scale: 12),
                        AccomodationCounter = c.Int(nullable: false),
                        RateInHomeCurrency = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RateInHomeCurrencyCurrencyId = c.Int(nullable: false),
                        TimesheetForeignCountryAmountsEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetAmountsForeignCountryAccomodationPartEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.RateInHomeCurrencyCurrencyId)
                .ForeignKey("dbo.TimesheetForeignCountryAmountsEntities", t => t.TimesheetForeignCountryAmountsEntityId, cascadeDelete: true)
                .Index(t => t.RateInHomeCurrencyCurrencyId)
                .Index(t => t.TimesheetForeignCountryAmountsEntityId);
            
            // Only parents with a non-null AccomodationCounter get a child row. All target columns
            // are NOT NULL, so any such parent must also have an amount, currency id and exchange
            // rate, or the insert fails. The stored rate is half the old amount cast to two
            // decimals, e.g. 125.55 / 2 = 62.775, stored as 62.78.
            Sql(@"INSERT INTO TimesheetAmountsForeignCountryAccomodationPartEntities
                  (AccomodationCounter, CountryCurrencyExchangeRate, RateInHomeCurrency, RateInHomeCurrencyCurrencyId, TimesheetForeignCountryAmountsEntityId)
                  SELECT AccomodationCounter, CountryCurrencyExchangeRate, CAST(AccomodationAmountInHomelandCurrency / 2 AS DECIMAL(18, 2)), AccomodationAmountInHomelandCurrencyCurrencyId, TimesheetForeignCountryAmountsEntityId
                  FROM TimesheetForeignCountryAmountsEntities WHERE AccomodationCounter IS NOT NULL
                ");

            // Dropping comes after the INSERT because it reads these columns.
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationCounter");
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrency");
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId");
        }
        
        public override void Down()
        {
            // The columns come back as nullable and empty. Rows in the child table are discarded
            // by DropTable below, not merged back.
            AddColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId", c => c.Int());
            AddColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrency", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationCounter", c => c.Int());
            // Both foreign keys and indexes must be removed before DropTable can drop the table.
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "TimesheetForeignCountryAmountsEntityId", "dbo.TimesheetForeignCountryAmountsEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", "RateInHomeCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", new[] { "TimesheetForeignCountryAmountsEntityId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities", new[] { "RateInHomeCurrencyCurrencyId" });
            DropTable("dbo.TimesheetAmountsForeignCountryAccomodationPartEntities");
            // The index is recreated before the foreign key so the restored schema matches what Up
            // removed.
            CreateIndex("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId");
            AddForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
        }
    }
}
