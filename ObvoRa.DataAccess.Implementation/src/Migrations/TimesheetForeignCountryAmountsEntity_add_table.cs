namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.0-30225")]
    public sealed class TimesheetForeignCountryAmountsEntity_add_table : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(TimesheetForeignCountryAmountsEntity_add_table));
        
        string IMigrationMetadata.Id
        {
            get { return "201602251416137_TimesheetForeignCountryAmountsEntity_add_table"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.TimesheetForeignCountryAmountsEntities",
                c => new
                    {
                        TimesheetForeignCountryAmountsEntityId = c.Long(nullable: false, identity: true),
                        AccomodationAmountInHomelandCurrencyCurrencyId = c.Int(nullable: false),
                        CountryDictionaryEntityId = c.Int(nullable: false),
                        HomelandCountryEntityId = c.Int(nullable: false),
                        HomelandCurrencyRate = c.Decimal(nullable: false, precision: 18, scale: 12),
                        LevelLowerLimit = c.Int(nullable: false),
                        LevelUpperLimit = c.Int(nullable: false),
                        MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId = c.Int(nullable: false),
                        MinimumLevelRateForAccomodationInCountryCurrency = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MinimumLevelRateForAccomodationInHomelandCurrency = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Probability = c.Int(nullable: false),
                        RecognitionLimitInDays = c.Int(nullable: false),
                        TimesheetPartEntityId = c.Long(nullable: false),
                        Version = c.DateTime(precision: 7, storeType: "datetime2"),
                        VersionDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TimesheetForeignCountryAmountsEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.AccomodationAmountInHomelandCurrencyCurrencyId)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.CountryDictionaryEntityId)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.HomelandCountryEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId)
                .ForeignKey("dbo.TimesheetPartEntities", t => t.TimesheetPartEntityId)
                .Index(t => t.CountryDictionaryEntityId)
                .Index(t => t.HomelandCountryEntityId)
                .Index(t => t.AccomodationAmountInHomelandCurrencyCurrencyId)
                .Index(t => t.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId)
                .Index(t => t.TimesheetPartEntityId);
            
            CreateTable(
                "dbo.TimesheetAmountsForeignCountryAllowancePartEntities",
                c => new
                    {
                        TimesheetAmountsForeignCountryAllowancePartEntityId = c.Long(nullable: false, identity: true),
                        AmountInHomeCurrency = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AmountInHomeCurrencyCurrencyId = c.Int(nullable: false),
                        Days = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MinimalLevelInCountry = c.Decimal(nullable: false, precision: 18, scale: 12),
                        MinimalLevelInCountryCurrencyCurrencyId = c.Int(nullable: false),
                        MinimalLevelRateInCountryCurrencyCurrencyId = c.Int(nullable: false),
                        MinimalLevelRateInHomeCurrency = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Person = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RateInHomeCurrencyCurrencyId = c.Int(nullable: false),
                        RecognitionLimitInSeconds = c.Int(nullable: false),
                        TimesheetForeignCountryAmountsEntityId = c.Long(nullable: false),                        
                        Version = c.DateTime(precision: 7, storeType: "datetime2"),
                        VersionDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TimesheetAmountsForeignCountryAllowancePartEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.AmountInHomeCurrencyCurrencyId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.MinimalLevelInCountryCurrencyCurrencyId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.MinimalLevelRateInCountryCurrencyCurrencyId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.RateInHomeCurrencyCurrencyId)
                .ForeignKey("dbo.TimesheetForeignCountryAmountsEntities", t => t.TimesheetForeignCountryAmountsEntityId, cascadeDelete: true)
                .Index(t => t.RateInHomeCurrencyCurrencyId)
                .Index(t => t.AmountInHomeCurrencyCurrencyId)
                .Index(t => t.MinimalLevelRateInCountryCurrencyCurrencyId)
                .Index(t => t.MinimalLevelInCountryCurrencyCurrencyId)
                .Index(t => t.TimesheetForeignCountryAmountsEntityId);
            
            CreateTable(
                "dbo.TimesheetAmountsForeignCountryComponentEntities",
                c => new
                    {
                        TimesheetAmountsForeignCountryComponentEntityId = c.Long(nullable: false, identity: true),
                        Days = c.Decimal(nullable: false, precision: 18, scale: 2),
                        RateCurrencyId = c.Int(nullable: false),
                        TimesheetForeignCountryAmountsEntityId = c.Long(nullable: false),                        
                        Version = c.DateTime(precision: 7, storeType: "datetime2"),
                        VersionDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TimesheetAmountsForeignCountryComponentEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.RateCurrencyId)
                .ForeignKey("dbo.TimesheetForeignCountryAmountsEntities", t => t.TimesheetForeignCountryAmountsEntityId, cascadeDelete: true)
                .Index(t => t.RateCurrencyId)
                .Index(t => t.TimesheetForeignCountryAmountsEntityId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryComponentEntities", "TimesheetForeignCountryAmountsEntityId", "dbo.TimesheetForeignCountryAmountsEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryComponentEntities", "RateCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "TimesheetForeignCountryAmountsEntityId", "dbo.TimesheetForeignCountryAmountsEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "RateInHomeCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelRateInCountryCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "MinimalLevelInCountryCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "AmountInHomeCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "HomelandCountryEntityId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "CountryDictionaryEntityId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TimesheetForeignCountryAmountsEntities", "AccomodationAmountInHomelandCurrencyCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.TimesheetAmountsForeignCountryComponentEntities", new[] { "TimesheetForeignCountryAmountsEntityId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryComponentEntities", new[] { "RateCurrencyId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "TimesheetForeignCountryAmountsEntityId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "MinimalLevelInCountryCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "MinimalLevelRateInCountryCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "AmountInHomeCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", new[] { "RateInHomeCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "TimesheetPartEntityId" });
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "AccomodationAmountInHomelandCurrencyCurrencyId" });
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "HomelandCountryEntityId" });
            DropIndex("dbo.TimesheetForeignCountryAmountsEntities", new[] { "CountryDictionaryEntityId" });
            DropTable("dbo.TimesheetAmountsForeignCountryComponentEntities");
            DropTable("dbo.TimesheetAmountsForeignCountryAllowancePartEntities");
            DropTable("dbo.TimesheetForeignCountryAmountsEntities");
        }
    }
}
