/*
 * Adds WorkPermitNumber and ResidencePermitNumber to dbo.DriverEntities as nullable, unbounded
 * text, and Down drops both.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_DriverWorkPermitNumber : DbMigration
    {
        public override void Up()
        {
            // Existing drivers get NULL because no default is given.
            AddColumn("dbo.DriverEntities", "WorkPermitNumber", c => c.String());
            AddColumn("dbo.DriverEntities", "ResidencePermitNumber", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.DriverEntities", "ResidencePermitNumber");
            DropColumn("dbo.DriverEntities", "WorkPermitNumber");
        }
    }
}
