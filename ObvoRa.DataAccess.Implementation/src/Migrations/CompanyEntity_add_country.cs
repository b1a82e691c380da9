/*
 * Replaces the free-text Country column of CompanyEntities with a required CountryId foreign key
 * to CountryDictionaryEntities, seeding it from the Homeland = 1 row.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CompanyEntity_add_country : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CompanyEntities", "CountryId", c => c.Int(nullable: false));
            // Runs before the foreign key is added so existing rows already hold a valid id;
            // exactly one Homeland = 1 row must exist.
            Sql("Update CompanyEntities Set CountryId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where Homeland = 1)");
            CreateIndex("dbo.CompanyEntities", "CountryId");
            AddForeignKey("dbo.CompanyEntities", "CountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
            DropColumn("dbo.CompanyEntities", "Country");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CompanyEntities", "Country", c => c.String());
            // Key and index go before the column drop.
            DropForeignKey("dbo.CompanyEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.CompanyEntities", new[] { "CountryId" });
            DropColumn("dbo.CompanyEntities", "CountryId");
        }
    }
}
