/*
 * Adds the required boolean IsSetByUser to TimesheetEventPostponedOvertimeEntities and marks every
 * existing row as set by the user. Down drops the column.
 */
using System;
using System.Data.Entity.Migrations;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public partial class TimesheetEventPostponedOvertimeEntity_add_IsSetByUser : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetEventPostponedOvertimeEntities", "IsSetByUser", c => c.Boolean(nullable: false));
            // This runs after AddColumn, so it applies only to rows present at migration time.
            // Later rows get whatever value the application writes.
            Sql("Update dbo.TimesheetEventPostponedOvertimeEntities Set IsSetByUser = 1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetEventPostponedOvertimeEntities", "IsSetByUser");
        }
    }
}
