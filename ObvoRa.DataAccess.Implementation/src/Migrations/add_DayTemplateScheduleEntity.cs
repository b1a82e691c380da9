using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class add_DayTemplateScheduleEntity : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(add_DayTemplateScheduleEntity));

        string IMigrationMetadata.Id
        {
            get { return "201811021109225_add_DayTemplateScheduleEntity"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.TimesheetScheduleTemplateEntities",
                c => new
                    {
                        TimesheetScheduleTemplateEntityId = c.Long(nullable: false, identity: true),
                        Month = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        Description = c.String(),
                        StartShift = c.DateTime(precision: 7, storeType: "datetime2"),
                        StartPauseShift = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TimesheetScheduleTemplateEntityId)
                .Index(t => t.Month);
            
            CreateTable(
                "dbo.DayTemplateScheduleEntities",
                c => new
                    {
                        DayTemplateScheduleEntityId = c.Long(nullable: false, identity: true),
                        DayInMonth = c.Int(nullable: false),
                        StartShift = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        StartPauseShift = c.DateTime(precision: 7, storeType: "datetime2"),
                        FinishPauseShift = c.Long(),
                        TimesheetScheduleTemplateEntityId = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.DayTemplateScheduleEntityId)
                .ForeignKey("dbo.TimesheetScheduleTemplateEntities", t => t.TimesheetScheduleTemplateEntityId)
                .Index(t => t.TimesheetScheduleTemplateEntityId);
            
            CreateTable(
                "dbo.TimesheetScheduleTemplateEntityDriverEntities",
                c => new
                    {
                        TimesheetScheduleTemplateEntity_TimesheetScheduleTemplateEntityId = c.Long(nullable: false),
                        DriverEntity_DriverEntityId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.TimesheetScheduleTemplateEntity_TimesheetScheduleTemplateEntityId, t.DriverEntity_DriverEntityId })
                .ForeignKey("dbo.TimesheetScheduleTemplateEntities", t => t.TimesheetScheduleTemplateEntity_TimesheetScheduleTemplateEntityId)
                .ForeignKey("dbo.DriverEntities", t => t.DriverEntity_DriverEntityId)
                .Index(t => t.TimesheetScheduleTemplateEntity_TimesheetScheduleTemplateEntityId)
                .Index(t => t.DriverEntity_DriverEntityId);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DayTemplateScheduleEntities", "TimesheetScheduleTemplateEntityId", "dbo.TimesheetScheduleTemplateEntities");
            DropForeignKey("dbo.TimesheetScheduleTemplateEntityDriverEntities", "DriverEntity_DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.TimesheetScheduleTemplateEntityDriverEntities", "TimesheetScheduleTemplateEntity_TimesheetScheduleTemplateEntityId", "dbo.TimesheetScheduleTemplateEntities");
            DropIndex("dbo.TimesheetScheduleTemplateEntityDriverEntities", new[] { "DriverEntity_DriverEntityId" });
            DropIndex("dbo.TimesheetScheduleTemplateEntityDriverEntities", new[] { "TimesheetScheduleTemplateEntity_TimesheetScheduleTemplateEntityId" });
            DropIndex("dbo.DayTemplateScheduleEntities", new[] { "TimesheetScheduleTemplateEntityId" });
            DropIndex("dbo.TimesheetScheduleTemplateEntities", new[] { "Month" });
            DropTable("dbo.TimesheetScheduleTemplateEntityDriverEntities");
            DropTable("dbo.DayTemplateScheduleEntities");
            DropTable("dbo.TimesheetScheduleTemplateEntities");
        }
    }
}
