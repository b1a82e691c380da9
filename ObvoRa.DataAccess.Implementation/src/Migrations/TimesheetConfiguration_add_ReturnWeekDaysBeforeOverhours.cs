/*
 * Adds the required boolean ReturnWeekDaysBeforeOverhours to TimesheetConfigurationEntities and
 * turns it on for all existing rows. Down drops the column.
 */
using System;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class TimesheetConfiguration_add_ReturnWeekDaysBeforeOverhours : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "ReturnWeekDaysBeforeOverhours", c => c.Boolean(nullable: false));
            // This must run after AddColumn because the column has to exist first. Without it,
            // existing rows would stay false.
            Sql("Update dbo.TimesheetConfigurationEntities Set ReturnWeekDaysBeforeOverhours = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "ReturnWeekDaysBeforeOverhours");
        }
    }
}
