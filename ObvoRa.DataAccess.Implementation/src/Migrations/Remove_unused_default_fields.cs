namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Remove_unused_default_fields : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            DropIndex("dbo.TimesheetDaySettingsEntities", "IX_TimesheetDaySettingsEntities_EventDay_TimesheetDaySettingsEntityId_DayOrigin_DayType_TimesheetPartEntityId_Created_Modified_T");
            DropColumn("dbo.DriverAdditionalRateEntities", "Created");
            DropColumn("dbo.DriverAdditionalRateEntities", "Modified");
            DropColumn("dbo.DriverLumpSumRateEntities", "Created");
            DropColumn("dbo.DriverLumpSumRateEntities", "Modified");
            DropColumn("dbo.DriverLumpSumOptionEntities", "Created");
            DropColumn("dbo.DriverLumpSumOptionEntities", "Modified");
            DropColumn("dbo.TimesheetEventValueEntities", "Created");
            DropColumn("dbo.TimesheetEventValueEntities", "Modified");
            DropColumn("dbo.TimesheetEventEntities", "Created");
            DropColumn("dbo.TimesheetEventEntities", "Modified");
            DropColumn("dbo.TimesheetEventCountryVisitEntities", "Created");
            DropColumn("dbo.TimesheetEventCountryVisitEntities", "Modified");
            DropColumn("dbo.TimesheetEventPostponedOvertimeEntities", "Created");
            DropColumn("dbo.TimesheetEventPostponedOvertimeEntities", "Modified");
            DropColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Created");
            DropColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Modified");
            DropColumn("dbo.TimesheetDaySettingsEntities", "Created");
            DropColumn("dbo.TimesheetDaySettingsEntities", "Modified");
            DropColumn("dbo.TimesheetAmountComponentEntities", "Created");
            DropColumn("dbo.TimesheetAmountComponentEntities", "Modified");
            DropColumn("dbo.TimesheetAmountRateEntities", "Created");
            DropColumn("dbo.TimesheetAmountRateEntities", "Modified");
            DropColumn("dbo.TimesheetHourRateEntities", "Created");
            DropColumn("dbo.TimesheetHourRateEntities", "Modified");
            DropColumn("dbo.TimesheetMinimalAmountForWorkingHoursEntities", "Created");
            DropColumn("dbo.TimesheetMinimalAmountForWorkingHoursEntities", "Modified");
            DropColumn("dbo.TimesheetMonthPaymentRateEntities", "Created");
            DropColumn("dbo.TimesheetMonthPaymentRateEntities", "Modified");
            DropColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "Created");
            DropColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "Modified");
            DropColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "Created");
            DropColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "Modified");
        }
        
        public override void Down()
        {
            AddColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountsForeignCountryComponentEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountsForeignCountryAllowancePartEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetMonthPaymentRateEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetMonthPaymentRateEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetMinimalAmountForWorkingHoursEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetMinimalAmountForWorkingHoursEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetHourRateEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetHourRateEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountRateEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountRateEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountComponentEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetAmountComponentEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetDaySettingsEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetDaySettingsEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventReturnedOvertimeDetailsEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventPostponedOvertimeEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventPostponedOvertimeEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventCountryVisitEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventCountryVisitEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventValueEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.TimesheetEventValueEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverLumpSumOptionEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverLumpSumOptionEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverLumpSumRateEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverLumpSumRateEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAdditionalRateEntities", "Modified", c => c.DateTime(precision: 7, storeType: "datetime2"));
            AddColumn("dbo.DriverAdditionalRateEntities", "Created", c => c.DateTime(precision: 7, storeType: "datetime2"));
        }

        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Remove_unused_default_fields));

        string IMigrationMetadata.Id
        {
            get { return "201712081844445_Remove_unused_default_fields"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
