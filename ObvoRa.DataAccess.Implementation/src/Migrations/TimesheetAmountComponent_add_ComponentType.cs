/*
 * Swaps the ComponentName text column of dbo.TimesheetAmountComponentEntities for a non-nullable
 * integer ComponentType.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmountComponent_add_ComponentType : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetAmountComponentEntities", "ComponentType", c => c.Int(nullable: false));
            // No data moves from ComponentName to ComponentType first, so the names are lost.
            DropColumn("dbo.TimesheetAmountComponentEntities", "ComponentName");
        }
        
        public override void Down()
        {
            // BonusName's counterpart here, ComponentName, returns as a nullable string with no
            // values in it.
            AddColumn("dbo.TimesheetAmountComponentEntities", "ComponentName", c => c.String());
            DropColumn("dbo.TimesheetAmountComponentEntities", "ComponentType");
        }
    }
}
