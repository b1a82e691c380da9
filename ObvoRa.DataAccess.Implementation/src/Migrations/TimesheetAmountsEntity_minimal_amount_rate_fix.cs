/*
 * Adds PeriodWorkingHoursFromContract to timesheet amounts and fills it in raw SQL from each
 * contract snapshot's work-time fraction; Down only drops the column.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class TimesheetAmountsEntity_minimal_amount_rate_fix : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.TimesheetAmountsEntities", "PeriodWorkingHoursFromContract", c => c.Long(nullable: false));
            // Value = CAST(days × numerator ÷ denominator × 480 AS bigint) × 600000000, with
            // floats so the fraction is not cut by integer division; e.g. 20 days at 1/2 gives
            // 4800, stored as 2880000000000. Only amounts joined to a contract snapshot and a rate
            // with RateType 0 are updated.
            Sql(@"UPDATE Amounts
                  SET Amounts.PeriodWorkingHoursFromContract = CAST(PeriodWorkingDays * CAST(contract.WorkTimeNumeratorPart AS float) / CAST(contract.WorkTimeDenominatorPart AS float) * 480 AS bigint) * 600000000
                  FROM TimesheetAmountsEntities Amounts
                  INNER JOIN DriverContractSnapshotEntities Contract on Amounts.TimesheetAmountsEntityId = Contract.TimesheetAmountsEntityId
                  INNER JOIN TimesheetMonthPaymentRateEntities Rate on Rate.TimesheetAmountsEntity_TimesheetAmountsEntityId = Amounts.TimesheetAmountsEntityId
                  WHERE Rate.RateType = 0");
        }
        
        public override void Down()
        {
            DropColumn("dbo.TimesheetAmountsEntities", "PeriodWorkingHoursFromContract");
        }
    }
}
