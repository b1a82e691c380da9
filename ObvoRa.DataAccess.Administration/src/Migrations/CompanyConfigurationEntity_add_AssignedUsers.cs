/*
 * Entity Framework migration that adds an AssignedUsers text column to the company configuration
 * table. Down drops it, along with its data.
 */
namespace ObvoRa.DataAccess.Administration.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CompanyConfigurationEntity_add_AssignedUsers : DbMigration
    {
        public override void Up()
        {
            // Unbounded nullable string, so existing rows get NULL.
            AddColumn("dbo.CompanyConfigurationEntities", "AssignedUsers", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CompanyConfigurationEntities", "AssignedUsers");
        }
    }
}
