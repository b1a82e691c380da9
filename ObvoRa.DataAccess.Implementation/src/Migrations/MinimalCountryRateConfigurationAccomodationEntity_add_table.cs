/*
 * Swaps the per-country subsistence-level table for an accommodation table owned by a minimal
 * country rate configuration, and makes the allowance table's DateFrom accept nulls. Up and Down
 * mirror each other step for step. Each removes foreign keys and indexes before dropping the table
 * they belong to, and creates a table before adding keys or indexes on it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfigurationAccomodationEntity_add_table : DbMigration
    {
        public override void Up()
        {
            // The old table's constraints go first, so the DropTable at the end of Up removes a
            // bare table.
            DropForeignKey("dbo.CountryMinimumSubsistenceLevelEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.CountryMinimumSubsistenceLevelEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.CountryMinimumSubsistenceLevelEntities", new[] { "CountryId" });
            DropIndex("dbo.CountryMinimumSubsistenceLevelEntities", new[] { "CurrencyId" });
            // Deleting a configuration row cascades to its accommodation rows. The currency key
            // has no cascade, so a currency that is still referenced cannot be deleted.
            // DictionaryHotelPropertyId gets neither a key nor an index.
            CreateTable(
                "dbo.MinimalCountryRateConfigurationAccomodationEntities",
                c => new
                    {
                        MinimalCountryRateConfigurationAccomodationEntityId = c.Long(nullable: false, identity: true),
                        DateFrom = c.DateTime(precision: 7, storeType: "datetime2"),
                        MinimumSubsistenceLeveForMonthlyBusinessTrip = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DictionaryHotelPropertyId = c.Int(nullable: false),
                        AccomodationCurrencyId = c.Int(nullable: false),
                        MinimalCountryRateConfigurationEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.MinimalCountryRateConfigurationAccomodationEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.AccomodationCurrencyId)
                .ForeignKey("dbo.MinimalCountryRateConfigurationEntities", t => t.MinimalCountryRateConfigurationEntityId, cascadeDelete: true)
                .Index(t => t.AccomodationCurrencyId)
                .Index(t => t.MinimalCountryRateConfigurationEntityId);
            
            // c.DateTime() with no arguments makes the column nullable, so existing rows keep
            // their values and new rows may leave the date out.
            AlterColumn("dbo.MinimalCountryRateConfigurationAllowanceEntities", "DateFrom", c => c.DateTime());
            DropTable("dbo.CountryMinimumSubsistenceLevelEntities");
        }
        
        public override void Down()
        {
            // Down rebuilds the old table with only its columns and primary key; its indexes and
            // foreign keys are added last, after the new table is gone.
            CreateTable(
                "dbo.CountryMinimumSubsistenceLevelEntities",
                c => new
                {
                    CountryMinimumSubsistenceLevelEntityId = c.Long(nullable: false, identity: true),
                    CountryId = c.Int(nullable: false),
                    MinimumSubsistenceLeveForMonthlyBusinessTrip = c.Decimal(nullable: false, precision: 18, scale: 2),
                    CurrencyId = c.Int(nullable: false),
                    TransportCostLimit = c.Int(nullable: false),
                    DateFrom = c.DateTime(),
                    DateTo = c.DateTime(),
                }).PrimaryKey(t => t.CountryMinimumSubsistenceLevelEntityId);
            // The new table's keys and indexes are removed before its DropTable, in the reverse of
            // the order Up built them.
            DropForeignKey("dbo.MinimalCountryRateConfigurationAccomodationEntities", "MinimalCountryRateConfigurationEntityId", "dbo.MinimalCountryRateConfigurationEntities");
            DropForeignKey("dbo.MinimalCountryRateConfigurationAccomodationEntities", "AccomodationCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.MinimalCountryRateConfigurationAccomodationEntities", new[] { "MinimalCountryRateConfigurationEntityId" });
            DropIndex("dbo.MinimalCountryRateConfigurationAccomodationEntities", new[] { "AccomodationCurrencyId" });
            // Making DateFrom NOT NULL again fails if any allowance row holds a null date at that
            // point.
            AlterColumn("dbo.MinimalCountryRateConfigurationAllowanceEntities", "DateFrom", c => c.DateTime(nullable: false));
            DropTable("dbo.MinimalCountryRateConfigurationAccomodationEntities");
            CreateIndex("dbo.CountryMinimumSubsistenceLevelEntities", "CurrencyId");
            CreateIndex("dbo.CountryMinimumSubsistenceLevelEntities", "CountryId");
            AddForeignKey("dbo.CountryMinimumSubsistenceLevelEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
            AddForeignKey("dbo.CountryMinimumSubsistenceLevelEntities", "CountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
        }
    }
}
