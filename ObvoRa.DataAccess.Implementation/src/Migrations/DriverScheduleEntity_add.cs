/*
 * Replaces the TimesheetScheduleConfigurationEntities table with two new tables:
 * DriverScheduleEntities, one row per driver schedule tied to DriverEntities, and
 * DayScheduleEntities, day rows that point back to a driver schedule. Up first detaches the old
 * table's key and index, then creates the new tables, and drops the old table last. Down undoes
 * this in reverse: it recreates the old table's columns, removes the new tables child-first, and
 * then restores the old index and foreign key.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverScheduleEntity_add : DbMigration
    {
        public override void Up()
        {
            // The outgoing foreign key and its index are removed before anything else, so the old
            // table has no dependent objects left when it is dropped at the end of Up.
            DropForeignKey("dbo.TimesheetScheduleConfigurationEntities", "TimesheetConfigurationEntityId", "dbo.TimesheetConfigurationEntities");
            DropIndex("dbo.TimesheetScheduleConfigurationEntities", new[] { "TimesheetConfigurationEntityId" });
            // DriverEntityId is required and references DriverEntities without cascadeDelete, so a
            // driver with schedule rows cannot be deleted until those rows are removed. Lookups by
            // MonthFirstDay and by driver each get an index.
            CreateTable(
                "dbo.DriverScheduleEntities",
                c => new
                    {
                        DriverScheduleEntityId = c.Int(nullable: false, identity: true),
                        TranscationFrozenDateTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DriverEntityId = c.Int(nullable: false),
                        MonthFirstDay = c.DateTime(precision: 7, storeType: "datetime2"),
                        FilterStartDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.DriverScheduleEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntityId)
                .Index(t => t.MonthFirstDay)
                .Index(t => t.DriverEntityId);
            
            // The two columns referencing DriverScheduleEntities behave differently. The one
            // ending in 1 is required and cascades, so deleting a schedule deletes day rows linked
            // through it. The other is nullable and does not cascade, so a schedule still
            // referenced through it blocks the delete.
            CreateTable(
                "dbo.DayScheduleEntities",
                c => new
                    {
                        DayScheduleEntityId = c.Long(nullable: false, identity: true),
                        DayOfMonth = c.Int(nullable: false),
                        Date = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        ScheduledWorkingTimeInMinutes = c.Long(nullable: false),
                        WeekOfTheYear = c.Int(nullable: false),
                        DriverScheduleEntity_DriverScheduleEntityId = c.Int(),
                        DriverScheduleEntity_DriverScheduleEntityId1 = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DayScheduleEntityId)
                .ForeignKey("dbo.DriverScheduleEntities", t => t.DriverScheduleEntity_DriverScheduleEntityId)
                .ForeignKey("dbo.DriverScheduleEntities", t => t.DriverScheduleEntity_DriverScheduleEntityId1, cascadeDelete: true)
                .Index(t => t.DriverScheduleEntity_DriverScheduleEntityId)
                .Index(t => t.DriverScheduleEntity_DriverScheduleEntityId1);
            
            // The old table's rows are deleted with it, and Down does not restore them.
            DropTable("dbo.TimesheetScheduleConfigurationEntities");
        }
        
        public override void Down()
        {
            // Only the column layout comes back, with an empty table. Its index and foreign key
            // are added last, after the new tables are gone.
            CreateTable(
                "dbo.TimesheetScheduleConfigurationEntities",
                c => new
                    {
                        TimesheetScheduleConfigurationEntityId = c.Int(nullable: false, identity: true),
                        TranscationFrozenDateTime = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        OvertimeBaseThresholdInMinutes = c.Int(nullable: false),
                        DefaultWorkingDayStartHour = c.Time(precision: 7),
                        DefaultWorkingDayEndHour = c.Time(precision: 7),
                        SectionCreationThresholdInMinutes = c.Int(nullable: false),
                        ValidFrom = c.DateTime(precision: 7, storeType: "datetime2"),
                        ValidTo = c.DateTime(precision: 7, storeType: "datetime2"),
                        TimesheetConfigurationEntityId = c.Int(),
                    })
                .PrimaryKey(t => t.TimesheetScheduleConfigurationEntityId);
            
            // Foreign keys go first, then indexes, then tables, so no constraint still points at a
            // table when it is dropped.
            DropForeignKey("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId1", "dbo.DriverScheduleEntities");
            DropForeignKey("dbo.DayScheduleEntities", "DriverScheduleEntity_DriverScheduleEntityId", "dbo.DriverScheduleEntities");
            DropForeignKey("dbo.DriverScheduleEntities", "DriverEntityId", "dbo.DriverEntities");
            DropIndex("dbo.DayScheduleEntities", new[] { "DriverScheduleEntity_DriverScheduleEntityId1" });
            DropIndex("dbo.DayScheduleEntities", new[] { "DriverScheduleEntity_DriverScheduleEntityId" });
            DropIndex("dbo.DriverScheduleEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.DriverScheduleEntities", new[] { "MonthFirstDay" });
            // DayScheduleEntities is dropped before DriverScheduleEntities because its keys
            // reference that table.
            DropTable("dbo.DayScheduleEntities");
            DropTable("dbo.DriverScheduleEntities");
            CreateIndex("dbo.TimesheetScheduleConfigurationEntities", "TimesheetConfigurationEntityId");
            AddForeignKey("dbo.TimesheetScheduleConfigurationEntities", "TimesheetConfigurationEntityId", "dbo.TimesheetConfigurationEntities", "TimesheetConfigurationEntityId");
        }
    }
}
