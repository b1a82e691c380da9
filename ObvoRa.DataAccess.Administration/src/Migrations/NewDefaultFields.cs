/*
 * Entity Framework migration that adds CreatedBy and ModifiedBy text columns to the user, company
 * configuration and administration configuration tables, one pair per table.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class NewDefaultFields : DbMigration
    {
        public override void Up()
        {
            // Each column is an unbounded nullable string, so no default is needed and existing
            // rows get NULL.
            AddColumn("dbo.UserEntities", "CreatedBy", c => c.String());
            AddColumn("dbo.UserEntities", "ModifiedBy", c => c.String());
            AddColumn("dbo.CompanyConfigurationEntities", "CreatedBy", c => c.String());
            AddColumn("dbo.CompanyConfigurationEntities", "ModifiedBy", c => c.String());
            AddColumn("dbo.AdministrationConfigurationEntities", "CreatedBy", c => c.String());
            AddColumn("dbo.AdministrationConfigurationEntities", "ModifiedBy", c => c.String());
        }
        
        public override void Down()
        {
            // Down drops the six columns in the reverse order of Up, and any values stored in them
            // are lost.
            DropColumn("dbo.AdministrationConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.AdministrationConfigurationEntities", "CreatedBy");
            DropColumn("dbo.CompanyConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.CompanyConfigurationEntities", "CreatedBy");
            DropColumn("dbo.UserEntities", "ModifiedBy");
            DropColumn("dbo.UserEntities", "CreatedBy");
        }
    }
}
