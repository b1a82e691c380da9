/*
 * Creates a table of per-chart violation flags that shares its key with the existing chart table,
 * so each row belongs to exactly one chart and carries that chart's id; rollback removes it again
 * in reverse order.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DriverTachographChartViolationsEntity_add : DbMigration
    {
        public override void Up()
        {
            // The key column is a plain long with no identity, so every insert must supply the id,
            // and the foreign key requires a chart row with that same id to exist first. Only the
            // card number and the two dates may be null; every flag column must hold a value.
            CreateTable(
                "dbo.DriverTachographChartViolationsEntities",
                c => new
                    {
                        DriverTachographChartViolationsEntityId = c.Long(nullable: false),
                        IsDrivingPeriodOrBreakViolated = c.Boolean(nullable: false),
                        IsDrivingBreakViolated = c.Boolean(nullable: false),
                        IsDailyViolated = c.Boolean(nullable: false),
                        IsSingleDailyRestPeriodViolated = c.Boolean(nullable: false),
                        IsViolators24hWhiteSpotsShiftCountViolated = c.Boolean(nullable: false),
                        IsDoubleDailyRestPeriodViolated = c.Boolean(nullable: false),
                        IsTrippleDailyRestPeriodViolated = c.Boolean(nullable: false),
                        IsWeeklyViolated = c.Boolean(nullable: false),
                        IsViolators42hWhiteSpotsShiftCountViolated = c.Boolean(nullable: false),
                        IsViolators6x24hWhiteSpotShiftCountViolated = c.Boolean(nullable: false),
                        IsSingleAndDoubleWeeklyRestPeriodsViolated = c.Boolean(nullable: false),
                        IsTrippleWeeklyRestPeriodViolated = c.Boolean(nullable: false),
                        IsViolators45_14hWhiteSpotsShiftCountViolated = c.Boolean(nullable: false),
                        IsDrivingOverSixAndHalfHours = c.Boolean(nullable: false),
                        DriverCardNumber = c.String(),
                        DayStartDate = c.DateTime(precision: 7, storeType: "datetime2"),
                        DayEndDate = c.DateTime(precision: 7, storeType: "datetime2"),
                    })
                .PrimaryKey(t => t.DriverTachographChartViolationsEntityId)
                .ForeignKey("dbo.DriverTachographChartEntities", t => t.DriverTachographChartViolationsEntityId)
                .Index(t => t.DriverTachographChartViolationsEntityId);
            
        }
        
        public override void Down()
        {
            // Undoes Up in reverse: the foreign key and the index on the key column come off
            // before the table itself, and dropping the table discards all stored flags.
            DropForeignKey("dbo.DriverTachographChartViolationsEntities", "DriverTachographChartViolationsEntityId", "dbo.DriverTachographChartEntities");
            DropIndex("dbo.DriverTachographChartViolationsEntities", new[] { "DriverTachographChartViolationsEntityId" });
            DropTable("dbo.DriverTachographChartViolationsEntities");
        }
    }
}
