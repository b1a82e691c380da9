/*
 * Adds a nullable string Position column to dbo.CompanyEntities on upgrade, and drops it with any
 * stored values on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class CompanyPosition : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CompanyEntities", "Position", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CompanyEntities", "Position");
        }
    }
}
