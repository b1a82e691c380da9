/*
 * Creates a table that stores a number of overtimes for each timesheet event, and adds audit
 * timestamps to the returned-overtime details table. Down removes both in the opposite order,
 * dropping constraints before columns and the table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventFreeDaysForHolidayWorkTimeEntity_add_table : DbMigration
    {
        public override void Up()
        {
            // Each row belongs to one timesheet event. Cascade delete means that removing an event
            // also removes its rows here. Created and Modified are required on this new table.
            CreateTable(
                "dbo.TimesheetEventFreeDaysForHolidayWorkTimeEntities",
                c => new
                    {
                        TimesheetEventFreeDaysForHolidayWorkTimeEntityId = c.Long(nullable: false, identity: true),
                        Created = c.DateTime(nullable: false, precision: 7),
                        Modified = c.DateTime(nullable: false, precision: 7),
                        NumberOfOvertimes = c.Int(nullable: false),
                        TimesheetEventEntity_TimesheetEventEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetEventFreeDaysForHolidayWorkTimeEntityId)
                .ForeignKey("dbo.TimesheetEventEntities", t => t.TimesheetEventEntity_TimesheetEventEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetEventEntity_TimesheetEventEntityId);
            
            // These timestamps are nullable, so rows already in that table can stay without a
            // value.
            AddColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Created", c => c.DateTime(precision: 7));
            AddColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Modified", c => c.DateTime(precision: 7));
        }
        
        public override void Down()
        {
            // The foreign key is dropped before its index and its table.
            DropForeignKey("dbo.TimesheetEventFreeDaysForHolidayWorkTimeEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropIndex("dbo.TimesheetEventFreeDaysForHolidayWorkTimeEntities", new[] { "TimesheetEventEntity_TimesheetEventEntityId" });
            // The columns added in Up are dropped in the reverse order of their creation.
            DropColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Modified");
            DropColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Created");
            DropTable("dbo.TimesheetEventFreeDaysForHolidayWorkTimeEntities");
        }
    }
}
