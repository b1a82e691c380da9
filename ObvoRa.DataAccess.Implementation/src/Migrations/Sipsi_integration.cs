/*
 * Extends driver and company records with personal, address, director and French-representative
 * columns, and links three of the new columns to the country dictionary. Up adds the columns,
 * indexes the three country columns, fills the two required driver country columns from the
 * homeland country, and only then adds the foreign keys. Down undoes the same steps in reverse
 * order. The other partial part of this class supplies the migration id and the target model read
 * from resources.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Sipsi_integration : DbMigration
    {
        /// <summary>
        /// Order matters here: columns must exist before they are indexed or updated, and the
        /// backfill must run before the driver foreign keys are added.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.DriverEntities", "PlaceOfBirth", c => c.String());
            // Required, so existing driver rows get no country of their own here; the update
            // further down gives them one.
            AddColumn("dbo.DriverEntities", "BirthCountryId", c => c.Int(nullable: false));
            // Stored as a required short, so any code that reads it must map the number itself.
            AddColumn("dbo.DriverEntities", "DriverSex", c => c.Short(nullable: false));
            AddColumn("dbo.DriverEntities", "Address", c => c.String());
            AddColumn("dbo.DriverEntities", "City", c => c.String());
            AddColumn("dbo.DriverEntities", "PostalCode", c => c.String());
            // Required like BirthCountryId and filled by the same kind of update.
            AddColumn("dbo.DriverEntities", "NationalityId", c => c.Int(nullable: false));
            AddColumn("dbo.CompanyEntities", "LegalStatus", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorSurname", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorFirstName", c => c.String());
            // Uses datetime2 with precision 7, which accepts dates before 1753 that the older SQL
            // Server datetime type rejects.
            AddColumn("dbo.CompanyEntities", "DirectorBirthday", c => c.DateTime(nullable: false, precision: 7, storeType: "datetime2"));
            AddColumn("dbo.CompanyEntities", "DirectorBirthPlace", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorPesel", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorAddress", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorCity", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorPostalCode", c => c.String());
            // Nullable, unlike the driver country columns, so companies may leave it empty, and
            // its foreign key below needs no backfill.
            AddColumn("dbo.CompanyEntities", "DirectorBirthCountryId", c => c.Int());
            // A required short like DriverSex.
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeDocumentLocation", c => c.Short(nullable: false));
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyOrSurname", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeFirstName", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeAddress", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeEmail", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativePhone", c => c.String());
            AddColumn("dbo.CompanyEntities", "FranceRepresentativeSiretNumber", c => c.String());
            // The three indexes cover the columns that receive foreign keys below, so joins and
            // checks on country ids can use them.
            CreateIndex("dbo.DriverEntities", "BirthCountryId");
            CreateIndex("dbo.DriverEntities", "NationalityId");
            CreateIndex("dbo.CompanyEntities", "DirectorBirthCountryId");
            // The subquery must yield exactly one row. If no country has Homeland = 1 it yields
            // NULL, which the required column rejects. If several do, SQL Server raises an error.
            // With exactly one, say id 5, every driver gets 5.
            Sql("Update DriverEntities Set BirthCountryId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where Homeland = 1)");
            Sql("Update DriverEntities Set NationalityId = (Select CountryDictionaryEntityId From CountryDictionaryEntities Where Homeland = 1)");
            // Must follow both updates: a leftover zero would not match any country and would fail
            // the constraint. No cascade, so deleting a country that a driver was born in is
            // refused.
            AddForeignKey("dbo.DriverEntities", "BirthCountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId", cascadeDelete: false);
            // No cascade here either: deleting a country that a driver holds as nationality is
            // refused.
            AddForeignKey("dbo.DriverEntities", "NationalityId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId", cascadeDelete: false);
            // Cascade is not set, so the call's default applies; the nullable column needs no
            // prior update.
            AddForeignKey("dbo.CompanyEntities", "DirectorBirthCountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
        }
        
        /// <summary>
        /// Foreign keys go first and indexes next, because SQL Server will not drop a column still
        /// used by a constraint or index.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.CompanyEntities", "DirectorBirthCountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.DriverEntities", "NationalityId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.DriverEntities", "BirthCountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.CompanyEntities", new[] { "DirectorBirthCountryId" });
            DropIndex("dbo.DriverEntities", new[] { "NationalityId" });
            DropIndex("dbo.DriverEntities", new[] { "BirthCountryId" });
            // Dropping these columns deletes all values stored in them; a later Up restores only
            // the homeland country for drivers.
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeSiretNumber");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativePhone");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeEmail");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeAddress");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeFirstName");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeCompanyOrSurname");
            DropColumn("dbo.CompanyEntities", "FranceRepresentativeDocumentLocation");
            DropColumn("dbo.CompanyEntities", "DirectorBirthCountryId");
            DropColumn("dbo.CompanyEntities", "DirectorPostalCode");
            DropColumn("dbo.CompanyEntities", "DirectorCity");
            DropColumn("dbo.CompanyEntities", "DirectorAddress");
            DropColumn("dbo.CompanyEntities", "DirectorPesel");
            DropColumn("dbo.CompanyEntities", "DirectorBirthPlace");
            DropColumn("dbo.CompanyEntities", "DirectorBirthday");
            DropColumn("dbo.CompanyEntities", "DirectorFirstName");
            DropColumn("dbo.CompanyEntities", "DirectorSurname");
            DropColumn("dbo.CompanyEntities", "LegalStatus");
            DropColumn("dbo.DriverEntities", "NationalityId");
            DropColumn("dbo.DriverEntities", "PostalCode");
            DropColumn("dbo.DriverEntities", "City");
            DropColumn("dbo.DriverEntities", "Address");
            DropColumn("dbo.DriverEntities", "DriverSex");
            DropColumn("dbo.DriverEntities", "BirthCountryId");
            DropColumn("dbo.DriverEntities", "PlaceOfBirth");
        }
    }
}
