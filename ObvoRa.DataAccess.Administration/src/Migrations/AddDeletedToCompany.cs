/*
 * Entity Framework migration that adds a Deleted timestamp column to the company configuration
 * table and drops it on rollback.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddDeletedToCompany : DbMigration
    {
        public override void Up()
        {
            // Nullable is not set to false, so existing rows get NULL.
            AddColumn("dbo.CompanyConfigurationEntities", "Deleted", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.CompanyConfigurationEntities", "Deleted");
        }
    }
}
