/*
 * Adds the non-nullable IncludeBonusInOverhoursRate flag to dbo.TimesheetConfigurationEntities,
 * and existing rows get false through the default. Down drops the column along with any values
 * stored in it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_IncludeBonusInOverhoursRate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "IncludeBonusInOverhoursRate", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "IncludeBonusInOverhoursRate");
        }
    }
}
