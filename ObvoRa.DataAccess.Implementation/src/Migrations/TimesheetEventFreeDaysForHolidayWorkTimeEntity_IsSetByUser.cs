/*
 * Adds a required IsSetByUser flag to the free-days table, and drops it on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventFreeDaysForHolidayWorkTimeEntity_IsSetByUser : DbMigration
    {
        public override void Up()
        {
            // The column is not nullable, so rows already in the table must get a value when it is
            // added.
            AddColumn("dbo.TimesheetEventFreeDaysForHolidayWorkTimeEntities", "IsSetByUser", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetEventFreeDaysForHolidayWorkTimeEntities", "IsSetByUser");
        }
    }
}
