/*
 * Declares the main unit of work and the factory that hands it out. The interface gathers 124
 * repositories, one per entity type, on top of IManagedUnitOfWork operations such as Commit,
 * SaveChanges, ExecuteCommand and SetNoTracking. Each repository is an IRepository<T>, which
 * declares reads, adds, updates, synchronization, deletes and Truncate but has no save or commit.
 * Changes made through any repository therefore go out through the unit of work's own Commit,
 * StoreInMemoryChanges or SaveChanges. Property names mix plain plurals with a Repository suffix,
 * so members are easiest to find by their entity type.
 */
using System;
using System.Data.Common;
using System.Linq.Expressions;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess
{
    /// <summary>
    /// IDisposable is listed here because IManagedUnitOfWork only declares IsDisposed and does not
    /// itself inherit IDisposable, and this is what lets a unit of work sit in a using block.
    /// </summary>
    public interface IUnitOfWork: IManagedUnitOfWork, IDisposable
    {
        /// <summary>
        /// ViolationsOutOfDateEntity rows point into this set through their DriverEntityId and
        /// their Driver navigation.
        /// </summary>
        IRepository<DriverEntity> Drivers { get; }
        IRepository<DriverPictureEntity> DriversPicture { get; }
        IRepository<DriverDocumentEntity> DriverDocuments { get; }
        /// <summary>
        /// Driver activity is held in four separate repositories, each with its own entity type:
        /// this one, UserModifiedDriverActivities, DriverCardActivities and MergedDriverActivities.
        /// </summary>
        IRepository<DriverActivityEntity> DriverActivities { get; }
        IRepository<DriverDayEntity> DriverDays { get; }
        IRepository<ViolationEntity> Violations { get; }
        IRepository<EventEntity> Events { get; }
        /// <summary>
        /// Four user-modified sets parallel a base set by name: driver activities, out-of-scopes,
        /// places and, further down, additional rates. Each pair is two separate repositories.
        /// </summary>
        IRepository<UserModifiedDriverActivityEntity> UserModifiedDriverActivities { get; }
        IRepository<DriverAttestationEntity> DriverAttestations { get; }
        IRepository<DriverFranceDocumentEntity> DriverFranceDocuments { get; }
        IRepository<UserModifiedOutOfScopeEntity> UserModifiedOutOfScopes { get; }
        IRepository<UserModifiedDriverPlaceEntity> UserModifiedDriverPlaces { get; }
        IRepository<DriverCardActivityEntity> DriverCardActivities { get; }
        IRepository<DriverPlaceEntity> DriverPlaces { get; }
        IRepository<DriverOutOfScopeEntity> DriverOutOfScopes { get; }
        IRepository<DriversGroupEntity> DriversGroups { get; }
        IRepository<VehiclesGroupEntity> VehiclesGroups { get; }
        /// <summary>
        /// The entity names here join two entity names, DriversGroupEntity with DriverEntity and
        /// VehiclesGroupEntity with VehicleEntity, so group membership is exposed as a repository
        /// of its own.
        /// </summary>
        IRepository<DriversGroupEntityDriverEntity> DriversGroupsWithDrivers { get; }
        IRepository<VehiclesGroupEntityVehicleEntity> VehiclesGroupsWithVehicles { get; }
        IRepository<DriverContractEntity> DriversContracts { get; }
        IRepository<DriverContractSnapshotEntity> DriversContractsSnapshot { get; }
        /// <summary>
        /// Additional rates and lump-sum rates each come with a separate options repository, so a
        /// rate and its options are added and deleted through different properties.
        /// </summary>
        IRepository<DriverAdditionalRateEntity> DriverAdditionalRates { get; }
        IRepository<DriverAdditionalRatesOptionEntity> DriverAdditionalRatesOptions { get; }
        IRepository<DriverLumpSumRateEntity> DriverLumpSumRates { get; }
        IRepository<DriverLumpSumOptionEntity> DriverLumpSumOptions { get; }
        IRepository<ConfigurationEntity> ConfigurationEntries { get; }
        IRepository<GpsDataEntity> GpsDataRepository { get; }
        IRepository<TmsDataEntity> TmsDataRepository { get; }
        IRepository<RecentEntryEntity> RecentEntries { get; }
        IRepository<CountryDictionaryEntity> CountriesEntries { get; }
        /// <summary>
        /// This set holds CompanyEntity, whereas IAdministrationUnitOfWork.Companies holds the
        /// Administration CompanyConfigurationEntity, so the same property name reaches different
        /// data on the two units of work.
        /// </summary>
        IRepository<CompanyEntity> Companies { get; }
        IRepository<FranceRepresentativeEntity> FranceRepresentativeEntries { get; }
        IRepository<HollandRepresentativeEntity> HollandRepresentativeEntries { get; }
        IRepository<CompanyDirectorEntity> CompanyDirectorEntries { get; }
        /// <summary>
        /// CurrencyEntries holds CurrencyDictionaryEntity, while Currencies holds
        /// CurrencyExchangeRateEntity, despite the names.
        /// </summary>
        IRepository<CurrencyDictionaryEntity> CurrencyEntries { get; }
        IRepository<PaymentMethodDictionaryEntity> PaymentMethodEntries { get; }
        /// <summary>
        /// Trip data is spread over separate repositories for items, allowances, invoices, parts,
        /// loans, accommodations, invoice templates and countries configuration.
        /// </summary>
        IRepository<TripEntity> Trips { get; }
        IRepository<CurrencyExchangeRateEntity> Currencies { get; }
        IRepository<TripItemEntity> TripItems { get; }
        IRepository<TripAllowanceEntity> TripAllowances { get; }
        /// <summary>
        /// Vehicle sets mirror driver sets by name: activities, card activities, places,
        /// out-of-scopes, GNSS place records, load/unload and border crossings.
        /// </summary>
        IRepository<VehicleEntity> Vehicles { get; }        
        IRepository<VehicleActivityEntity> VehicleActivities { get; }
        IRepository<VehicleCardActivityEntity> VehicleCardActivities { get; }
        IRepository<VehiclePlaceEntity> VehiclePlaces { get; }
        IRepository<VehicleOdometerEntity> VehicleOdometerValues { get; }
        IRepository<VehicleFaultEntity> VehicleFaults { get; }
        IRepository<VehicleEventEntity> VehicleEvents { get; }
        IRepository<VehicleOutOfScopeEntity> VehicleOutOfScopes { get; }
        IRepository<VehicleCalibrationDataEntity> VehicleCalibrations { get; }
        IRepository<TripInvoicesEntity> TripInvoices { get; }
        IRepository<TripPartEntity> TripParts { get; }
        IRepository<TripLoanEntity> TripLoans { get; }
        IRepository<TripAccommodationEntity> TripAccommodations { get; }
        IRepository<UserDefinedColumnsEntity> UserDefinedColumns { get; }
        IRepository<DriverCardEntity> DriverCards { get; }
        IRepository<DriverCardDownloadHistoryEntity> DriverCardDownloadHistory { get; }
        IRepository<CardFileEntity> CardFiles { get; }
        /// <summary>
        /// Card files are tied to driver cards and to vehicle identifications through these two
        /// link entities; alerts are tied to the same two targets at AlertToDriverCards and
        /// AlertToVehicleIdentifications.
        /// </summary>
        IRepository<CardFileToDriverCardEntity> CardFileToDriverCards { get; }
        IRepository<CardFileToVehicleIdentificationEntity> CardFileToVehicleIdentifications { get; }
        IRepository<VehicleIdentificationEntity> VehicleIdentifications { get; }
        IRepository<DeviceConfigurationEntity> DeviceConfigurations { get; }
        IRepository<TimesheetConfigurationEntity> TimesheetConfiguration { get; }
        IRepository<TimesheetEventEntity> TimesheetEventRepository { get; }
        IRepository<TimesheetEventValueEntity> TimesheetEventValueRepository { get; }
        IRepository<TimesheetEventReturnedOvertimeDetailsEntity> TimesheetEventReturnedOvertimeDetailsRepository { get; }
        IRepository<TimesheetDaySettingsEntity> TimesheetDaySettingsRepository { get; }
        IRepository<TimesheetAmountsEntity> TimesheetAmountsRepository { get; }
        IRepository<TimesheetForeignCountryAmountsEntity> TimesheetForeignCountryAmountsRepository { get; }
        IRepository<TimesheetAmountsForeignCountryAllowancePartEntity> TimesheetAmountsForeignCountryAllowancePartRepository { get; }
        IRepository<TimesheetAmountsForeignCountryAccomodationPartEntity> TimesheetAmountsForeignCountryAccomodationPartRepository { get; }
        IRepository<TimesheetAmountsForeignCountryComponentEntity> TimesheetAmountsForeignCountryComponentRepository { get; }
        IRepository<TimesheetAmountComponentEntity> TimesheetAmountsComponentRepository { get; }
        IRepository<TimesheetEntity> TimesheetRepository { get; }
        IRepository<TimesheetPartEntity> TimesheetPartRepository { get; }
        IRepository<ActivityToEventMappingsConfigurationEntity> ActivityToEventMappingsConfigurationRepository { get; }
        IRepository<TimesheetSettlementPeriodConfigurationEntity> TimesheetSettlementPeriodConfigurationRepository { get; }
        IRepository<TimesheetSettlementPeriodConfigurationItemEntity> TimesheetSettlementPeriodConfigurationItemRepository { get; }
        IRepository<AlertEntity> Alerts { get; }
        /// <summary>
        /// This set holds ActiveDriverLogEntity, a different type from the ActiveDriversLog behind
        /// IAdministrationUnitOfWork.ActiveDriverLogs.
        /// </summary>
        IRepository<ActiveDriverLogEntity> ActiveDriverLogs { get; }
        IRepository<AlertToDriverCardEntity> AlertToDriverCards { get; }
        IRepository<AlertToVehicleIdentificationEntity> AlertToVehicleIdentifications { get; }
        /// <summary>
        /// The minimal country rate configuration is split over this set plus its values,
        /// allowances, accommodations and the MinimalCountryRateCountryAdditions further down.
        /// </summary>
        IRepository<MinimalCountryRateConfigurationEntity> MinimalCountryRateConfigurations { get; }
        IRepository<MinimalCountryRateConfigurationValuesEntity> MinimalCountryRateConfigurationValues { get; }
        IRepository<MinimalCountryRateConfigurationAllowanceEntity> MinimalCountryRateConfigurationAllowances { get; }
        IRepository<MinimalCountryRateConfigurationAccomodationEntity> MinimalCountryRateConfigurationAccomodations { get; }
        IRepository<VehiclesUsedEntity> VehiclesUsed { get; }
        IRepository<ScannedTachographChartsEntity> ScannedTachographCharts { get; }
        IRepository<DriverTachographChartEntity> DriverTachographCharts { get; }
        IRepository<TachographChartActivityEntity> TachographChartActivities { get; }
        IRepository<HistoricalEntryEntity> HistoricalEntries { get; }
        IRepository<DriverTachographChartViolationsEntity> TachographChartViolations { get; }
        IRepository<VehicleImportInfomationEntity> VehicleImportInformations { get; }
        IRepository<ExportRecordEntity> ExportRecords { get; }
        IRepository<DriverScheduleEntity> DriverSchedules { get; }
        IRepository<DayScheduleEntity> DaySchedules { get; }
        IRepository<OperationLogEntity> OperationLogs { get; }
        IRepository<TimesheetScheduleTemplateEntity> TimesheetScheduleTemplates { get; }
        IRepository<DayTemplateScheduleEntity> DaysTemplateSchedule { get; }
        IRepository<TripCountriesConfigurationEntity> TripCountriesConfiguration { get; }
        IRepository<UserModifiedAdditionalRateEntity> UserModifiedAdditionalRates { get; }
        IRepository<TachographChartDistancePointEntity> TachographChartDistancePoints { get; }
        IRepository<VehicleGnssPlaceRecordEntity> VehicleGnssPlaceRecords { get; }
        IRepository<TripInvoiceTemplateEntity> TripInvoiceTemplates { get; }
        IRepository<DriverContractTemplateEntity> DriverContractTemplates { get; }
        IRepository<MergedDriverActivityEntity> MergedDriverActivities { get; }
        IRepository<ImportedFileEntity> ImportedFiles { get; }
        IRepository<ImportedFileGroupEntity> ImportedFileGroups { get; }
        IRepository<UserHolidayEntity> UserHolidays { get; }
        IRepository<ForeignWorkDeclarationEntity> ForeignWorkDeclarations { get; }
        IRepository<MinimalCountryRateConfigurationCountryAdditionEntity> MinimalCountryRateCountryAdditions { get; }
        IRepository<TimesheetAdditionalBonusEntity> TimesheetAdditionalBonuses { get; }
        IRepository<TimesheetAdditionalBonusDefaultRatesEntity> TimesheetAdditionalBonusDefaultRates { get; }
        IRepository<DriverGnssPlaceRecordEntity> DriverGnssPlaceRecords { get; }
        IRepository<VehicleLockEntity> VehicleLocks { get; }
        IRepository<DatabaseVersionEntity> DatabaseVersion { get; }
        IRepository<DataAccessEventEntity> DataAccessEvents { get; }
        /// <summary>
        /// Each ViolationsOutOfDateEntity row carries only its id and a driver reference, and
        /// nothing else.
        /// </summary>
        IRepository<ViolationsOutOfDateEntity> ViolationsOutOfDates { get; }
        IRepository<DutyPeriodEntity> DutyPeriods { get; }
        IRepository<TimesheetNettoAmountComponentEntity> TimesheetNettoAmountComponents { get; }
        IRepository<TimesheetLeavesConfigurationItemEntity> TimesheetLeavesConfigurationItems { get; }
        /// <summary>
        /// The driver load/unload and border-crossing sets drop the Driver prefix from their
        /// property names, while their entities and the vehicle variants keep their prefixes.
        /// </summary>
        IRepository<DriverLoadUnloadEntity> LoadUnloadRecords { get; }
        IRepository<DriverBorderCrossingEntity> BorderCrossingRecords { get; }
        IRepository<VehicleLoadUnloadEntity> VehicleLoadUnloadRecords { get; }
        IRepository<VehicleBorderCrossingEntity> VehicleBorderCrossingRecords { get; }
    }

    /// <summary>
    /// Both methods take the same four flags with the same defaults. A call that passes only
    /// startTransaction gets readOnly, Persist and shouldCheckPrefix all false.
    /// </summary>
    public interface IUnitOfWorkFactory
    {
        /// <param name="readOnly">Nothing can be saved through the unit of work: saving throws, so its
        /// transaction is rolled back.</param>
        /// <param name="Persist">The connection is opened at once and kept open until the unit of work is
        /// disposed, also without a transaction.</param>
        /// <param name="shouldCheckPrefix">The unit of work opens only the company database the context factory
        /// names (DatabaseName), never the catalog of the configured connection string in its place.</param>
        /// <remarks>Like startTransaction, these only shape a new unit of work; a thread's existing one is reused as
        /// it is.</remarks>
        IUnitOfWork GetConnectionForCurrentThread(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false);

        /// <summary>
        /// The reuse of a thread's existing unit of work is described for
        /// GetConnectionForCurrentThread only, and this method states no such reuse.
        /// </summary>
        IUnitOfWork CreateNewConnection(bool startTransaction = true, bool readOnly = false, bool Persist = false, bool shouldCheckPrefix = false);
    }
}
