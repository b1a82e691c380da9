/*
 * Adds four nullable text columns for address details to the company table, and Down drops exactly
 * those four in reverse order so that a rollback restores the earlier schema.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddColumnsToCompany : DbMigration
    {
        public override void Up()
        {
            // No nullability or default is given, so each existing row simply receives null in
            // every new column.
            AddColumn("dbo.CompanyEntities", "Post", c => c.String());
            AddColumn("dbo.CompanyEntities", "Country", c => c.String());
            AddColumn("dbo.CompanyEntities", "BuildingNumber", c => c.String());
            AddColumn("dbo.CompanyEntities", "FlatNumber", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CompanyEntities", "FlatNumber");
            DropColumn("dbo.CompanyEntities", "BuildingNumber");
            DropColumn("dbo.CompanyEntities", "Country");
            DropColumn("dbo.CompanyEntities", "Post");
        }
    }
}
