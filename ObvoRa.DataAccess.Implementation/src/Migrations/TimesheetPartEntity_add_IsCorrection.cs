/*
 * Up adds a required IsCorrection flag to dbo.TimesheetPartEntities, and Down drops it; existing
 * rows start with the flag set to false.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPartEntity_add_IsCorrection : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "IsCorrection", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetPartEntities", "IsCorrection");
        }
    }
}
