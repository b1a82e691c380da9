/*
 * Creates dbo.TimesheetEventPostponedOvertimeEntities, in which each row belongs to one row of
 * dbo.TimesheetEventEntities. Down removes it by dropping the constraint, then the index, then the
 * table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventPosponedOvertimeEntity_add_table : DbMigration
    {
        public override void Up()
        {
            // Date_To is nullable, unlike Date_From, so a period can be stored with no end.
            // Because of cascade delete, deleting a timesheet event row also deletes its postponed
            // overtime rows.
            CreateTable(
                    "dbo.TimesheetEventPostponedOvertimeEntities",
                    c => new
                        {
                            TimesheetEventPostponedOvertimeEntityId = c.Long(nullable: false, identity: true),
                            Date_From = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                            Date_To = c.DateTime(precision: 7, storeType: "datetime2"),
                            DateOfDelete = c.DateTime(precision: 7, storeType: "datetime2"),
                            TimesheetEventEntity_TimesheetEventEntityId = c.Int(nullable: false),
                        })
                .PrimaryKey(t => t.TimesheetEventPostponedOvertimeEntityId)
                .ForeignKey("dbo.TimesheetEventEntities", t => t.TimesheetEventEntity_TimesheetEventEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetEventEntity_TimesheetEventEntityId);
        }
        
        public override void Down()
        {
            // The constraint is dropped before the table it sits on, which undoes the foreign key
            // that Up added.
            DropForeignKey("dbo.TimesheetEventPostponedOvertimeEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropIndex("dbo.TimesheetEventPostponedOvertimeEntities", new[] { "TimesheetEventEntity_TimesheetEventEntityId" });
            DropTable("dbo.TimesheetEventPostponedOvertimeEntities");
        }
    }
}
