/*
 * Extends the timesheet configuration with two payment-reduction flags and two rounding intervals,
 * removes the old link column from settlement period configuration, and seeds values for an
 * existing configuration. Up drops the index ahead of the column it covers, then runs raw SQL that
 * fills the new rounding columns and inserts default activity mappings. Down restores the schema
 * but leaves the inserted mapping rows in place.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TimesheetConfiugrationEntity_advance_configuration : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntityId", "dbo.TimesheetConfigurationEntities");
            // The index has to go before the DropColumn below, because SQL Server refuses to drop
            // a column that an index still uses.
            DropIndex("dbo.TimesheetSettlementPeriodConfigurationEntities", new[] { "TimesheetConfigurationEntity_TimesheetConfigurationEntityId" });
            // All four new columns are non-nullable, so existing configuration rows receive values
            // when they are added; the Sql step below then overwrites the two rounding intervals.
            AddColumn("dbo.TimesheetConfigurationEntities", "UnauthorizedAbsenceReduceMinimalPayment", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "ReduceDubledHolidayAdditionalPayment", c => c.Boolean(nullable: false));
            AddColumn("dbo.TimesheetConfigurationEntities", "PlannedHoursRounding", c => c.Time(nullable: false, precision: 7));
            AddColumn("dbo.TimesheetConfigurationEntities", "CalculationRounding", c => c.Time(nullable: false, precision: 7));
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntity_TimesheetConfigurationEntityId");
            // The block does nothing on an empty table. Otherwise every configuration row gets
            // 15-minute planned-hours rounding and 1-minute calculation rounding, and four mapping
            // rows go to the single id picked by TOP 1: type 0 splits into 00:00–00:14 and
            // 00:15–08:44, mapped to destinations 0 and 3, while types 1 and 2 span the whole day,
            // mapped to 4 and 3.
            Sql(
                @"IF EXISTS (SELECT TimesheetConfigurationEntityId FROM [dbo].[TimesheetConfigurationEntities])
                BEGIN
                UPDATE [dbo].[TimesheetConfigurationEntities] SET PlannedHoursRounding = '00:15:00', CalculationRounding = '00:01:00'
                INSERT INTO[dbo].[ActivityToEventMappingsConfigurationEntities]([ActivityToMapTypeId], [TimeFrom], [TimeTo], [MappingActivityDestinationId], [TimesheetConfigurationEntityId])
                        VALUES(0, '00:00:00', '00:14:00', 0, (SELECT TOP 1 TimesheetConfigurationEntityId FROM TimesheetConfigurationEntities))
                INSERT INTO[dbo].[ActivityToEventMappingsConfigurationEntities] ([ActivityToMapTypeId], [TimeFrom], [TimeTo], [MappingActivityDestinationId], [TimesheetConfigurationEntityId])
                        VALUES(0, '00:15:00', '08:44:00', 3, (SELECT TOP 1 TimesheetConfigurationEntityId FROM TimesheetConfigurationEntities))
                INSERT INTO[dbo].[ActivityToEventMappingsConfigurationEntities] ([ActivityToMapTypeId], [TimeFrom], [TimeTo], [MappingActivityDestinationId], [TimesheetConfigurationEntityId])
                        VALUES(1, '00:00:00', '23:59:00', 4, (SELECT TOP 1 TimesheetConfigurationEntityId FROM TimesheetConfigurationEntities))
                INSERT INTO[dbo].[ActivityToEventMappingsConfigurationEntities] ([ActivityToMapTypeId], [TimeFrom], [TimeTo], [MappingActivityDestinationId], [TimesheetConfigurationEntityId])
                        VALUES(2, '00:00:00', '23:59:00', 3, (SELECT TOP 1 TimesheetConfigurationEntityId FROM TimesheetConfigurationEntities))
                END");
        }
        
        public override void Down()
        {
            // The link column comes back as a nullable int before its index and foreign key are
            // recreated, since both need the column to exist.
            AddColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntity_TimesheetConfigurationEntityId", c => c.Int());
            DropColumn("dbo.TimesheetConfigurationEntities", "CalculationRounding");
            DropColumn("dbo.TimesheetConfigurationEntities", "PlannedHoursRounding");
            DropColumn("dbo.TimesheetConfigurationEntities", "ReduceDubledHolidayAdditionalPayment");
            DropColumn("dbo.TimesheetConfigurationEntities", "UnauthorizedAbsenceReduceMinimalPayment");
            CreateIndex("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntity_TimesheetConfigurationEntityId");
            AddForeignKey("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntity_TimesheetConfigurationEntityId", "dbo.TimesheetConfigurationEntities", "TimesheetConfigurationEntityId");
        }
    }
}
