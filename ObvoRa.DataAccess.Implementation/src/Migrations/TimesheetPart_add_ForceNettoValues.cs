/*
 * Adds two non-nullable boolean flags, ForceLeavesNettoValue and ForceSickLeavesNettoValue, to
 * TimesheetPartEntities, setting existing rows to false, and drops both flags on downgrade.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetPart_add_ForceNettoValues : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetPartEntities", "ForceLeavesNettoValue", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.TimesheetPartEntities", "ForceSickLeavesNettoValue", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            // The columns are dropped in the reverse order of their creation in Up.
            DropColumn("dbo.TimesheetPartEntities", "ForceSickLeavesNettoValue");
            DropColumn("dbo.TimesheetPartEntities", "ForceLeavesNettoValue");
        }
    }
}
