/*
 * Entity Framework migration that adds a SubscriptionEnabled flag to the company configuration
 * table and removes it on rollback.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CompanyConfiguration_add_SubscriptionEnabled : DbMigration
    {
        public override void Up()
        {
            // A non-null column needs the default so rows already present get false.
            AddColumn("dbo.CompanyConfigurationEntities", "SubscriptionEnabled", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.CompanyConfigurationEntities", "SubscriptionEnabled");
        }
    }
}
