/*
 * Adds a required CountryId foreign key and PositionInFrance text to DriverEntities, plus license
 * and France representative fields to CompanyEntities, while dropping the director and older
 * representative columns from companies. Existing drivers are seeded with the Homeland = 1 country
 * id before the index and foreign key are created, and Down undoes each step in reverse.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Sipsi_export_new_properties : DbMigration
    {
        public override void Up()
        {
            // Declared required, so the Sql update below must give every existing driver a real
            // country id before the foreign key is added.
            AddColumn("dbo.DriverEntities", "CountryId", c => c.Int(nullable: false));
            AddColumn("dbo.DriverEntities", "PositionInFrance", c => c.String());
            AddColumn("dbo.CompanyEntities", "LicenseNumber", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyName", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativePostalCode", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeCity", c => c.String());
            // Same seeding as for companies: exactly one Homeland = 1 row must exist, or the
            // subquery yields null or fails on several rows.
            Sql("Update DriverEntities Set CountryId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where Homeland = 1)");
            CreateIndex("dbo.DriverEntities", "CountryId");
            AddForeignKey("dbo.DriverEntities", "CountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
            // Dropping these columns discards their stored data; Down re-adds them empty.
            DropColumn("dbo.CompanyEntities", "DirectorPesel");
            DropColumn("dbo.CompanyEntities", "DirectorAddress");
            DropColumn("dbo.CompanyEntities", "DirectorCity");
            DropColumn("dbo.CompanyEntities", "DirectorPostalCode");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyOrSurname");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeFirstName");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeFirstName", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyOrSurname", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorPostalCode", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorCity", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorAddress", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorPesel", c => c.String());
            // The foreign key and index on DriverEntities.CountryId are removed before that column
            // is dropped at the end.
            DropForeignKey("dbo.DriverEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.DriverEntities", new[] { "CountryId" });
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeCity");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativePostalCode");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyName");
            DropColumn("dbo.CompanyEntities", "LicenseNumber");
            DropColumn("dbo.DriverEntities", "PositionInFrance");
            DropColumn("dbo.DriverEntities", "CountryId");
        }
    }
}
