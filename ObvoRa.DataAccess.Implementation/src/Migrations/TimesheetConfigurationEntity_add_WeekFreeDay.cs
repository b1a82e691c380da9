/*
 * Adds a required integer WeekFreeDay to dbo.TimesheetConfigurationEntities, fills every existing
 * row with 6, and drops the column on Down.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfigurationEntity_add_WeekFreeDay : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetConfigurationEntities", "WeekFreeDay", c => c.Int(nullable: false));

            // Without this update, existing rows would hold 0.
            Sql(@"Update dbo.TimesheetConfigurationEntities Set WeekFreeDay = 6");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetConfigurationEntities", "WeekFreeDay");
        }
    }
}
