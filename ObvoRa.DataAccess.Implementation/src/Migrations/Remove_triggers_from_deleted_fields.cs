/*
 * Drops the <table>_OnModified trigger from sixteen tables, each statement built by
 * GetDeleteTriggerSql and guarded so that a missing trigger is skipped without error. Down is
 * empty, so the triggers are not recreated on rollback.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class Remove_triggers_from_deleted_fields : DbMigration
    {
        public override void Up()
        {
            // Order does not matter: each statement stands alone and touches only its own table's
            // trigger.
            Sql(GetDeleteTriggerSql("DriverAdditionalRateEntities"));
            Sql(GetDeleteTriggerSql("DriverLumpSumRateEntities"));
            Sql(GetDeleteTriggerSql("DriverLumpSumOptionEntities"));
            Sql(GetDeleteTriggerSql("TimesheetEventValueEntities"));
            Sql(GetDeleteTriggerSql("TimesheetEventEntities"));
            Sql(GetDeleteTriggerSql("TimesheetEventCountryVisitEntities"));
            Sql(GetDeleteTriggerSql("TimesheetEventPostponedOvertimeEntities"));
            Sql(GetDeleteTriggerSql("TimesheetEventReturnedOvertimeDetailsEntities"));
            Sql(GetDeleteTriggerSql("TimesheetDaySettingsEntities"));
            Sql(GetDeleteTriggerSql("TimesheetAmountComponentEntities"));
            Sql(GetDeleteTriggerSql("TimesheetAmountRateEntities"));
            Sql(GetDeleteTriggerSql("TimesheetHourRateEntities"));
            Sql(GetDeleteTriggerSql("TimesheetMinimalAmountForWorkingHoursEntities"));
            Sql(GetDeleteTriggerSql("TimesheetMonthPaymentRateEntities"));
            Sql(GetDeleteTriggerSql("TimesheetAmountsForeignCountryAllowancePartEntities"));
            Sql(GetDeleteTriggerSql("TimesheetAmountsForeignCountryComponentEntities"));
        }

        public override void Down()
        {
        }

        private string GetDeleteTriggerSql(string tableName)
        {
            // OBJECT_ID returns NULL when no such object exists, OBJECTPROPERTY then yields NULL,
            // and the IF is not true. The name is spliced in unquoted, so it must be a bare
            // identifier; for example "TimesheetEventEntities" gives DROP TRIGGER
            // TimesheetEventEntities_OnModified.
            return $@"IF OBJECTPROPERTY(OBJECT_ID('{tableName}_OnModified'), 'IsTrigger') = 1
                                   BEGIN
                                   	DROP TRIGGER {tableName}_OnModified
                                   END";
        }
    }
}
