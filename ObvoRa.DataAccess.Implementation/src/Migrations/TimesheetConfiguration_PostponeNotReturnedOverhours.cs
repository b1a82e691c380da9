/*
 * Adds the required boolean column PostponeNotReturnedOverhours to TimesheetConfigurationEntities,
 * and Down drops it again.
 */
using System;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class TimesheetConfiguration_PostponeNotReturnedOverhours : DbMigration
    {
        public override void Up()
        {
            // No update follows, so existing rows keep the default that EF gives a non-nullable
            // bit column, which is false.
            AddColumn("dbo.TimesheetConfigurationEntities", "PostponeNotReturnedOverhours", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "PostponeNotReturnedOverhours");
        }
    }
}
