/*
 * Creates a table of dated country-visit rows that can point to a timesheet event row, and removes
 * it again on rollback. Up builds the table with its primary key, foreign key and index in one
 * chain, and Down takes them apart in the reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetEventEntity_country_visits : DbMigration
    {
        public override void Up()
        {
            // The foreign key column is declared with c.Long() and no nullable: false, so a visit
            // row may exist without a parent event. The start and end times are required, while
            // the modified and deleted times may be NULL.
            CreateTable(
                "dbo.TimesheetEventCountryVisitEntities",
                c => new
                    {
                        TimesheetEventCountryVisitEntityId = c.Long(nullable: false, identity: true),
                        DateTimeFrom = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DateTimeTo = c.DateTime(nullable: false, precision: 7, storeType: "datetime2"),
                        DateTimeModified = c.DateTime(precision: 7, storeType: "datetime2"),
                        DateTimeDeleted = c.DateTime(precision: 7, storeType: "datetime2"),
                        CountryVisitId = c.Int(nullable: false),
                        TimesheetEventEntity_TimesheetEventEntityId = c.Long(),
                    })
                .PrimaryKey(t => t.TimesheetEventCountryVisitEntityId)
                .ForeignKey("dbo.TimesheetEventEntities", t => t.TimesheetEventEntity_TimesheetEventEntityId)
                .Index(t => t.TimesheetEventEntity_TimesheetEventEntityId);
            
        }
        
        public override void Down()
        {
            // The foreign key is removed before the index and the table, which reverses the order
            // in which Up created them.
            DropForeignKey("dbo.TimesheetEventCountryVisitEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropIndex("dbo.TimesheetEventCountryVisitEntities", new[] { "TimesheetEventEntity_TimesheetEventEntityId" });
            DropTable("dbo.TimesheetEventCountryVisitEntities");
        }
    }
}
