/*
 * Up adds director address columns to dbo.CompanyEntities, plus an optional country reference with
 * its own index and foreign key. Down undoes these steps in reverse order, so no dependent object
 * blocks a drop.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CompanyDirector_add_address : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CompanyEntities", "DirectorAddress", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorCity", c => c.String());
            AddColumn("dbo.CompanyEntities", "DirectorPostalCode", c => c.String());
            // This column is nullable, so companies with no director country still pass the
            // foreign key check.
            AddColumn("dbo.CompanyEntities", "DirectorCountryId", c => c.Int());
            CreateIndex("dbo.CompanyEntities", "DirectorCountryId");
            AddForeignKey("dbo.CompanyEntities", "DirectorCountryId", "dbo.CountryDictionaryEntities", "CountryDictionaryEntityId");
        }
        
        public override void Down()
        {
            // The foreign key and the index have to be removed before DirectorCountryId can be
            // dropped.
            DropForeignKey("dbo.CompanyEntities", "DirectorCountryId", "dbo.CountryDictionaryEntities");
            DropIndex("dbo.CompanyEntities", new[] { "DirectorCountryId" });
            DropColumn("dbo.CompanyEntities", "DirectorCountryId");
            DropColumn("dbo.CompanyEntities", "DirectorPostalCode");
            DropColumn("dbo.CompanyEntities", "DirectorCity");
            DropColumn("dbo.CompanyEntities", "DirectorAddress");
        }
    }
}
