/*
 * Moves netto data out of the timesheet part table into a new component table that shares the
 * part's key, giving a part one component row or none. Up creates the table, copies the computed
 * netto values, then drops the old columns, in that order. Down adds the columns back and drops
 * the table, so the restored columns hold NULL.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class add_NettoAmountComponent : DbMigration
    {
        public override void Up()
        {
            // The key is also the foreign key to the part, which lets a part have at most one
            // component row.
            CreateTable(
                "dbo.TimesheetNettoAmountComponentEntities",
                c => new
                    {
                        TimesheetPartEntityId = c.Int(nullable: false),
                        GrossAmount = c.Decimal(precision: 18, scale: 2),
                        NettoAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        NfzCore = c.Decimal(precision: 18, scale: 2),
                        NfzAdditional = c.Decimal(precision: 18, scale: 2),
                        NfzInjuryPensioners = c.Decimal(precision: 18, scale: 2),
                        IllnessInsurance = c.Decimal(precision: 18, scale: 2),
                        RetirementInsurance = c.Decimal(precision: 18, scale: 2),
                        DisabilityInsurance = c.Decimal(precision: 18, scale: 2),
                        AccidentInsurance = c.Decimal(precision: 18, scale: 2),
                        LaborFundContribution = c.Decimal(precision: 18, scale: 2),
                    })
                .PrimaryKey(t => t.TimesheetPartEntityId)
                .ForeignKey("dbo.TimesheetPartEntities", t => t.TimesheetPartEntityId)
                .Index(t => t.TimesheetPartEntityId);
            
            // Must run after CreateTable and before CalculatedNetto is dropped; NULL values are
            // skipped because NettoAmount is not nullable. A part with CalculatedNetto 1234.56
            // gets a row with NettoAmount 1234.56 and NULL in every other component column.
            Sql(@"INSERT INTO TimesheetNettoAmountComponentEntities(TimesheetPartEntityId, NettoAmount)
                  SELECT  TimesheetPartEntityId, CalculatedNetto
                  FROM  TimesheetPartEntities
                  WHERE CalculatedNetto IS NOT NULL");
            
            // Tax and Ppk are not copied, so their values are lost.
            DropColumn("dbo.TimesheetPartEntities", "Tax");
            DropColumn("dbo.TimesheetPartEntities", "Ppk");
            DropColumn("dbo.TimesheetPartEntities", "CalculatedNetto");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TimesheetPartEntities", "CalculatedNetto", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "Ppk", c => c.Decimal(precision: 18, scale: 2));
            AddColumn("dbo.TimesheetPartEntities", "Tax", c => c.Decimal(precision: 18, scale: 2));
            // The foreign key and index go first, because the table cannot be dropped while they
            // still refer to it.
            DropForeignKey("dbo.TimesheetNettoAmountComponentEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropIndex("dbo.TimesheetNettoAmountComponentEntities", new[] { "TimesheetPartEntityId" });
            DropTable("dbo.TimesheetNettoAmountComponentEntities");
        }
    }
}
