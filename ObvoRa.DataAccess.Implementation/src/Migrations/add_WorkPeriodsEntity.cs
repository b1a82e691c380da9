/*
 * Creates WorkTimePeriodEntities, where each row holds a From–To datetime2 range and a holiday
 * flag and belongs to exactly one TimesheetDaySettingsEntities row through a required foreign key.
 * Down removes everything in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class add_WorkPeriodsEntity : DbMigration
    {
        public override void Up()
        {
            // With cascadeDelete, deleting a day settings row also deletes its periods, and the
            // index on the foreign key column speeds lookups by settings row.
            CreateTable(
                "dbo.WorkTimePeriodEntities",
                c => new
                    {
                        WorkTimePeriodEntityId = c.Int(nullable: false, identity: true),
                        From = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        To = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        IsAholiday = c.Boolean(nullable: false),
                        TimesheetDaySettingsEntity_TimesheetDaySettingsEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.WorkTimePeriodEntityId)
                .ForeignKey("dbo.TimesheetDaySettingsEntities", t => t.TimesheetDaySettingsEntity_TimesheetDaySettingsEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetDaySettingsEntity_TimesheetDaySettingsEntityId);
            
        }
        
        public override void Down()
        {
            // The foreign key and its index are removed before the table, the reverse of how Up
            // created them.
            DropForeignKey("dbo.WorkTimePeriodEntities", "TimesheetDaySettingsEntity_TimesheetDaySettingsEntityId", "dbo.TimesheetDaySettingsEntities");
            DropIndex("dbo.WorkTimePeriodEntities", new[] { "TimesheetDaySettingsEntity_TimesheetDaySettingsEntityId" });
            DropTable("dbo.WorkTimePeriodEntities");
        }
    }
}
