/*
 * Creates a table of per-country addition amounts, each tied to one minimal country rate
 * configuration and one currency. It adds an AddExtraAditionForCountry flag to configurations and
 * seeds one addition row for a single country. Down undoes these steps in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_MinimalCountryRateConfigurationCountryAdditionEntity : DbMigration
    {
        public override void Up()
        {
            // Identity key plus two indexed foreign keys; DateFrom and the audit columns are
            // nullable, while the amount (precision 18, scale 2), currency and parent
            // configuration are required.
            CreateTable(
                "dbo.MinimalCountryRateConfigurationCountryAdditionEntities",
                c => new
                    {
                        MinimalCountryRateConfigurationCountryAdditionEntityId = c.Long(nullable: false, identity: true),
                        DateFrom = c.DateTime(precision: 7, storeType: "datetime2"),
                        AdditionValue = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AdditionCurrencyId = c.Int(nullable: false),
                        MinimalCountryRateConfigurationEntityId = c.Long(nullable: false),
                        CreationDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        LastModificationDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreatedBy = c.String(),
                        LastModifiedBy = c.String(),
                    })
                .PrimaryKey(t => t.MinimalCountryRateConfigurationCountryAdditionEntityId)
                .ForeignKey("dbo.CurrencyDictionaryEntities", t => t.AdditionCurrencyId)
                .ForeignKey("dbo.MinimalCountryRateConfigurationEntities", t => t.MinimalCountryRateConfigurationEntityId)
                .Index(t => t.AdditionCurrencyId)
                .Index(t => t.MinimalCountryRateConfigurationEntityId);
            
            // Required flag; existing configurations receive the column's default value rather
            // than an explicit setting.
            AddColumn("dbo.MinimalCountryRateConfigurationEntities", "AddExtraAditionForCountry", c => c.Boolean(nullable: false));
            // Inserts only when the country's configuration id is found and positive and no
            // addition with the same currency, start date and configuration exists yet, so
            // rerunning the script adds no duplicate. If the country or its configuration is
            // missing, the subquery yields NULL, the comparison is not true and nothing is
            // inserted. The audit columns of the seeded row stay NULL.
            Sql(@"IF (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)) > 0 AND 
                (SELECT COUNT(0) FROM MinimalCountryRateConfigurationCountryAdditionEntities 
                WHERE AdditionCurrencyId = 2 AND
                DateFrom = '2018-05-01' AND
                MinimalCountryRateConfigurationEntityId = (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17))) = 0
                BEGIN
	                INSERT INTO MinimalCountryRateConfigurationCountryAdditionEntities
	                (DateFrom, AdditionValue, AdditionCurrencyId, MinimalCountryRateConfigurationEntityId)
	                VALUES ('2018-05-01', 56.94, 2,
	                  (SELECT MinimalCountryRateConfigurationEntityId FROM MinimalCountryRateConfigurationEntities WHERE CountryId = (SELECT CountryDictionaryEntityId FROM CountryDictionaryEntities Where NationId = 17)))
                END");
        }
        
        /// <summary>
        /// Reverses Up: both foreign keys and both indexes go first, then the flag column, then the
        /// table together with any seeded row.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.MinimalCountryRateConfigurationCountryAdditionEntities", "MinimalCountryRateConfigurationEntityId", "dbo.MinimalCountryRateConfigurationEntities");
            DropForeignKey("dbo.MinimalCountryRateConfigurationCountryAdditionEntities", "AdditionCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropIndex("dbo.MinimalCountryRateConfigurationCountryAdditionEntities", new[] { "MinimalCountryRateConfigurationEntityId" });
            DropIndex("dbo.MinimalCountryRateConfigurationCountryAdditionEntities", new[] { "AdditionCurrencyId" });
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "AddExtraAditionForCountry");
            DropTable("dbo.MinimalCountryRateConfigurationCountryAdditionEntities");
        }
    }
}
