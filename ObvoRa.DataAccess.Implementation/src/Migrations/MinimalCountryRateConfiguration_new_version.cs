/*
 * An Entity Framework migration that reshapes the minimal country rate configuration schema. Up
 * moves the per-period rate fields (dates, value, type, currency) off the configuration table and
 * creates two child tables for allowance rows and rate value rows, each tied to its parent
 * configuration. It also adds six boolean flags to the configuration table, makes CountryId
 * nullable, widens the key to a bigint identity, and adds a per-country subsistence level table.
 * Down undoes these steps in near-mirror order. Throughout, every constraint and index that
 * depends on a column or key is dropped before that column or key is changed, and it is re-created
 * afterwards.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MinimalCountryRateConfiguration_new_version : DbMigration
    {
        public override void Up()
        {
            // SQL Server will not drop or alter a column that a constraint or index still depends
            // on. The currency foreign key and both indexes go first so that RateCurrencyId can be
            // dropped and CountryId made nullable later in this method.
            DropForeignKey("dbo.MinimalCountryRateConfigurationEntities", "RateCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.MinimalCountryRateConfigurationEntities", new[] { "CountryId" });
            DropIndex("dbo.MinimalCountryRateConfigurationEntities", new[] { "RateCurrencyId" });
            // The primary key is dropped so its column can change from int to bigint, and it is
            // re-added once the change is done. Down confirms the key was int before this
            // migration.
            DropPrimaryKey("dbo.MinimalCountryRateConfigurationEntities");
            // Each allowance row must belong to one configuration, and cascade delete removes a
            // configuration's allowance rows along with it. DateFrom and TripDurationFromDays are
            // required, while DateTo may be null.
            CreateTable(
                "dbo.MinimalCountryRateConfigurationAllowanceEntities",
                c => new
                    {
                        MinimalCountryRateConfigurationAllowanceEntityId = c.Long(nullable: false, identity: true),
                        DateFrom = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Allowance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        TripDurationFromDays = c.Int(nullable: false),
                        AllowanceCurrencyId = c.Int(nullable: false),
                        MinimalCountryRateConfigurationEntityId = c.Long(nullable: false),
                        DateTo = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdatedBySystemAt = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.MinimalCountryRateConfigurationAllowanceEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.AllowanceCurrencyId)
                .ForeignKey("dbo.MinimalCountryRateConfigurationEntities", t => t.MinimalCountryRateConfigurationEntityId, cascadeDelete: true)
                .Index(t => t.AllowanceCurrencyId)
                .Index(t => t.MinimalCountryRateConfigurationEntityId);
            
            // This table is built like the allowance table, but its day bound is
            // TripDurationToDays, and that column is nullable. It holds the RateValue and
            // RateCurrencyId fields that are removed from the parent table below.
            CreateTable(
                "dbo.MinimalCountryRateConfigurationValuesEntities",
                c => new
                    {
                        MinimalCountryRateConfigurationValuesEntityId = c.Long(nullable: false, identity: true),
                        DateFrom = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        RateValue = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RateCurrencyId = c.Int(nullable: false),
                        TripDurationToDays = c.Int(),
                        MinimalCountryRateConfigurationEntityId = c.Long(nullable: false),
                        DateTo = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdatedBySystemAt = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.MinimalCountryRateConfigurationValuesEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.RateCurrencyId)
                .ForeignKey("dbo.MinimalCountryRateConfigurationEntities", t => t.MinimalCountryRateConfigurationEntityId, cascadeDelete: true)
                .Index(t => t.RateCurrencyId)
                .Index(t => t.MinimalCountryRateConfigurationEntityId);
            
            // Neither foreign key sets cascadeDelete. As a result, a country or currency row
            // cannot be deleted while subsistence level rows still reference it.
            CreateTable(
                "dbo.CountryMinimumSubsistenceLevelEntities",
                c => new
                    {
                        CountryMinimumSubsistenceLevelEntityId = c.Long(nullable: false, identity: true),
                        CountryId = c.Int(nullable: false),
                        MinimalSubsistenceLevelValue = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MinimalSubsistenceLevelChangeDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        CurrencyId = c.Int(nullable: false),
                        VatMinimalSubsistenceLevelRate = c.Int(nullable: false),
                        CreatedBySystemAt = c.DateTime(precision: 7, storeType: "datetime2"),
                        UpdatedBySystemAt = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.CountryMinimumSubsistenceLevelEntityId)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.CountryId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.CurrencyId)
                .Index(t => t.CountryId)
                .Index(t => t.CurrencyId);
            
            // The new flags are non-nullable. On SQL Server, Entity Framework gives existing rows
            // the type default of false, so migrating a populated table does not fail.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "DontReduceBelowMinimalRate", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAllowanceToPayment", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "CompensateMinimumSubsistenceLevelForFood", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAccomodationToPayment", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "CompensateMinimumSubsistenceLevelForAccomodation", c => c.Boolean(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAccomodationAndFoodOverhangToPayment", c => c.Boolean(nullable: false));
            // The key becomes a bigint identity to match the long
            // MinimalCountryRateConfigurationEntityId foreign key columns in both new child
            // tables.
            AlterColumn("dbo.MinimalCountryRateConfigurationEntities", "MinimalCountryRateConfigurationEntityId", c => c.Long(nullable: false, identity: true));
            AlterColumn("dbo.MinimalCountryRateConfigurationEntities", "CountryId", c => c.Int());
            // The key and the CountryId index are restored only after both AlterColumn calls,
            // because the key and the index must not exist while their columns change.
            AddPrimaryKey("dbo.MinimalCountryRateConfigurationEntities", "MinimalCountryRateConfigurationEntityId");
            CreateIndex("dbo.MinimalCountryRateConfigurationEntities", "CountryId");
            // These drops discard the stored dates, rate values, rate types and currencies. No
            // step in Up copies them into the new child tables, so those tables start empty.
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "DateFrom");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "DateTo");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "RateValue");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "RateType");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "RateCurrencyId");
        }
        
        /// <summary>
        /// The removed columns are re-added first. Next, every foreign key and index on the three
        /// new tables goes before the tables are dropped. The configuration table's key is dropped
        /// so its column can revert to int, then restored, and RateCurrencyId regains its index and
        /// foreign key last.
        /// </summary>
        public override void Down()
        {
            // The re-added columns are required, so existing rows receive type defaults rather
            // than the values that Up discarded.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "RateCurrencyId", c => c.Int(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "RateType", c => c.Int(nullable: false));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "RateValue", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "DateTo", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "DateFrom", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            DropForeignKey("dbo.CountryMinimumSubsistenceLevelEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.CountryMinimumSubsistenceLevelEntities", "CountryId", "dbo.CountryDictionaryEntities");
            // The foreign keys that point at the configuration table have to be removed before its
            // primary key is dropped below. SQL Server will not drop a key that foreign keys still
            // reference.
            DropForeignKey("dbo.MinimalCountryRateConfigurationValuesEntities", "MinimalCountryRateConfigurationEntityId", "dbo.MinimalCountryRateConfigurationEntities");
            DropForeignKey("dbo.MinimalCountryRateConfigurationValuesEntities", "RateCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.MinimalCountryRateConfigurationAllowanceEntities", "MinimalCountryRateConfigurationEntityId", "dbo.MinimalCountryRateConfigurationEntities");
            DropForeignKey("dbo.MinimalCountryRateConfigurationAllowanceEntities", "AllowanceCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.CountryMinimumSubsistenceLevelEntities", new[] { "CurrencyId" });
            DropIndex("dbo.CountryMinimumSubsistenceLevelEntities", new[] { "CountryId" });
            DropIndex("dbo.MinimalCountryRateConfigurationValuesEntities", new[] { "MinimalCountryRateConfigurationEntityId" });
            DropIndex("dbo.MinimalCountryRateConfigurationValuesEntities", new[] { "RateCurrencyId" });
            DropIndex("dbo.MinimalCountryRateConfigurationAllowanceEntities", new[] { "MinimalCountryRateConfigurationEntityId" });
            DropIndex("dbo.MinimalCountryRateConfigurationAllowanceEntities", new[] { "AllowanceCurrencyId" });
            DropIndex("dbo.MinimalCountryRateConfigurationEntities", new[] { "CountryId" });
            DropPrimaryKey("dbo.MinimalCountryRateConfigurationEntities");
            // Restoring NOT NULL succeeds only if every row has a CountryId at this point.
            AlterColumn("dbo.MinimalCountryRateConfigurationEntities", "CountryId", c => c.Int(nullable: false));
            // Reverting the key to int overflows for any row whose key grew beyond the int range
            // while it was a bigint.
            AlterColumn("dbo.MinimalCountryRateConfigurationEntities", "MinimalCountryRateConfigurationEntityId", c => c.Int(nullable: false, identity: true));
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAccomodationAndFoodOverhangToPayment");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "CompensateMinimumSubsistenceLevelForAccomodation");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAccomodationToPayment");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "CompensateMinimumSubsistenceLevelForFood");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "IncludeAllowanceToPayment");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "DontReduceBelowMinimalRate");
            // The tables are dropped only after their foreign keys and indexes have been removed
            // above.
            DropTable("dbo.CountryMinimumSubsistenceLevelEntities");
            DropTable("dbo.MinimalCountryRateConfigurationValuesEntities");
            DropTable("dbo.MinimalCountryRateConfigurationAllowanceEntities");
            AddPrimaryKey("dbo.MinimalCountryRateConfigurationEntities", "MinimalCountryRateConfigurationEntityId");
            CreateIndex("dbo.MinimalCountryRateConfigurationEntities", "RateCurrencyId");
            CreateIndex("dbo.MinimalCountryRateConfigurationEntities", "CountryId");
            // This foreign key comes last because it needs both the restored RateCurrencyId column
            // and its index. It references CurrencyDictionaryEntityId on the currency table.
            AddForeignKey("dbo.MinimalCountryRateConfigurationEntities", "RateCurrencyId", "dbo.CurrencyDictionaryEntities", "CurrencyDictionaryEntityId");
        }
    }
}
