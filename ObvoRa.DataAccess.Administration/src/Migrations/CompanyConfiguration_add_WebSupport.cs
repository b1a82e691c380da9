/*
 * Entity Framework migration that adds a WebSupport flag to the company configuration table and
 * removes it on rollback.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CompanyConfiguration_add_WebSupport : DbMigration
    {
        public override void Up()
        {
            // The default false fills existing rows, which the non-null column requires.
            AddColumn("dbo.CompanyConfigurationEntities", "WebSupport", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.CompanyConfigurationEntities", "WebSupport");
        }
    }
}
