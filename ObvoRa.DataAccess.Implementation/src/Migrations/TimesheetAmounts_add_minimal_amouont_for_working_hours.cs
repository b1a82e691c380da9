/*
 * Up creates a table of minimal amounts, each tied to a working-hours range and linked one-to-one
 * with a row of dbo.TimesheetAmountsEntities, and Down removes it.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetAmounts_add_minimal_amouont_for_working_hours : DbMigration
    {
        public override void Up()
        {
            // The key column is also the foreign key to dbo.TimesheetAmountsEntities, so each row
            // takes its parent's id, and deleting the parent deletes this row too. The two
            // datetime2 columns are nullable, while the amount, flag and hour bounds are required.
            CreateTable(
                "dbo.TimesheetMinimalAmountForWorkingHoursEntities",
                c => new
                    {
                        TimesheetMinimalAmountForWorkingHoursEntityId = c.Long(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        IsActive = c.Boolean(nullable: false),
                        WorkingHoursFrom = c.Long(nullable: false),
                        WorkingHoursTo = c.Long(nullable: false),
                        ModifiedBy = c.DateTime(precision: 7, storeType: "datetime2"),
                        CreatedOn = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.TimesheetMinimalAmountForWorkingHoursEntityId)
                .ForeignKey("dbo.TimesheetAmountsEntities", t => t.TimesheetMinimalAmountForWorkingHoursEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetMinimalAmountForWorkingHoursEntityId);
            
        }
        
        public override void Down()
        {
            // Down undoes Up in reverse order: first the foreign key, then the index on the key
            // column, then the table.
            DropForeignKey("dbo.TimesheetMinimalAmountForWorkingHoursEntities", "TimesheetMinimalAmountForWorkingHoursEntityId", "dbo.TimesheetAmountsEntities");
            DropIndex("dbo.TimesheetMinimalAmountForWorkingHoursEntities", new[] { "TimesheetMinimalAmountForWorkingHoursEntityId" });
            DropTable("dbo.TimesheetMinimalAmountForWorkingHoursEntities");
        }
    }
}
