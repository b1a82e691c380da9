/*
 * Replaces the boolean BreaksToDutyMapping column with an int BreaksMapping column; neither
 * direction copies values across, so each switch loses the stored setting.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetConfigurationEntity_breaks_mapping : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "BreaksMapping", c => c.Int(nullable: false));
            // The new column is added before the old one is dropped, and Down mirrors that order.
            DropColumn("dbo.TimesheetConfigurationEntities", "BreaksToDutyMapping");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "BreaksToDutyMapping", c => c.Boolean(nullable: false));
            DropColumn("dbo.TimesheetConfigurationEntities", "BreaksMapping");
        }
    }
}
