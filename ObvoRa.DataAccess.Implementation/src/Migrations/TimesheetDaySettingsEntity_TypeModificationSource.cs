/*
 * Replaces the boolean IsSetByUser on day settings with an integer TypeModificationSource column,
 * carrying user-set rows over as value 2.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetDaySettingsEntity_TypeModificationSource : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetDaySettingsEntities", "TypeModificationSource", c => c.Int(nullable: false));
            // This must run after AddColumn and before DropColumn, because it reads the old flag
            // and writes the new column.
            Sql("Update dbo.TimesheetDaySettingsEntities Set TypeModificationSource = 2 Where IsSetByUser = 1");
            DropColumn("dbo.TimesheetDaySettingsEntities", "IsSetByUser");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TimesheetDaySettingsEntities", "IsSetByUser", c => c.Boolean(nullable: false));
            DropColumn("dbo.TimesheetDaySettingsEntities", "TypeModificationSource");
        }
    }
}
