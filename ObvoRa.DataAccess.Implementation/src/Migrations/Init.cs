/*
 * Declares the first Entity Framework 6 code-first migration for this data layer as a DbMigration
 * that also implements IMigrationMetadata by hand. EF reads the metadata members for two things:
 * to identify the migration, and to get the model snapshot it compares the current model against
 * when looking for further changes. Up refuses to run, so the schema has to come from the model
 * rather than from this step. Down takes the whole schema apart in three passes, in this order:
 * foreign keys, then indexes, then tables.
 */
using System.Data.Entity.Migrations;
 
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    public sealed partial class Init : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        /// <summary>
        /// A ResourceManager keyed on typeof(Init) looks up the embedded resource named after this
        /// type's full name, so the matching resource file has to keep the same namespace and class
        /// name. The field is per instance, and only the Target getter reads it.
        /// </summary>
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(Init));
        
        /// <summary>
        /// This is an explicit interface implementation, so these members can be reached only
        /// through IMigrationMetadata. EF stores the Id in the migration history table and sorts
        /// migrations by it, so changing it makes an existing database treat this as a different,
        /// unapplied migration.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get {
                return "201510250728468_Init";
            }
        }
        
        /// <summary>
        /// A null Source means no model snapshot is recorded for the state before this migration,
        /// which matches a first migration that starts from an empty schema.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get {
                return null;
            }
        }
        
        /// <summary>
        /// Returns the resource string named Target, which is the serialized model snapshot EF
        /// compares against the current model when it scaffolds the next migration or checks for
        /// pending changes. GetString returns null when that key is not in the resource.
        /// </summary>
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get {
                return Resources.GetString("Target");
            }
        }

        /// <summary>
        /// The script that created the initial schema is not part of these sources, so a database is
        /// created from the model instead of by migrating from nothing.
        /// </summary>
        public override void Up()
        {
            // Any migrator run that has to apply this migration stops here with
            // NotSupportedException before this step issues any schema operation. The exception
            // message is the only guidance the caller gets.
            throw new System.NotSupportedException("Init: create the database from the model.");
        }

        /// <summary>
        /// Reverts the whole schema. Each call below only queues a migration operation, and EF
        /// turns the list into SQL in the order written, so the order of the three groups is what
        /// keeps each drop statement valid.
        /// </summary>
        public override void Down()
        {
            // Foreign keys go first, because SQL Server refuses to drop a table that another
            // table's constraint still references. Each call names the dependent table, its column
            // and the principal table, and EF derives the constraint name from those by
            // convention, so these arguments have to match the ones the constraints were created
            // with.
            DropForeignKey("dbo.VehicleSourceDriverActivityEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropForeignKey("dbo.VehicleSourceDriverActivityEntities", "DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.CardFileToVehicleIdentificationEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.CardFileToVehicleIdentificationEntities", "CardFileEntityId", "dbo.CardFileEntities");
            DropForeignKey("dbo.CardFileToDriverCardEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.CardFileToDriverCardEntities", "CardFileEntityId", "dbo.CardFileEntities");
            // TimesheetEventValueEntities has two separate columns that both point at
            // TimesheetEventEntities, so two constraints are dropped for the same pair of tables.
            DropForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropForeignKey("dbo.TimesheetEventValueEntities", "TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropForeignKey("dbo.TimesheetPartEntities", "TimesheetEntityId", "dbo.TimesheetEntities");
            DropForeignKey("dbo.TimesheetAmountsEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropForeignKey("dbo.TimesheetAmountForEventEntities", "TimesheetAmountsEntity_TimesheetPartEntityId", "dbo.TimesheetAmountsEntities");
            DropForeignKey("dbo.TimesheetAmountPropertiesEntities", "TimesheetAmountForEventEntity_TimesheetAmountForEventEntityId", "dbo.TimesheetAmountForEventEntities");
            DropForeignKey("dbo.TimesheetEventEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropForeignKey("dbo.TimesheetDaySettingsEntities", "TimesheetPartEntityId", "dbo.TimesheetPartEntities");
            DropForeignKey("dbo.TimesheetEventEntities", "CountryDictionaryEntityId", "dbo.CountryDictionaryEntities");
            // This is a self-referencing key: TimesheetEventEntities points at itself through this
            // column, and the constraint has to be removed before the table can be dropped.
            DropForeignKey("dbo.TimesheetEventEntities", "TimesheetEventEntity_TimesheetEventEntityId", "dbo.TimesheetEventEntities");
            DropForeignKey("dbo.AlertToVehicleIdentificationEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.AlertToVehicleIdentificationEntities", "AlertEntityId", "dbo.AlertEntities");
            DropForeignKey("dbo.AlertToDriverCardEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.AlertToDriverCardEntities", "AlertEntityId", "dbo.AlertEntities");
            DropForeignKey("dbo.TimesheetScheduleConfigurationEntities", "TimesheetConfigurationEntityId", "dbo.TimesheetConfigurationEntities");
            DropForeignKey("dbo.TimesheetSettlementPeriodConfigurationEntities", "TimesheetConfigurationEntityId", "dbo.TimesheetConfigurationEntities");
            DropForeignKey("dbo.ActivityToEventMappingsConfigurationEntities", "TimesheetConfigurationEntityId", "dbo.TimesheetConfigurationEntities");
            DropForeignKey("dbo.UserModifiedOutOfScopeEntities", "DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.CurrencyEntities", "CurrencyCodeId", "dbo.CurrencyDictionaryEntities");
            // Each row of VehiclesGroupEntityVehicleEntity holds one key to a group and one to a
            // vehicle, linking the two tables. Both keys are dropped here.
            // DriversGroupEntityDriverEntity is handled the same way, with its group key dropped a
            // few lines below and its driver key dropped later alongside the other DriverEntities
            // keys.
            DropForeignKey("dbo.VehiclesGroupEntityVehicleEntity", "VehicleEntityId", "dbo.VehicleEntities");
            DropForeignKey("dbo.VehiclesGroupEntityVehicleEntity", "VehiclesGroupEntityId", "dbo.VehiclesGroupEntities");
            DropForeignKey("dbo.DriversGroupEntityDriverEntity", "DriversGroupEntityId", "dbo.DriversGroupEntities");
            DropForeignKey("dbo.UserModifiedDriverActivityEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.UserModifiedDriverActivityEntities", "DriverEntityId", "dbo.DriverEntities");
            // This shows why the order matters. TripPartEntities references TripAllowanceEntities
            // through AllowanceRateId. Dropping that key here lets TripAllowanceEntities be
            // dropped in the table pass while TripPartEntities, dropped right after it, still
            // exists.
            DropForeignKey("dbo.TripPartEntities", "AllowanceRateId", "dbo.TripAllowanceEntities");
            DropForeignKey("dbo.TripAllowanceEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripAllowanceEntities", "AllowanceHotelLimitationCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TripAllowanceEntities", "AllowanceCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TripAllowanceEntities", "AllowanceAccomodationCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TripPartEntities", "TripEntityId", "dbo.TripEntities");
            DropForeignKey("dbo.TripPartEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripPartEntities", "AllowanceCurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TripLoanEntities", "TripEntityId", "dbo.TripEntities");
            DropForeignKey("dbo.TripLoanEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TripItemEntities", "VehicleTypeDictionaryId", "dbo.VehicleTypeDictionaryEntities");
            DropForeignKey("dbo.TripItemEntities", "VehicleId", "dbo.VehicleEntities");
            DropForeignKey("dbo.TripItemEntities", "TripEntityId", "dbo.TripEntities");
            DropForeignKey("dbo.TripItemEntities", "EventId", "dbo.TripEventDictionaryEntities");
            DropForeignKey("dbo.TripItemEntities", "DestinationCountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripItemEntities", "DestinationCityId", "dbo.CityDictionaryEntities");
            DropForeignKey("dbo.TripInvoicesEntities", "TripEntityId", "dbo.TripEntities");
            DropForeignKey("dbo.TripInvoicesEntities", "PaymentMethodId", "dbo.PaymentMethodDictionaryEntities");
            DropForeignKey("dbo.TripInvoicesEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TripAccommodationEntities", "TripEntityId", "dbo.TripEntities");
            DropForeignKey("dbo.TripAccommodationEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.TripAccommodationEntities", "CountryId", "dbo.CountryDictionaryEntities");
            DropForeignKey("dbo.TripAccommodationEntities", "CityId", "dbo.CityDictionaryEntities");
            DropForeignKey("dbo.TripEntities", "DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.TripEntities", "DestinationCountryEntityId", "dbo.CountryDictionaryEntities");
            // CountryDictionaryEntities references CurrencyDictionaryEntities, and the trip and
            // timesheet tables above reference both. All of those keys have to be gone before
            // either dictionary table is dropped in the table pass.
            DropForeignKey("dbo.CountryDictionaryEntities", "CurrencyId", "dbo.CurrencyDictionaryEntities");
            DropForeignKey("dbo.DriversGroupEntityDriverEntity", "DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.DriverPlaceEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.DriverOutOfScopeEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.DriverCardEntities", "DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.DriverCardDownloadHistoryEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.DriverCardActivityEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.DriverActivityEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleIdentificationEntities", "VehicleEntityId", "dbo.VehicleEntities");
            DropForeignKey("dbo.VehiclePlaceEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehiclePlaceEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.VehicleOutOfScopeEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleOutOfScopeEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.VehicleCardActivityEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleCardActivityEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.VehicleActivityEntities", "VehicleIdentificationEntityId", "dbo.VehicleIdentificationEntities");
            DropForeignKey("dbo.VehicleActivityEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.DriverActivityEntities", "DriverCardEntityId", "dbo.DriverCardEntities");
            DropForeignKey("dbo.DriverDayEntities", "DriverEntityId", "dbo.DriverEntities");
            // DriverContractEntities refers to itself through ParentContractId, linking one
            // contract row to another row in the same table; this key and the keys from the rate
            // and option tables are dropped before the contract table itself.
            DropForeignKey("dbo.DriverContractEntities", "ParentContractId", "dbo.DriverContractEntities");
            DropForeignKey("dbo.DriverLumpSumOptionEntities", "DriverContractEntityId", "dbo.DriverContractEntities");
            DropForeignKey("dbo.DriverLumpSumRateEntities", "DriverContractEntityId", "dbo.DriverContractEntities");
            DropForeignKey("dbo.DriverContractEntities", "DriverEntityId", "dbo.DriverEntities");
            DropForeignKey("dbo.DriverAdditionalRateEntities", "DriverContractEntityId", "dbo.DriverContractEntities");
            // The second pass drops indexes, identified by table and column list. EF builds each
            // index name from its columns by convention, so the column arrays have to match the
            // ones the indexes were created with. Most of these indexes cover the foreign key
            // columns released in the first pass.
            DropIndex("dbo.VehicleSourceDriverActivityEntities", new[] { "VehicleEntityId" });
            DropIndex("dbo.VehicleSourceDriverActivityEntities", new[] { "DriverEntityId" });
            // Not every index belongs to a foreign key. StartTime, DownloadTime, EventTypeName,
            // RegistrationNumber and CardNumber are indexed plain columns, and no constraint is
            // dropped for them above.
            DropIndex("dbo.VehicleSourceDriverActivityEntities", new[] { "StartTime" });
            DropIndex("dbo.CardFileToVehicleIdentificationEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.CardFileToVehicleIdentificationEntities", new[] { "CardFileEntityId" });
            DropIndex("dbo.CardFileToDriverCardEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.CardFileToDriverCardEntities", new[] { "CardFileEntityId" });
            DropIndex("dbo.CardFileEntities", new[] { "DownloadTime" });
            DropIndex("dbo.TimesheetAmountPropertiesEntities", new[] { "TimesheetAmountForEventEntity_TimesheetAmountForEventEntityId" });
            DropIndex("dbo.TimesheetAmountForEventEntities", new[] { "TimesheetAmountsEntity_TimesheetPartEntityId" });
            DropIndex("dbo.TimesheetAmountsEntities", new[] { "TimesheetPartEntityId" });
            DropIndex("dbo.TimesheetDaySettingsEntities", new[] { "TimesheetPartEntityId" });
            DropIndex("dbo.TimesheetPartEntities", new[] { "TimesheetEntityId" });
            DropIndex("dbo.TimesheetEventEntities", new[] { "TimesheetEventEntity_TimesheetEventEntityId" });
            DropIndex("dbo.TimesheetEventEntities", new[] { "CountryDictionaryEntityId" });
            DropIndex("dbo.TimesheetEventEntities", new[] { "TimesheetPartEntityId" });
            DropIndex("dbo.TimesheetEventEntities", new[] { "EventTypeName" });
            DropIndex("dbo.TimesheetEventValueEntities", new[] { "TimesheetEventEntity_TimesheetEventEntityId" });
            DropIndex("dbo.TimesheetEventValueEntities", new[] { "TimesheetEventEntityId" });
            DropIndex("dbo.AlertToVehicleIdentificationEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.AlertToVehicleIdentificationEntities", new[] { "AlertEntityId" });
            DropIndex("dbo.AlertToDriverCardEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.AlertToDriverCardEntities", new[] { "AlertEntityId" });
            DropIndex("dbo.TimesheetScheduleConfigurationEntities", new[] { "TimesheetConfigurationEntityId" });
            DropIndex("dbo.TimesheetSettlementPeriodConfigurationEntities", new[] { "TimesheetConfigurationEntityId" });
            DropIndex("dbo.ActivityToEventMappingsConfigurationEntities", new[] { "TimesheetConfigurationEntityId" });
            DropIndex("dbo.UserModifiedOutOfScopeEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.CurrencyEntities", new[] { "CurrencyCodeId" });
            DropIndex("dbo.VehiclesGroupEntityVehicleEntity", new[] { "VehicleEntityId" });
            DropIndex("dbo.VehiclesGroupEntityVehicleEntity", new[] { "VehiclesGroupEntityId" });
            DropIndex("dbo.UserModifiedDriverActivityEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.UserModifiedDriverActivityEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.TripAllowanceEntities", new[] { "AllowanceHotelLimitationCurrencyId" });
            DropIndex("dbo.TripAllowanceEntities", new[] { "AllowanceAccomodationCurrencyId" });
            DropIndex("dbo.TripAllowanceEntities", new[] { "AllowanceCurrencyId" });
            DropIndex("dbo.TripAllowanceEntities", new[] { "CountryId" });
            DropIndex("dbo.TripPartEntities", new[] { "TripEntityId" });
            DropIndex("dbo.TripPartEntities", new[] { "AllowanceCurrencyId" });
            DropIndex("dbo.TripPartEntities", new[] { "AllowanceRateId" });
            DropIndex("dbo.TripPartEntities", new[] { "CountryId" });
            DropIndex("dbo.TripLoanEntities", new[] { "CurrencyId" });
            DropIndex("dbo.TripLoanEntities", new[] { "TripEntityId" });
            DropIndex("dbo.TripItemEntities", new[] { "TripEntityId" });
            DropIndex("dbo.TripItemEntities", new[] { "EventId" });
            DropIndex("dbo.TripItemEntities", new[] { "VehicleTypeDictionaryId" });
            DropIndex("dbo.TripItemEntities", new[] { "VehicleId" });
            DropIndex("dbo.TripItemEntities", new[] { "DestinationCityId" });
            DropIndex("dbo.TripItemEntities", new[] { "DestinationCountryId" });
            DropIndex("dbo.TripInvoicesEntities", new[] { "CurrencyId" });
            DropIndex("dbo.TripInvoicesEntities", new[] { "TripEntityId" });
            DropIndex("dbo.TripInvoicesEntities", new[] { "PaymentMethodId" });
            DropIndex("dbo.TripAccommodationEntities", new[] { "TripEntityId" });
            DropIndex("dbo.TripAccommodationEntities", new[] { "CurrencyId" });
            DropIndex("dbo.TripAccommodationEntities", new[] { "CountryId" });
            DropIndex("dbo.TripAccommodationEntities", new[] { "CityId" });
            DropIndex("dbo.CountryDictionaryEntities", new[] { "CurrencyId" });
            DropIndex("dbo.TripEntities", new[] { "DestinationCountryEntityId" });
            DropIndex("dbo.TripEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.DriverPlaceEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.DriverOutOfScopeEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.DriverCardDownloadHistoryEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.DriverCardActivityEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehiclePlaceEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehiclePlaceEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehicleOutOfScopeEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleOutOfScopeEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehicleCardActivityEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleCardActivityEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehicleActivityEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.VehicleActivityEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.VehicleActivityEntities", new[] { "StartTime" });
            DropIndex("dbo.VehicleIdentificationEntities", new[] { "VehicleEntityId" });
            DropIndex("dbo.VehicleIdentificationEntities", new[] { "RegistrationNumber" });
            DropIndex("dbo.DriverActivityEntities", new[] { "VehicleIdentificationEntityId" });
            DropIndex("dbo.DriverActivityEntities", new[] { "DriverCardEntityId" });
            DropIndex("dbo.DriverActivityEntities", new[] { "StartTime" });
            DropIndex("dbo.DriverCardEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.DriverCardEntities", new[] { "CardNumber" });
            DropIndex("dbo.DriverDayEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.DriverLumpSumOptionEntities", new[] { "DriverContractEntityId" });
            DropIndex("dbo.DriverLumpSumRateEntities", new[] { "DriverContractEntityId" });
            DropIndex("dbo.DriverAdditionalRateEntities", new[] { "DriverContractEntityId" });
            DropIndex("dbo.DriverContractEntities", new[] { "ParentContractId" });
            DropIndex("dbo.DriverContractEntities", new[] { "DriverEntityId" });
            DropIndex("dbo.DriversGroupEntityDriverEntity", new[] { "DriverEntityId" });
            DropIndex("dbo.DriversGroupEntityDriverEntity", new[] { "DriversGroupEntityId" });
            // The last pass drops the tables. With the first-pass constraints gone, this order no
            // longer has to follow the references among these tables. That is why a principal such
            // as VehicleEntities can go before VehicleIdentificationEntities, which pointed at it.
            DropTable("dbo.VehicleSourceDriverActivityEntities");
            DropTable("dbo.CardFileToVehicleIdentificationEntities");
            DropTable("dbo.CardFileToDriverCardEntities");
            DropTable("dbo.CardFileEntities");
            DropTable("dbo.TimesheetEntities");
            DropTable("dbo.TimesheetAmountPropertiesEntities");
            DropTable("dbo.TimesheetAmountForEventEntities");
            DropTable("dbo.TimesheetAmountsEntities");
            DropTable("dbo.TimesheetDaySettingsEntities");
            DropTable("dbo.TimesheetPartEntities");
            DropTable("dbo.TimesheetEventEntities");
            DropTable("dbo.TimesheetEventValueEntities");
            DropTable("dbo.AlertToVehicleIdentificationEntities");
            DropTable("dbo.AlertToDriverCardEntities");
            DropTable("dbo.TimesheetScheduleConfigurationEntities");
            DropTable("dbo.TimesheetSettlementPeriodConfigurationEntities");
            DropTable("dbo.ActivityToEventMappingsConfigurationEntities");
            DropTable("dbo.TimesheetConfigurationEntities");
            DropTable("dbo.AlertEntities");
            // DeviceConfigurationEntities, UserDefinedColumnsEntities and ConfigurationEntities
            // appear only in this pass, with no key or index dropped for them above.
            DropTable("dbo.DeviceConfigurationEntities");
            DropTable("dbo.UserDefinedColumnsEntities");
            DropTable("dbo.UserModifiedOutOfScopeEntities");
            DropTable("dbo.CurrencyEntities");
            DropTable("dbo.ConfigurationEntities");
            DropTable("dbo.VehiclesGroupEntities");
            DropTable("dbo.VehiclesGroupEntityVehicleEntity");
            DropTable("dbo.DriversGroupEntities");
            DropTable("dbo.UserModifiedDriverActivityEntities");
            DropTable("dbo.TripAllowanceEntities");
            DropTable("dbo.TripPartEntities");
            DropTable("dbo.TripLoanEntities");
            DropTable("dbo.VehicleTypeDictionaryEntities");
            DropTable("dbo.TripEventDictionaryEntities");
            DropTable("dbo.TripItemEntities");
            DropTable("dbo.PaymentMethodDictionaryEntities");
            DropTable("dbo.TripInvoicesEntities");
            DropTable("dbo.CityDictionaryEntities");
            DropTable("dbo.TripAccommodationEntities");
            DropTable("dbo.CurrencyDictionaryEntities");
            DropTable("dbo.CountryDictionaryEntities");
            DropTable("dbo.TripEntities");
            DropTable("dbo.DriverPlaceEntities");
            DropTable("dbo.DriverOutOfScopeEntities");
            DropTable("dbo.DriverCardDownloadHistoryEntities");
            DropTable("dbo.DriverCardActivityEntities");
            DropTable("dbo.VehicleEntities");
            DropTable("dbo.VehiclePlaceEntities");
            DropTable("dbo.VehicleOutOfScopeEntities");
            DropTable("dbo.VehicleCardActivityEntities");
            DropTable("dbo.VehicleActivityEntities");
            DropTable("dbo.VehicleIdentificationEntities");
            DropTable("dbo.DriverActivityEntities");
            DropTable("dbo.DriverCardEntities");
            DropTable("dbo.DriverDayEntities");
            DropTable("dbo.DriverLumpSumOptionEntities");
            DropTable("dbo.DriverLumpSumRateEntities");
            DropTable("dbo.DriverAdditionalRateEntities");
            DropTable("dbo.DriverContractEntities");
            DropTable("dbo.DriverEntities");
            // DriversGroupEntityDriverEntity is dropped after DriverEntities, which works only
            // because both of its keys, including the one to DriverEntities, were dropped in the
            // first pass.
            DropTable("dbo.DriversGroupEntityDriverEntity");
            // Like the configuration tables above, DriverPictureEntities and
            // DriverDocumentEntities have no key or index dropped in this method, so only the
            // table drop touches them.
            DropTable("dbo.DriverPictureEntities");
            DropTable("dbo.DriverDocumentEntities");
        }
    }
}
