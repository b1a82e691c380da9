/*
 * Adds a non-nullable boolean StartDayFromSchedule column to the timesheet configuration table
 * with no data update, so existing rows keep whatever value the add assigns; Down drops the
 * column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_StartDayFromSchedule : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "StartDayFromSchedule", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "StartDayFromSchedule");
        }
    }
}
