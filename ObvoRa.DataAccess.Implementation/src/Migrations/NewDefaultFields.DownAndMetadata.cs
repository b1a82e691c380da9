/*
 * Reverts a schema migration for Entity Framework 6 by removing the CreatedBy and ModifiedBy
 * columns from the dbo tables listed in Down. It also supplies the metadata Entity Framework reads
 * to identify this migration and place it in order. Down only queues DropColumn operations. The
 * migrations runner turns these into SQL for the configured provider when the database is moved to
 * a migration older than this one. The metadata members are explicit interface implementations, so
 * callers reach them through IMigrationMetadata rather than through the class, and Target depends
 * on the Resources field to load the stored model.
 */
using System.Data.Entity.Migrations;
 
#pragma warning disable 1591

namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System.Data.Entity.Migrations;
    
    public sealed partial class NewDefaultFields : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        /// <summary>
        /// Looks up resources by the full name of NewDefaultFields, which ties it to the resource
        /// file compiled with this migration class. Target reads its model snapshot through this
        /// instance, which is created once per migration object and never reassigned.
        /// </summary>
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(NewDefaultFields));
        
        /// <summary>
        /// Runs when the database is migrated down past this migration. Each call adds one
        /// drop-column operation to the migration's list, and nothing touches the database until
        /// the runner executes that list in the order written here. Any value stored in these
        /// columns is discarded by the drop, and migrating up again cannot bring those values back.
        /// </summary>
        public override void Down()
        {
            // Each call names the table and then the column, both as plain strings. A misspelled
            // table or column name is therefore not caught at compile time and only fails when the
            // generated SQL runs against the database. For most tables ModifiedBy is dropped
            // before CreatedBy, but the two drops are independent operations.
            DropColumn("dbo.TripCountriesConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.TripCountriesConfigurationEntities", "CreatedBy");
            DropColumn("dbo.DriverScheduleEntities", "ModifiedBy");
            DropColumn("dbo.DriverScheduleEntities", "CreatedBy");
            DropColumn("dbo.ExportRecordEntities", "ModifiedBy");
            DropColumn("dbo.ExportRecordEntities", "CreatedBy");
            DropColumn("dbo.HistoricalEntryEntities", "ModifiedBy");
            DropColumn("dbo.HistoricalEntryEntities", "CreatedBy");
            // For this table only ModifiedBy is dropped. No CreatedBy drop for it appears anywhere
            // in Down, so a CreatedBy column on this table stays in place after the downgrade.
            DropColumn("dbo.ScannedTachographChartsEntities", "ModifiedBy");
            DropColumn("dbo.DriverTachographChartViolationsEntities", "ModifiedBy");
            DropColumn("dbo.DriverTachographChartViolationsEntities", "CreatedBy");
            DropColumn("dbo.TachographChartActivityEntities", "ModifiedBy");
            DropColumn("dbo.TachographChartActivityEntities", "CreatedBy");
            DropColumn("dbo.DriverTachographChartEntities", "ModifiedBy");
            DropColumn("dbo.DriverTachographChartEntities", "CreatedBy");
            DropColumn("dbo.VehiclesUsedEntities", "ModifiedBy");
            DropColumn("dbo.VehiclesUsedEntities", "CreatedBy");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationItemEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationItemEntities", "CreatedBy");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetSettlementPeriodConfigurationEntities", "CreatedBy");
            DropColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "ModifiedBy");
            DropColumn("dbo.MinimalCountryRateConfigurationValuesEntities", "CreatedBy");
            DropColumn("dbo.MinimalCountryRateConfigurationAllowanceEntities", "ModifiedBy");
            DropColumn("dbo.MinimalCountryRateConfigurationAllowanceEntities", "CreatedBy");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.MinimalCountryRateConfigurationEntities", "CreatedBy");
            DropColumn("dbo.VehicleSourceDriverActivityEntities", "ModifiedBy");
            DropColumn("dbo.VehicleSourceDriverActivityEntities", "CreatedBy");
            DropColumn("dbo.CardFileToVehicleIdentificationEntities", "ModifiedBy");
            DropColumn("dbo.CardFileToVehicleIdentificationEntities", "CreatedBy");
            DropColumn("dbo.CardFileToDriverCardEntities", "ModifiedBy");
            DropColumn("dbo.CardFileToDriverCardEntities", "CreatedBy");
            DropColumn("dbo.CardFileEntities", "ModifiedBy");
            DropColumn("dbo.CardFileEntities", "CreatedBy");
            // The Timesheet tables here and below are handled the same way as every other table in
            // the list: two separate column drops per table, with no index, key or constraint
            // operations queued alongside them.
            DropColumn("dbo.TimesheetEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetEntities", "CreatedBy");
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetForeignCountryAmountsEntities", "CreatedBy");
            DropColumn("dbo.TimesheetAmountsEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetAmountsEntities", "CreatedBy");
            DropColumn("dbo.TimesheetPartEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetPartEntities", "CreatedBy");
            DropColumn("dbo.AlertToVehicleIdentificationEntities", "ModifiedBy");
            DropColumn("dbo.AlertToVehicleIdentificationEntities", "CreatedBy");
            DropColumn("dbo.AlertToDriverCardEntities", "ModifiedBy");
            DropColumn("dbo.AlertToDriverCardEntities", "CreatedBy");
            DropColumn("dbo.ActivityToEventMappingsConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.ActivityToEventMappingsConfigurationEntities", "CreatedBy");
            DropColumn("dbo.TimesheetConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetConfigurationEntities", "CreatedBy");
            DropColumn("dbo.AlertEntities", "ModifiedBy");
            DropColumn("dbo.AlertEntities", "CreatedBy");
            DropColumn("dbo.DeviceConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.DeviceConfigurationEntities", "CreatedBy");
            DropColumn("dbo.UserDefinedColumnsEntities", "ModifiedBy");
            DropColumn("dbo.UserDefinedColumnsEntities", "CreatedBy");
            DropColumn("dbo.UserModifiedOutOfScopeEntities", "ModifiedBy");
            DropColumn("dbo.UserModifiedOutOfScopeEntities", "CreatedBy");
            DropColumn("dbo.DriverFranceDocumentEntities", "ModifiedBy");
            DropColumn("dbo.DriverFranceDocumentEntities", "CreatedBy");
            DropColumn("dbo.DriverAttestationEntities", "ModifiedBy");
            DropColumn("dbo.DriverAttestationEntities", "CreatedBy");
            DropColumn("dbo.TripAllowanceEntities", "ModifiedBy");
            DropColumn("dbo.TripAllowanceEntities", "CreatedBy");
            DropColumn("dbo.CurrencyExchangeRateEntities", "ModifiedBy");
            DropColumn("dbo.CurrencyExchangeRateEntities", "CreatedBy");
            DropColumn("dbo.CompanyEntities", "ModifiedBy");
            DropColumn("dbo.CompanyEntities", "CreatedBy");
            DropColumn("dbo.RecentEntryEntities", "ModifiedBy");
            DropColumn("dbo.RecentEntryEntities", "CreatedBy");
            DropColumn("dbo.GpsDataEntities", "ModifiedBy");
            DropColumn("dbo.GpsDataEntities", "CreatedBy");
            DropColumn("dbo.ConfigurationEntities", "ModifiedBy");
            DropColumn("dbo.ConfigurationEntities", "CreatedBy");
            DropColumn("dbo.VehiclesGroupEntities", "ModifiedBy");
            DropColumn("dbo.VehiclesGroupEntities", "CreatedBy");
            DropColumn("dbo.DriversGroupEntities", "ModifiedBy");
            DropColumn("dbo.DriversGroupEntities", "CreatedBy");
            DropColumn("dbo.UserModifiedDriverActivityEntities", "ModifiedBy");
            DropColumn("dbo.UserModifiedDriverActivityEntities", "CreatedBy");
            DropColumn("dbo.TripPartEntities", "ModifiedBy");
            DropColumn("dbo.TripPartEntities", "CreatedBy");
            DropColumn("dbo.TripLoanEntities", "ModifiedBy");
            DropColumn("dbo.TripLoanEntities", "CreatedBy");
            DropColumn("dbo.TripItemEntities", "ModifiedBy");
            DropColumn("dbo.TripItemEntities", "CreatedBy");
            DropColumn("dbo.PaymentMethodDictionaryEntities", "ModifiedBy");
            DropColumn("dbo.PaymentMethodDictionaryEntities", "CreatedBy");
            DropColumn("dbo.TripInvoicesEntities", "ModifiedBy");
            DropColumn("dbo.TripInvoicesEntities", "CreatedBy");
            DropColumn("dbo.TripAccommodationEntities", "ModifiedBy");
            DropColumn("dbo.TripAccommodationEntities", "CreatedBy");
            DropColumn("dbo.CurrencyDictionaryEntities", "ModifiedBy");
            DropColumn("dbo.CurrencyDictionaryEntities", "CreatedBy");
            DropColumn("dbo.CountryDictionaryEntities", "ModifiedBy");
            DropColumn("dbo.CountryDictionaryEntities", "CreatedBy");
            DropColumn("dbo.TripEntities", "ModifiedBy");
            DropColumn("dbo.TripEntities", "CreatedBy");
            DropColumn("dbo.TimesheetScheduleTemplateEntities", "ModifiedBy");
            DropColumn("dbo.TimesheetScheduleTemplateEntities", "CreatedBy");
            DropColumn("dbo.DriverPlaceEntities", "ModifiedBy");
            DropColumn("dbo.DriverPlaceEntities", "CreatedBy");
            DropColumn("dbo.DriverOutOfScopeEntities", "ModifiedBy");
            DropColumn("dbo.DriverOutOfScopeEntities", "CreatedBy");
            DropColumn("dbo.DriverCardDownloadHistoryEntities", "ModifiedBy");
            DropColumn("dbo.DriverCardDownloadHistoryEntities", "CreatedBy");
            DropColumn("dbo.DriverCardActivityEntities", "ModifiedBy");
            DropColumn("dbo.DriverCardActivityEntities", "CreatedBy");
            DropColumn("dbo.VehicleCalibrationDataEntities", "ModifiedBy");
            DropColumn("dbo.VehicleCalibrationDataEntities", "CreatedBy");
            DropColumn("dbo.VehicleEntities", "ModifiedBy");
            DropColumn("dbo.VehicleEntities", "CreatedBy");
            DropColumn("dbo.VehiclePlaceEntities", "ModifiedBy");
            DropColumn("dbo.VehiclePlaceEntities", "CreatedBy");
            DropColumn("dbo.VehicleOutOfScopeEntities", "ModifiedBy");
            DropColumn("dbo.VehicleOutOfScopeEntities", "CreatedBy");
            DropColumn("dbo.VehicleOdometerEntities", "ModifiedBy");
            DropColumn("dbo.VehicleOdometerEntities", "CreatedBy");
            DropColumn("dbo.VehicleFaultEntities", "ModifiedBy");
            DropColumn("dbo.VehicleFaultEntities", "CreatedBy");
            DropColumn("dbo.VehicleEventEntities", "ModifiedBy");
            DropColumn("dbo.VehicleEventEntities", "CreatedBy");
            DropColumn("dbo.VehicleCardActivityEntities", "ModifiedBy");
            DropColumn("dbo.VehicleCardActivityEntities", "CreatedBy");
            DropColumn("dbo.VehicleActivityEntities", "ModifiedBy");
            DropColumn("dbo.VehicleActivityEntities", "CreatedBy");
            DropColumn("dbo.VehicleIdentificationEntities", "ModifiedBy");
            DropColumn("dbo.VehicleIdentificationEntities", "CreatedBy");
            DropColumn("dbo.DriverActivityEntities", "ModifiedBy");
            DropColumn("dbo.DriverActivityEntities", "CreatedBy");
            DropColumn("dbo.DriverCardEntities", "ModifiedBy");
            DropColumn("dbo.DriverCardEntities", "CreatedBy");
            DropColumn("dbo.DriverDayEntities", "ModifiedBy");
            DropColumn("dbo.DriverDayEntities", "CreatedBy");
            DropColumn("dbo.DriverContractEntities", "ModifiedBy");
            DropColumn("dbo.DriverContractEntities", "CreatedBy");
            DropColumn("dbo.DriverEntities", "ModifiedBy");
            DropColumn("dbo.DriverEntities", "CreatedBy");
            DropColumn("dbo.DriverPictureEntities", "ModifiedBy");
            DropColumn("dbo.DriverPictureEntities", "CreatedBy");
            DropColumn("dbo.DriverDocumentEntities", "ModifiedBy");
            DropColumn("dbo.DriverDocumentEntities", "CreatedBy");
        }
        
        /// <summary>
        /// Entity Framework orders migrations by this Id and records it in the migration history
        /// table when the migration is applied. It removes that record once Down has run. Changing
        /// the returned string makes a database that already applied this migration treat it as not
        /// yet applied.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            // The value is a numeric prefix followed by the class name, the form Entity Framework
            // generates. The prefix is what orders this migration against the others, so it has to
            // stay as it is for ordering to keep working.
            get { return "201904261410042_NewDefaultFields"; }
        }
        
        /// <summary>
        /// Returns null, so no source model snapshot is supplied with this migration. Entity
        /// Framework only needs the target model of each migration to work out the model changes
        /// between them.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        /// <summary>
        /// Returns the model snapshot stored under the key "Target" in the resources loaded by the
        /// field above. Entity Framework compares this snapshot with the model built from the
        /// current code to decide whether model changes are still pending after the last migration.
        /// ResourceManager.GetString returns null when the key is missing from the resource set,
        /// and it throws when the resource file itself cannot be found for this type.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
#pragma warning restore 1591
