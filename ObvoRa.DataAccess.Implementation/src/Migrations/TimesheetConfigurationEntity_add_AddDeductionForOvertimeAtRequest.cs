/*
 * Adds a non-nullable boolean AddDeductionForOvertimeAtRequest column to the timesheet
 * configuration table, then sets it to 1 on every existing row instead of leaving the value the
 * add gave them.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_AddDeductionForOvertimeAtRequest : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "AddDeductionForOvertimeAtRequest", c => c.Boolean(nullable: false));
            Sql("Update dbo.TimesheetConfigurationEntities Set AddDeductionForOvertimeAtRequest = 1");
        }
        
        public override void Down()
        {
            // Down only drops the column, so reapplying Up sets the flag to 1 on all rows again.
            DropColumn("dbo.TimesheetConfigurationEntities", "AddDeductionForOvertimeAtRequest");
        }
    }
}
