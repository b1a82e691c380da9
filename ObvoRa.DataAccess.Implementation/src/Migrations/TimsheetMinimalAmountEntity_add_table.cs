/*
 * Moves rows with RateType 1 from TimesheetMonthPaymentRateEntities into a new table keyed by
 * their amounts entity. Up creates the table, copies the rows, then deletes the originals; Down
 * only drops the new table.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimsheetMinimalAmountEntity_add_table : DbMigration
    {
        public override void Up()
        {
            // The key is also a cascade-delete foreign key, so each amounts entity has at most one
            // row here, and that row is removed when the entity is deleted.
            CreateTable(
                "dbo.TimesheetMinimalAmountEntities",
                c => new
                    {
                        TimesheetAmountsEntityId = c.Long(nullable: false),
                        RateType = c.Int(nullable: false),
                        MonthWorkingDays = c.Int(nullable: false),
                        PeriodWorkingDays = c.Int(nullable: false),
                        MonthRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        HourRate = c.Decimal(nullable: false, precision: 18, scale: 2),
                        DurationTicks = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.TimesheetAmountsEntityId)
                .ForeignKey("dbo.TimesheetAmountsEntities", t => t.TimesheetAmountsEntityId, cascadeDelete: true)
                .Index(t => t.TimesheetAmountsEntityId);
            
            // Each copy gets RateType 0 and zero HourRate and DurationTicks. If two RateType 1
            // rows belong to one amounts entity, they break the primary key and the insert fails.
            Sql(@"INSERT INTO TimesheetMinimalAmountEntities
                (RateType, MonthWorkingDays, PeriodWorkingDays, MonthRate, HourRate, DurationTicks, TimesheetAmountsEntityId)
                SELECT 0, MonthWorkingDays, PeriodWorkingDays, MonthRate, 0, 0, TimesheetAmountsEntity_TimesheetAmountsEntityId
                FROM TimesheetMonthPaymentRateEntities
                WHERE RateType = 1");

            // This must follow the copy, or the rows would be gone before they are read.
            Sql(@"DELETE FROM TimesheetMonthPaymentRateEntities
                WHERE RateType = 1");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.TimesheetMinimalAmountEntities", "TimesheetAmountsEntityId", "dbo.TimesheetAmountsEntities");
            DropIndex("dbo.TimesheetMinimalAmountEntities", new[] { "TimesheetAmountsEntityId" });
            DropTable("dbo.TimesheetMinimalAmountEntities");
        }
    }
}
