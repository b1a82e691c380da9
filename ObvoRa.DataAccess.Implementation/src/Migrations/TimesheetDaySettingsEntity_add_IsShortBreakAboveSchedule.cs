namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TimesheetDaySettingsEntity_add_IsShortBreakAboveSchedule : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetDaySettingsEntities", "IsShortBreakAboveSchedule", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetDaySettingsEntities", "IsShortBreakAboveSchedule");
        }
    }
}
