/*
 * Makes CompanyEntities.CountryId nullable and clears every company's value; Down makes it
 * required again without restoring any values.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Company_CountryId_nullable : DbMigration
    {
        public override void Up()
        {
            // The index is dropped first and rebuilt afterwards, since the column cannot be
            // altered while indexed.
            DropIndex("dbo.CompanyEntities", new[] { "CountryId" });
            AlterColumn("dbo.CompanyEntities", "CountryId", c => c.Int());
            Sql("Update CompanyEntities Set CountryId = null");
            CreateIndex("dbo.CompanyEntities", "CountryId");
        }
        
        public override void Down()
        {
            DropIndex("dbo.CompanyEntities", new[] { "CountryId" });
            AlterColumn("dbo.CompanyEntities", "CountryId", c => c.Int(nullable: false));
            CreateIndex("dbo.CompanyEntities", "CountryId");
        }
    }
}
