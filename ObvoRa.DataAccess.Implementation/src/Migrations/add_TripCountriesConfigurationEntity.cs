/*
 * Schema migration that creates a TripCountriesConfigurationEntities table holding eight required
 * country references and two optional timestamps, and removes it on downgrade. Up builds the
 * table, its foreign keys to CountryDictionaryEntities and one index per reference column in a
 * single chained call. Down undoes those pieces in reverse order, constraints first and the table
 * last. The two methods must stay mirror images so that upgrading and then downgrading leaves the
 * schema as it was.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_TripCountriesConfigurationEntity : DbMigration
    {
        public override void Up()
        {
            // Every PriorityCountryNId column is non-nullable and constrained to
            // CountryDictionaryEntities, so a row can only be stored when all eight slots name an
            // existing country. No unique constraint is declared, so one country id may fill
            // several slots. The key is a database-generated identity, and DateCreation and
            // DateModification are nullable datetime2 columns with precision 7.
            CreateTable(
                "dbo.TripCountriesConfigurationEntities",
                c => new
                    {
                        TripCountriesConfigurationEntityId = c.Int(nullable: false, identity: true),
                        PriorityCountry1Id = c.Int(nullable: false),
                        PriorityCountry2Id = c.Int(nullable: false),
                        PriorityCountry3Id = c.Int(nullable: false),
                        PriorityCountry4Id = c.Int(nullable: false),
                        PriorityCountry5Id = c.Int(nullable: false),
                        PriorityCountry6Id = c.Int(nullable: false),
                        PriorityCountry7Id = c.Int(nullable: false),
                        PriorityCountry8Id = c.Int(nullable: false),
                        DateCreation = c.DateTime(precision: 7, storeType: "datetime2"),
                        DateModification = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TripCountriesConfigurationEntityId)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry1Id)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry2Id)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry3Id)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry4Id)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry5Id)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry6Id)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry7Id)
                .ForeignKey("dbo.CountryDictionaryEntities", t => t.PriorityCountry8Id)
                .Index(t => t.PriorityCountry1Id)
                .Index(t => t.PriorityCountry2Id)
                .Index(t => t.PriorityCountry3Id)
                .Index(t => t.PriorityCountry4Id)
                .Index(t => t.PriorityCountry5Id)
                .Index(t => t.PriorityCountry6Id)
                .Index(t => t.PriorityCountry7Id)
                .Index(t => t.PriorityCountry8Id);
            
        }
        
        /// <summary>
        /// Each DropForeignKey call identifies its constraint by dependent table, column and
        /// principal table. These arguments must therefore match the ForeignKey calls in Up, or the
        /// constraint will not be found.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry8Id", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry7Id", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry6Id", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry5Id", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry4Id", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry3Id", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry2Id", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripCountriesConfigurationEntities", "PriorityCountry1Id", "dbo.CountryDictionaryEntities");
            // Each index is identified by its single column, matching the one-column Index calls
            // in Up. Renaming a column in Up means changing it here as well.
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry8Id" });
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry7Id" });
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry6Id" });
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry5Id" });
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry4Id" });
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry3Id" });
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry2Id" });
            DropIndex("dbo.TripCountriesConfigurationEntities", new[] { "PriorityCountry1Id" });
            // Dropping the table discards every stored configuration row, so downgrading past this
            // migration loses that data.
            DropTable("dbo.TripCountriesConfigurationEntities");
        }
    }
}
