/*
 * Hands a data-access caller one object through which it reaches a typed repository for each
 * entity set. The constructor passes its arguments on to UnitOfWorkBase, and every repository
 * takes its context from the inherited Context member. Each public property returns an
 * IRepository<T>. On its first read it builds the matching concrete repository from Context, keeps
 * it in a private field, and returns that same instance on every later read of the same object. No
 * repository is built until a caller asks for it, so touching two entity sets creates only two
 * repositories. The private fields are the only state this class adds, and nothing here resets
 * them.
 */
using System.Data.Entity;
using ObvoRa.DataAccess.Implementation.Repositories;
using ObvoRa.DataAccess.Entities;

namespace ObvoRa.DataAccess.Implementation
{
    /// <summary>
    /// Adds nothing to the base class except the repository properties. Callers see only
    /// IRepository&lt;T&gt; and never the concrete repository classes held in the fields. To add an
    /// entity set, declare a private field of the concrete repository type and a get-only property
    /// that follows the same null-coalescing pattern.
    /// </summary>
    public class UnitOfWork : UnitOfWorkBase, IUnitOfWork
    {
        /// <summary>
        /// The fields below are a lazy cache with one field per property. Each field is read and
        /// written only inside its own property, stays null until that property is first read, and
        /// is never cleared afterwards, so a repository lives as long as this unit of work. Field
        /// order does not follow property order, and several names differ from their property, so
        /// match a field to its property by the repository type, not by the name.
        /// </summary>
        private DriverRepository _drivers;
        /// <summary>
        /// Backs the DriversPicture property, whose name differs from this field's.
        /// </summary>
        private DriverPictureRepository _driverPictures;
        private DriverDocumentRepository _driverDocuments;
        private DriverActivityRepository _driverActivities;
        private DriverDayRepository _driverDayRepository;
        private ViolationRepository _violationRepository;
        private EventRepository _eventRepository;
        /// <summary>
        /// Backs UserModifiedDriverActivities. The repository class name leaves out "Driver", but
        /// it serves UserModifiedDriverActivityEntity.
        /// </summary>
        private UserModifiedActivityRepository _userModifiedActivities;
        private DriverAttestationRepository _driverAttestationRepository;
        private DriverFranceDocumentRepository _driverFranceDocumentRepository;
        private UserModifiedOutOfScopeRepository _userModifiedOutOfScopes;
        private UserModifiedDriverPlaceRepository _userModifiedDriverPlaces;
        /// <summary>
        /// This field and the next back DriversContracts and DriversContractsSnapshot, which serve
        /// two different entity types: contracts and their snapshots.
        /// </summary>
        private DriverContractsRepository _driversContracts;
        private DriverContractsSnapshotRepository _driversContractsSnapshot;
        private DriverAdditionalRateRepository _driverAdditionalRateRepository;
        private DriverAdditionalRateOptionsRepository _driverAdditionalRateOptionsRepository;
        private DriverLumpSumRatesRepository _driverLumpSumRepository;
        private DriverLumpSumOptionsRepository _driverLumpSumOptionsRepository;
        private DriversGroupRepository _driversGroups;
        /// <summary>
        /// Backs DriversGroupsWithDrivers, the repository for the group-to-driver link entity, not
        /// for the groups themselves.
        /// </summary>
        private DriversGroupDriverRepository _groupsWithDriversRepository;
        private VehiclesGroupRepository _vehiclesGroups;
        /// <summary>
        /// Backs VehiclesGroupsWithVehicles, the group-to-vehicle link counterpart of the field
        /// above.
        /// </summary>
        private VehiclesGroupVehicleRepository _groupsWithVehiclesRepository;
        private ConfigurationRepository _configurationEntries;
        /// <summary>
        /// The spelling of this field is kept as is; it backs the property named GpsDataRepository.
        /// </summary>
        private GpsDataRepository _gpsDataRpository;
        private TmsDataRepository _tmsDataRepository;
        private RecentEntryRepository _recentEntries;
        /// <summary>
        /// Backs the Companies property.
        /// </summary>
        private CompanyRepository _companyEntries;
        private CountryDictionaryRepository _countryDictionariesEntries;
        private CurrencyDictionaryRepository _currencyDictionariesEntries;
        private PaymentMethodDictionaryRepository _paymentMethodDictionariesEntries;
        /// <summary>
        /// Backs the Trips property.
        /// </summary>
        private TripRepository _tripsEntries;
        private TripItemRepository _tripItemEntries;
        /// <summary>
        /// Backs Currencies, which serves CurrencyExchangeRateEntity. It is separate from
        /// _currencyDictionariesEntries, which backs CurrencyEntries for CurrencyDictionaryEntity.
        /// </summary>
        private CurrencyRepository _currenciesEntries;
        private VehicleRepository _vehicles;
        private VehicleActivityRepository _vehicleActivities;
        private VehicleCardActivityRepository _vehicleCardActivities;
        private VehiclePlaceRepository _vehiclePlaces;
        /// <summary>
        /// Despite the "Entity" ending, this field and the next hold repositories. They back
        /// VehicleOutOfScopes and VehicleCalibrations.
        /// </summary>
        private VehicleOutOfScopeRepository _vehicleOutOfScopeEntity;
        private VehicleCalibrationDataRepository _vehicleCalibrationDataEntity;
        private DriverCardActivityRepository _driverCardActivities;
        private DriverPlaceRepository _driverPlaceRepository;
        private DriverOutOfScopeRepository _driverOutOfScopeRepository;
        private TripAllowanceRepository _tripAllowancesEntries;
        private TripInvoicesRepository _tripInvoicesEntries;
        private TripAccommodationRepository _tripAccommodationsEntries;
        private UserDefinedColumnsRepository _userDefinedColumnsRepository;
        private TripPartRepository _tripPartsEntries;
        private TripLoanRepository _tripLoansEntries;
        private DriverCardRepository _driverCards;
        private DriverCardDownloadHistoryRepository _driverCardDownloadHistory;
        private CardFileRepository _cardFiles;
        private CardFileToDriverCardRepository _cardFileToDriverCards;
        private CardFileToVehicleIdentificationRepository _cardFileToVehicleIdentifications;
        private VehicleIdentificationRepository _vehicleIdentifications;
        private DeviceConfigurationRepository _deviceConfigurations;
        private AlertRepository _alerts;
        private ActiveDriverLogRepository _activeDriverLogs;
        private TimesheetConfigurationRepository _timesheetConfiguration;
        private AlertToDriverCardRepository _alertToDriverCards;
        private AlertToVehicleIdentificationRepository _alertToVehicleIdentifications;
        private ActivityToEventMappingsConfigurationRepository _activityToEventMappingsConfigurations;
        private TimesheetSettlementPeriodConfigurationRepository _timesheetSettlementPeriodConfiguration;
        private TimesheetSettlementPeriodConfigurationItemRepository _timesheetSettlementPeriodConfigurationItemRepository;
        private TimesheetEventRepository _timesheetEventRepository;
        private TimesheetEventValueRepository _timesheetEventValueRepository;
        private TimesheetEventReturnedOvertimeDetailsRepository _timesheetEventReturnedOvertimeDetailsRepository;
        private TimesheetDaySettingsRepository _timesheetDaySettingsRepository;
        private TimesheetAmountsRepository _timesheetAmountsRepository;
        private TimesheetForeignCountryAmountsRepository _timesheetForeignCountryAmountsRepository;
        private TimesheetAmountsForeignCountryAllowancePartRepository _timesheetAmountsForeignCountryAllowanceParts;
        private TimesheetAmountsForeignCountryAccomodationPartRepository _timesheetAmountsForeignCountryAccomodationParts;
        private TimesheetAmountsForeignCountryComponentRepository _timesheetAmountsForeignCountryComponents;
        /// <summary>
        /// Backs TimesheetAmountsComponentRepository, which serves TimesheetAmountComponentEntity.
        /// It is a different cache from _amountComponentRepository further down, which serves the
        /// netto amount components.
        /// </summary>
        private TimesheetAmountsComponentRepository _timesheetAmountsComponentRepository;
        private TimesheetRepository _timesheetRepository;
        private TimesheetPartRepository _timesheetPartRepository;
        private MinimalCountryRateConfigurationRepository _minimalCountryRateConfigurations;
        private MinimalCountryRateConfigurationValueRepository _minimalCountryRateConfigurationValues;
        private MinimalCountryRateConfigurationAllowanceRepository _minimalCountryRateConfigurationAllowances;
        private MinimalCountryRateConfigurationAccomodationsRepository _minimalCountryRateConfigurationAccomodations;
        private VehiclesUsedRepository _vehiclesUsed;
        private VehiclesOdometerValuesRepository _vehiclesOdometerValues;
        private VehicleFaultsRepository _vehicleFaults;
        private VehicleEventsRepository _vehicleEvents;
        private ScannedTachographChartsRepository _scannedTachographCharts;
        private DriverTachographChartRepository _driverTachographCharts;
        private TachographChartActivityRepository _tachographChartActivities;
        private HistoricalEntryRepository _historicalEntries;
        /// <summary>
        /// Holds a DriverTachographChartViolationsRepository and backs the
        /// TachographChartViolations property.
        /// </summary>
        private DriverTachographChartViolationsRepository _tachographChartViolations;
        private VehicleImportInfomationRepository _vehicleImportInformations;
        private ExportRecordRepository _exportRecords;
        private DriverScheduleRepository _driverSchedules;
        private DayScheduleRepository _daySchedules;
        private OperationLogRepository _operationLogs;
        private TimesheetScheduleTemplateRepository _timesheetScheduleTemplates;
        private DayTemplateScheduleRepository _daysTemplateSchedule;
        private TripCountriesConfigurationRepository _tripCountriesConfiguration;
        private UserModifiedAdditionalRatesRepository _userModifiedAdditionalRates;
        private TachographChartDistancePointRepository _tachographChartDistancePoints;
        private VehicleGnssPlaceRecordRepository _vehicleGnssPlaceRecords;
        private TripInvoiceTemplateRepository _tripInvoiceTemplates;
        private DriverContractTemplateRepository _driverContractTemplates;
        private MergedDriverActivityRepository _mergedDriverActivities;
        private ImportedFileRepository _importedFileRepository;
        private ImportedFileGroupRepository _importedFileGroupRepository;
        private UserHolidayRepository _userHolidays;
        private ForeignWorkDeclarationRepository _foreignWorkDeclarations;
        /// <summary>
        /// Backs MinimalCountryRateCountryAdditions. Its short name leaves out the
        /// "MinimalCountryRate" prefix that the repository type carries.
        /// </summary>
        private MinimalCountryRateConfigurationCountryAdditionRepository _configurationCountryAdditions;
        /// <summary>
        /// This field and the next back TimesheetAdditionalBonuses and
        /// TimesheetAdditionalBonusDefaultRates.
        /// </summary>
        private TimesheetAdditionalBonusesRepository _additionalBonuses;
        private TimesheetAdditionalBonusDefaultRatesRepository _additionalBonusDefaultRates;
        private DriverGnssPlaceRecordRepository _driverGnssPlaceRecords;
        private VehicleLockRepository _vehicleLocks;
        private DatabaseVersionRepository _databaseVersion;
        private FranceRepresentativeRepository _franceRepresentativeRepository;
        private CompanyDirectorRepository _companyDirectorRepository;
        private HollandRepresentativeRepository _hollandRepresentativeRepository;
        private DataAccessEventRepository _dataAccessEventRepository;
        private ViolationsOutOfDateRepository _violationsOutOfDateRepository;
        private DutyPeriodRepository _dutyPeriodRepository;
        /// <summary>
        /// Backs TimesheetNettoAmountComponents, not TimesheetAmountsComponentRepository, even
        /// though its name suggests the latter.
        /// </summary>
        private TimesheetNettoAmountComponentRepository _amountComponentRepository;
        private TimesheetLeavesConfigurationItemRepository _timesheetLeavesConfigurationItemRepository;
        /// <summary>
        /// Driver border crossings, backing BorderCrossingRecords. The vehicle counterpart is
        /// _vehicleBorderCrossingRepository.
        /// </summary>
        private DriverBorderCrossingRepository _borderCrossingRepository;
        /// <summary>
        /// Driver load and unload records, backing LoadUnloadRecords. The spelling is kept as is,
        /// and the vehicle counterpart is _vehicleLoadUnloadReporistory.
        /// </summary>
        private DriverLoadUnloadRepository _loadUnloadReporistory;
        private VehicleBorderCrossingRepository _vehicleBorderCrossingRepository;
        private VehicleLoadUnloadRepository _vehicleLoadUnloadReporistory;
        

        /// <summary>
        /// Both flags default to false, so new UnitOfWork(context) is the same call as passing
        /// false for each. The body is empty: the arguments go straight to UnitOfWorkBase, and no
        /// repository is created here. Construction therefore does the same work however many
        /// entity sets exist. What the two flags do is decided by the base class.
        /// </summary>
        public UnitOfWork(ITachoContext context, bool readOnly = false, bool persist = false) : base(context, readOnly, persist) { }

        /// <summary>
        /// Traced for this first property, the pattern is the same for all of them. On the first
        /// read, _drivers is null, so ?? evaluates its right side. That builds a DriverRepository
        /// over Context, assigns it to _drivers and yields it, because an assignment expression has
        /// the assigned value. On the second read, _drivers is not null and is returned as is, so
        /// no second repository is built. The result is never null, since new never yields null.
        /// </summary>
        public IRepository<DriverEntity> Drivers => _drivers ?? (_drivers = new DriverRepository(Context));

        /// <summary>
        /// The null test and the assignment must name the same field. If they named different
        /// fields, the tested field would stay null and every read would build a fresh repository,
        /// losing any state the previous one held.
        /// </summary>
        public IRepository<DriverPictureEntity> DriversPicture => _driverPictures ?? (_driverPictures = new DriverPictureRepository(Context));

        public IRepository<DriverDocumentEntity> DriverDocuments => _driverDocuments ?? (_driverDocuments = new DriverDocumentRepository(Context));

        public IRepository<DriverActivityEntity> DriverActivities => _driverActivities ?? (_driverActivities = new DriverActivityRepository(Context));

        /// <summary>
        /// Served by the field _driverDayRepository, even though the property itself is named
        /// DriverDays.
        /// </summary>
        public IRepository<DriverDayEntity> DriverDays => _driverDayRepository ?? (_driverDayRepository = new DriverDayRepository(Context));

        public IRepository<ViolationEntity> Violations => _violationRepository ?? (_violationRepository = new ViolationRepository(Context));

        public IRepository<EventEntity> Events => _eventRepository ?? (_eventRepository = new EventRepository(Context));

        /// <summary>
        /// The property name includes "Driver", matching its entity type, while the repository
        /// class and backing field omit it.
        /// </summary>
        public IRepository<UserModifiedDriverActivityEntity> UserModifiedDriverActivities => _userModifiedActivities ?? (_userModifiedActivities = new UserModifiedActivityRepository(Context));

        public IRepository<DriverAttestationEntity> DriverAttestations => _driverAttestationRepository ?? (_driverAttestationRepository = new DriverAttestationRepository(Context));

        public IRepository<DriverFranceDocumentEntity> DriverFranceDocuments => _driverFranceDocumentRepository ?? (_driverFranceDocumentRepository = new DriverFranceDocumentRepository(Context));

        public IRepository<UserModifiedOutOfScopeEntity> UserModifiedOutOfScopes => _userModifiedOutOfScopes ?? (_userModifiedOutOfScopes = new UserModifiedOutOfScopeRepository(Context));

        public IRepository<UserModifiedDriverPlaceEntity> UserModifiedDriverPlaces => _userModifiedDriverPlaces ?? (_userModifiedDriverPlaces = new UserModifiedDriverPlaceRepository(Context));

        public IRepository<DriverCardActivityEntity> DriverCardActivities => _driverCardActivities ?? (_driverCardActivities = new DriverCardActivityRepository(Context));

        public IRepository<DriverPlaceEntity> DriverPlaces => _driverPlaceRepository ?? (_driverPlaceRepository = new DriverPlaceRepository(Context));

        public IRepository<DriverOutOfScopeEntity> DriverOutOfScopes => _driverOutOfScopeRepository ?? (_driverOutOfScopeRepository = new DriverOutOfScopeRepository(Context));

        /// <summary>
        /// The property returns IRepository&lt;DriverContractEntity&gt;. The concrete class
        /// DriverContractsRepository stays hidden from callers.
        /// </summary>
        public IRepository<DriverContractEntity> DriversContracts => _driversContracts ?? (_driversContracts = new DriverContractsRepository(Context));

        public IRepository<DriverContractSnapshotEntity> DriversContractsSnapshot => _driversContractsSnapshot ?? (_driversContractsSnapshot = new DriverContractsSnapshotRepository(Context));

        public IRepository<DriverAdditionalRateEntity> DriverAdditionalRates => _driverAdditionalRateRepository ?? (_driverAdditionalRateRepository = new DriverAdditionalRateRepository(Context));

        public IRepository<DriverAdditionalRatesOptionEntity> DriverAdditionalRatesOptions => _driverAdditionalRateOptionsRepository ?? (_driverAdditionalRateOptionsRepository = new DriverAdditionalRateOptionsRepository(Context));

        public IRepository<DriverLumpSumRateEntity> DriverLumpSumRates => _driverLumpSumRepository ?? (_driverLumpSumRepository = new DriverLumpSumRatesRepository(Context));

        public IRepository<DriverLumpSumOptionEntity> DriverLumpSumOptions => _driverLumpSumOptionsRepository ?? (_driverLumpSumOptionsRepository = new DriverLumpSumOptionsRepository(Context));

        public IRepository<DriversGroupEntity> DriversGroups => _driversGroups ?? (_driversGroups = new DriversGroupRepository(Context));

        /// <summary>
        /// Returns the repository for the link entity that pairs groups with drivers. Group rows
        /// themselves come from DriversGroups.
        /// </summary>
        public IRepository<DriversGroupEntityDriverEntity> DriversGroupsWithDrivers => _groupsWithDriversRepository ?? (_groupsWithDriversRepository = new DriversGroupDriverRepository(Context));

        public IRepository<VehiclesGroupEntity> VehiclesGroups => _vehiclesGroups ?? (_vehiclesGroups = new VehiclesGroupRepository(Context));

        /// <summary>
        /// Returns the repository for the link entity that pairs vehicle groups with vehicles.
        /// Group rows themselves come from VehiclesGroups.
        /// </summary>
        public IRepository<VehiclesGroupEntityVehicleEntity> VehiclesGroupsWithVehicles => _groupsWithVehiclesRepository ?? (_groupsWithVehiclesRepository = new VehiclesGroupVehicleRepository(Context));

        public IRepository<ConfigurationEntity> ConfigurationEntries => _configurationEntries ?? (_configurationEntries = new ConfigurationRepository(Context));

        /// <summary>
        /// The property has the same name as the class it creates. Inside new
        /// GpsDataRepository(Context) the name still means the class, because object creation looks
        /// up only types. The same holds for every property below that is named after its
        /// repository class.
        /// </summary>
        public IRepository<GpsDataEntity> GpsDataRepository => _gpsDataRpository ?? (_gpsDataRpository = new GpsDataRepository(Context));

        /// <summary>
        /// Like the property above, it shares its name with the repository class it creates.
        /// </summary>
        public IRepository<TmsDataEntity> TmsDataRepository => _tmsDataRepository ?? (_tmsDataRepository = new TmsDataRepository(Context));

        public IRepository<RecentEntryEntity> RecentEntries => _recentEntries ?? (_recentEntries = new RecentEntryRepository(Context));

        /// <summary>
        /// Served by _companyEntries.
        /// </summary>
        public IRepository<CompanyEntity> Companies => _companyEntries ?? (_companyEntries = new CompanyRepository(Context));

        /// <summary>
        /// This property and the next two return dictionary repositories: countries, currencies and
        /// payment methods, each with its own cached field.
        /// </summary>
        public IRepository<CountryDictionaryEntity> CountriesEntries => _countryDictionariesEntries ?? (_countryDictionariesEntries = new CountryDictionaryRepository(Context));

        public IRepository<CurrencyDictionaryEntity> CurrencyEntries => _currencyDictionariesEntries ?? (_currencyDictionariesEntries = new CurrencyDictionaryRepository(Context));

        public IRepository<PaymentMethodDictionaryEntity> PaymentMethodEntries => _paymentMethodDictionariesEntries ?? (_paymentMethodDictionariesEntries = new PaymentMethodDictionaryRepository(Context));

        /// <summary>
        /// Served by _tripsEntries. Its related parts, invoices, loans, accommodations, items and
        /// allowances each have their own property and cache.
        /// </summary>
        public IRepository<TripEntity> Trips => _tripsEntries ?? (_tripsEntries = new TripRepository(Context));

        /// <summary>
        /// Despite the name, this returns exchange-rate rows (CurrencyExchangeRateEntity). The
        /// currency dictionary is served by CurrencyEntries instead.
        /// </summary>
        public IRepository<CurrencyExchangeRateEntity> Currencies => _currenciesEntries ?? (_currenciesEntries = new CurrencyRepository(Context));

        public IRepository<TripInvoicesEntity> TripInvoices => _tripInvoicesEntries ?? (_tripInvoicesEntries = new TripInvoicesRepository(Context));

        public IRepository<TripPartEntity> TripParts => _tripPartsEntries ?? (_tripPartsEntries = new TripPartRepository(Context));

        public IRepository<TripLoanEntity> TripLoans => _tripLoansEntries ?? (_tripLoansEntries = new TripLoanRepository(Context));

        public IRepository<TripAccommodationEntity> TripAccommodations => _tripAccommodationsEntries ?? (_tripAccommodationsEntries = new TripAccommodationRepository(Context));

        public IRepository<TripItemEntity> TripItems => _tripItemEntries ?? (_tripItemEntries = new TripItemRepository(Context));

        public IRepository<TripAllowanceEntity> TripAllowances => _tripAllowancesEntries ?? (_tripAllowancesEntries = new TripAllowanceRepository(Context));

        public IRepository<VehicleEntity> Vehicles => _vehicles ?? (_vehicles = new VehicleRepository(Context));

        public IRepository<VehicleActivityEntity> VehicleActivities => _vehicleActivities ?? (_vehicleActivities = new VehicleActivityRepository(Context));

        public IRepository<VehicleCardActivityEntity> VehicleCardActivities => _vehicleCardActivities ?? (_vehicleCardActivities = new VehicleCardActivityRepository(Context));

        public IRepository<VehiclePlaceEntity> VehiclePlaces => _vehiclePlaces ?? (_vehiclePlaces = new VehiclePlaceRepository(Context));

        /// <summary>
        /// Served by _vehicleOutOfScopeEntity, a field that holds the repository rather than an
        /// entity.
        /// </summary>
        public IRepository<VehicleOutOfScopeEntity> VehicleOutOfScopes => _vehicleOutOfScopeEntity ?? (_vehicleOutOfScopeEntity = new VehicleOutOfScopeRepository(Context));

        /// <summary>
        /// Served by _vehicleCalibrationDataEntity. The property name drops the "Data" that appears
        /// in the entity and repository type names.
        /// </summary>
        public IRepository<VehicleCalibrationDataEntity> VehicleCalibrations => _vehicleCalibrationDataEntity ?? (_vehicleCalibrationDataEntity = new VehicleCalibrationDataRepository(Context));

        public IRepository<UserDefinedColumnsEntity> UserDefinedColumns => _userDefinedColumnsRepository ?? (_userDefinedColumnsRepository = new UserDefinedColumnsRepository(Context));

        public IRepository<DriverCardEntity> DriverCards => _driverCards ?? (_driverCards = new DriverCardRepository(Context));

        public IRepository<DriverCardDownloadHistoryEntity> DriverCardDownloadHistory => _driverCardDownloadHistory ?? (_driverCardDownloadHistory = new DriverCardDownloadHistoryRepository(Context));

        public IRepository<CardFileEntity> CardFiles => _cardFiles ?? (_cardFiles = new CardFileRepository(Context));

        /// <summary>
        /// This property and the next expose the link entities that tie card files to driver cards
        /// and to vehicle identifications.
        /// </summary>
        public IRepository<CardFileToDriverCardEntity> CardFileToDriverCards => _cardFileToDriverCards ?? (_cardFileToDriverCards = new CardFileToDriverCardRepository(Context));

        public IRepository<CardFileToVehicleIdentificationEntity> CardFileToVehicleIdentifications => _cardFileToVehicleIdentifications ?? (_cardFileToVehicleIdentifications = new CardFileToVehicleIdentificationRepository(Context));

        public IRepository<VehicleIdentificationEntity> VehicleIdentifications => _vehicleIdentifications ?? (_vehicleIdentifications = new VehicleIdentificationRepository(Context));

        public IRepository<DeviceConfigurationEntity> DeviceConfigurations => _deviceConfigurations ?? (_deviceConfigurations = new DeviceConfigurationRepository(Context));

        public IRepository<AlertEntity> Alerts => _alerts ?? (_alerts = new AlertRepository(Context));

        public IRepository<ActiveDriverLogEntity> ActiveDriverLogs => _activeDriverLogs ?? (_activeDriverLogs = new ActiveDriverLogRepository(Context));

        /// <summary>
        /// This property and the next expose the link entities that tie alerts to driver cards and
        /// to vehicle identifications.
        /// </summary>
        public IRepository<AlertToDriverCardEntity> AlertToDriverCards => _alertToDriverCards ?? (_alertToDriverCards = new AlertToDriverCardRepository(Context));

        public IRepository<AlertToVehicleIdentificationEntity> AlertToVehicleIdentifications => _alertToVehicleIdentifications ?? (_alertToVehicleIdentifications = new AlertToVehicleIdentificationRepository(Context));

        public IRepository<TimesheetConfigurationEntity> TimesheetConfiguration => _timesheetConfiguration ?? (_timesheetConfiguration = new TimesheetConfigurationRepository(Context));

        /// <summary>
        /// Its name ends in "Repository" like the class it builds, so the type-only lookup rule
        /// noted above applies here.
        /// </summary>
        public IRepository<ActivityToEventMappingsConfigurationEntity> ActivityToEventMappingsConfigurationRepository => _activityToEventMappingsConfigurations ?? (_activityToEventMappingsConfigurations = new ActivityToEventMappingsConfigurationRepository(Context));

        /// <summary>
        /// The Timesheet properties from here on mostly end in "Repository", unlike many of the
        /// other properties. They still return the IRepository&lt;T&gt; interface, each backed by
        /// its own field.
        /// </summary>
        public IRepository<TimesheetEventEntity> TimesheetEventRepository => _timesheetEventRepository ?? (_timesheetEventRepository = new TimesheetEventRepository(Context));

        public IRepository<TimesheetEventValueEntity> TimesheetEventValueRepository => _timesheetEventValueRepository ?? (_timesheetEventValueRepository = new TimesheetEventValueRepository(Context));

        public IRepository<TimesheetEventReturnedOvertimeDetailsEntity> TimesheetEventReturnedOvertimeDetailsRepository => _timesheetEventReturnedOvertimeDetailsRepository ?? (_timesheetEventReturnedOvertimeDetailsRepository = new TimesheetEventReturnedOvertimeDetailsRepository(Context));

        public IRepository<TimesheetDaySettingsEntity> TimesheetDaySettingsRepository => _timesheetDaySettingsRepository ?? (_timesheetDaySettingsRepository = new TimesheetDaySettingsRepository(Context));

        public IRepository<TimesheetAmountsEntity> TimesheetAmountsRepository => _timesheetAmountsRepository ?? (_timesheetAmountsRepository = new TimesheetAmountsRepository(Context));

        public IRepository<TimesheetForeignCountryAmountsEntity> TimesheetForeignCountryAmountsRepository => _timesheetForeignCountryAmountsRepository ?? (_timesheetForeignCountryAmountsRepository = new TimesheetForeignCountryAmountsRepository(Context));

        /// <summary>
        /// This property and the next two serve three separate foreign-country parts of timesheet
        /// amounts: allowance, accommodation and component. Each has its own cache.
        /// </summary>
        public IRepository<TimesheetAmountsForeignCountryAllowancePartEntity> TimesheetAmountsForeignCountryAllowancePartRepository => _timesheetAmountsForeignCountryAllowanceParts ?? (_timesheetAmountsForeignCountryAllowanceParts = new TimesheetAmountsForeignCountryAllowancePartRepository(Context));

        public IRepository<TimesheetAmountsForeignCountryAccomodationPartEntity> TimesheetAmountsForeignCountryAccomodationPartRepository => _timesheetAmountsForeignCountryAccomodationParts ?? (_timesheetAmountsForeignCountryAccomodationParts = new TimesheetAmountsForeignCountryAccomodationPartRepository(Context));

        public IRepository<TimesheetAmountsForeignCountryComponentEntity> TimesheetAmountsForeignCountryComponentRepository => _timesheetAmountsForeignCountryComponents ?? (_timesheetAmountsForeignCountryComponents = new TimesheetAmountsForeignCountryComponentRepository(Context));

        /// <summary>
        /// Serves TimesheetAmountComponentEntity. Netto amount components come from
        /// TimesheetNettoAmountComponents instead, which has a separate field and repository.
        /// </summary>
        public IRepository<TimesheetAmountComponentEntity> TimesheetAmountsComponentRepository => _timesheetAmountsComponentRepository ?? (_timesheetAmountsComponentRepository = new TimesheetAmountsComponentRepository(Context));

        public IRepository<TimesheetEntity> TimesheetRepository => _timesheetRepository ?? (_timesheetRepository = new TimesheetRepository(Context));

        public IRepository<TimesheetPartEntity> TimesheetPartRepository => _timesheetPartRepository ?? (_timesheetPartRepository = new TimesheetPartRepository(Context));

        /// <summary>
        /// The settlement period configuration and its items come from two separate repositories,
        /// each created on first read.
        /// </summary>
        public IRepository<TimesheetSettlementPeriodConfigurationEntity> TimesheetSettlementPeriodConfigurationRepository => _timesheetSettlementPeriodConfiguration ?? (_timesheetSettlementPeriodConfiguration = new TimesheetSettlementPeriodConfigurationRepository(Context));

        public IRepository<TimesheetSettlementPeriodConfigurationItemEntity> TimesheetSettlementPeriodConfigurationItemRepository => _timesheetSettlementPeriodConfigurationItemRepository ?? (_timesheetSettlementPeriodConfigurationItemRepository = new TimesheetSettlementPeriodConfigurationItemRepository(Context));

        /// <summary>
        /// The minimal country rate configuration is split across this property and the next three:
        /// configurations, values, allowances and accommodations. The country additions come from
        /// MinimalCountryRateCountryAdditions further down.
        /// </summary>
        public IRepository<MinimalCountryRateConfigurationEntity> MinimalCountryRateConfigurations => _minimalCountryRateConfigurations ?? (_minimalCountryRateConfigurations = new MinimalCountryRateConfigurationRepository(Context));

        public IRepository<MinimalCountryRateConfigurationValuesEntity> MinimalCountryRateConfigurationValues => _minimalCountryRateConfigurationValues ?? (_minimalCountryRateConfigurationValues = new MinimalCountryRateConfigurationValueRepository(Context));

        public IRepository<MinimalCountryRateConfigurationAllowanceEntity> MinimalCountryRateConfigurationAllowances => _minimalCountryRateConfigurationAllowances ?? (_minimalCountryRateConfigurationAllowances = new MinimalCountryRateConfigurationAllowanceRepository(Context));

        public IRepository<MinimalCountryRateConfigurationAccomodationEntity> MinimalCountryRateConfigurationAccomodations => _minimalCountryRateConfigurationAccomodations ?? (_minimalCountryRateConfigurationAccomodations = new MinimalCountryRateConfigurationAccomodationsRepository(Context));

        public IRepository<VehiclesUsedEntity> VehiclesUsed => _vehiclesUsed ?? (_vehiclesUsed = new VehiclesUsedRepository(Context));

        /// <summary>
        /// Served by _vehiclesOdometerValues. The property drops the plural "Vehicles" and serves
        /// VehicleOdometerEntity.
        /// </summary>
        public IRepository<VehicleOdometerEntity> VehicleOdometerValues => _vehiclesOdometerValues ?? (_vehiclesOdometerValues = new VehiclesOdometerValuesRepository(Context));

        public IRepository<VehicleFaultEntity> VehicleFaults => _vehicleFaults ?? (_vehicleFaults = new VehicleFaultsRepository(Context));

        public IRepository<VehicleEventEntity> VehicleEvents => _vehicleEvents ?? (_vehicleEvents = new VehicleEventsRepository(Context));

        public IRepository<ScannedTachographChartsEntity> ScannedTachographCharts => _scannedTachographCharts ?? (_scannedTachographCharts = new ScannedTachographChartsRepository(Context));

        /// <summary>
        /// This property and the following tachograph-chart properties each build their own
        /// repository class over the same inherited Context.
        /// </summary>
        public IRepository<DriverTachographChartEntity> DriverTachographCharts => _driverTachographCharts ?? (_driverTachographCharts = new DriverTachographChartRepository(Context));

        public IRepository<TachographChartActivityEntity> TachographChartActivities => _tachographChartActivities ?? (_tachographChartActivities = new TachographChartActivityRepository(Context));

        public IRepository<HistoricalEntryEntity> HistoricalEntries => _historicalEntries ?? (_historicalEntries = new HistoricalEntryRepository(Context));

        /// <summary>
        /// Served by _tachographChartViolations, which holds a
        /// DriverTachographChartViolationsRepository. The property name leaves out "Driver".
        /// </summary>
        public IRepository<DriverTachographChartViolationsEntity> TachographChartViolations => _tachographChartViolations ?? (_tachographChartViolations = new DriverTachographChartViolationsRepository(Context));

        public IRepository<VehicleImportInfomationEntity> VehicleImportInformations => _vehicleImportInformations ?? (_vehicleImportInformations = new VehicleImportInfomationRepository(Context));

        public IRepository<ExportRecordEntity> ExportRecords => _exportRecords ?? (_exportRecords = new ExportRecordRepository(Context));

        public IRepository<DriverScheduleEntity> DriverSchedules => _driverSchedules ?? (_driverSchedules = new DriverScheduleRepository(Context));

        /// <summary>
        /// Day schedules have their own repository, separate from the day template schedules
        /// returned by DaysTemplateSchedule.
        /// </summary>
        public IRepository<DayScheduleEntity> DaySchedules => _daySchedules ?? (_daySchedules = new DayScheduleRepository(Context));

        public IRepository<OperationLogEntity> OperationLogs => _operationLogs ?? (_operationLogs = new OperationLogRepository(Context));

        public IRepository<TimesheetScheduleTemplateEntity> TimesheetScheduleTemplates => _timesheetScheduleTemplates ?? (_timesheetScheduleTemplates = new TimesheetScheduleTemplateRepository(Context));

        /// <summary>
        /// Served by _daysTemplateSchedule and built as a DayTemplateScheduleRepository.
        /// </summary>
        public IRepository<DayTemplateScheduleEntity> DaysTemplateSchedule => _daysTemplateSchedule ?? (_daysTemplateSchedule = new DayTemplateScheduleRepository(Context));

        public IRepository<TripCountriesConfigurationEntity> TripCountriesConfiguration => _tripCountriesConfiguration ?? (_tripCountriesConfiguration = new TripCountriesConfigurationRepository(Context));

        public IRepository<UserModifiedAdditionalRateEntity> UserModifiedAdditionalRates => _userModifiedAdditionalRates ?? (_userModifiedAdditionalRates = new UserModifiedAdditionalRatesRepository(Context));

        public IRepository<TachographChartDistancePointEntity> TachographChartDistancePoints => _tachographChartDistancePoints ?? (_tachographChartDistancePoints = new TachographChartDistancePointRepository(Context));
        /// <summary>
        /// Follows the same first-read creation and caching as the properties above, without a
        /// separating blank line.
        /// </summary>
        public IRepository<VehicleGnssPlaceRecordEntity> VehicleGnssPlaceRecords => _vehicleGnssPlaceRecords ?? (_vehicleGnssPlaceRecords = new VehicleGnssPlaceRecordRepository(Context));
        /// <summary>
        /// Trip invoice templates are cached apart from the trip invoices returned by TripInvoices.
        /// </summary>
        public IRepository<TripInvoiceTemplateEntity> TripInvoiceTemplates => _tripInvoiceTemplates ?? (_tripInvoiceTemplates = new TripInvoiceTemplateRepository(Context));
        /// <summary>
        /// Driver contract templates are cached apart from the contracts returned by
        /// DriversContracts.
        /// </summary>
        public IRepository<DriverContractTemplateEntity> DriverContractTemplates => _driverContractTemplates ?? (_driverContractTemplates = new DriverContractTemplateRepository(Context));

        /// <summary>
        /// Merged driver activities have their own repository, separate from DriverActivities.
        /// </summary>
        public IRepository<MergedDriverActivityEntity> MergedDriverActivities => _mergedDriverActivities ?? (_mergedDriverActivities = new MergedDriverActivityRepository(Context));

        public IRepository<ImportedFileEntity> ImportedFiles => _importedFileRepository ?? (_importedFileRepository = new ImportedFileRepository(Context));

        /// <summary>
        /// Imported file groups are cached apart from the imported files returned by ImportedFiles.
        /// </summary>
        public IRepository<ImportedFileGroupEntity> ImportedFileGroups => _importedFileGroupRepository ?? (_importedFileGroupRepository = new ImportedFileGroupRepository(Context));

        public IRepository<UserHolidayEntity> UserHolidays => _userHolidays ?? (_userHolidays = new UserHolidayRepository(Context));

        public IRepository<ForeignWorkDeclarationEntity> ForeignWorkDeclarations => _foreignWorkDeclarations ?? (_foreignWorkDeclarations = new ForeignWorkDeclarationRepository(Context));
        /// <summary>
        /// Served by _configurationCountryAdditions. It is the fifth minimal-country-rate
        /// repository, kept apart from the four above.
        /// </summary>
        public IRepository<MinimalCountryRateConfigurationCountryAdditionEntity> MinimalCountryRateCountryAdditions => _configurationCountryAdditions ?? (_configurationCountryAdditions = new MinimalCountryRateConfigurationCountryAdditionRepository(Context));

        /// <summary>
        /// This property and the next are served by _additionalBonuses and
        /// _additionalBonusDefaultRates respectively.
        /// </summary>
        public IRepository<TimesheetAdditionalBonusEntity> TimesheetAdditionalBonuses => _additionalBonuses ?? (_additionalBonuses = new TimesheetAdditionalBonusesRepository(Context));
        public IRepository<TimesheetAdditionalBonusDefaultRatesEntity> TimesheetAdditionalBonusDefaultRates => _additionalBonusDefaultRates ?? (_additionalBonusDefaultRates = new TimesheetAdditionalBonusDefaultRatesRepository(Context));

        public IRepository<DriverGnssPlaceRecordEntity> DriverGnssPlaceRecords => _driverGnssPlaceRecords ?? (_driverGnssPlaceRecords = new DriverGnssPlaceRecordRepository(Context));

        public IRepository<VehicleLockEntity> VehicleLocks => _vehicleLocks ?? (_vehicleLocks = new VehicleLockRepository(Context));

        /// <summary>
        /// Served by _databaseVersion. It is built and cached like every other repository.
        /// </summary>
        public IRepository<DatabaseVersionEntity> DatabaseVersion => _databaseVersion ?? (_databaseVersion = new DatabaseVersionRepository(Context));

        /// <summary>
        /// The France representative, the company director and the Holland representative come from
        /// three separate repositories, one per property.
        /// </summary>
        public IRepository<FranceRepresentativeEntity> FranceRepresentativeEntries => _franceRepresentativeRepository ?? (_franceRepresentativeRepository = new FranceRepresentativeRepository(Context));
        public IRepository<CompanyDirectorEntity> CompanyDirectorEntries => _companyDirectorRepository ?? (_companyDirectorRepository = new CompanyDirectorRepository(Context));
        public IRepository<HollandRepresentativeEntity> HollandRepresentativeEntries => _hollandRepresentativeRepository ?? (_hollandRepresentativeRepository = new HollandRepresentativeRepository(Context));

        public IRepository<DataAccessEventEntity> DataAccessEvents => _dataAccessEventRepository ?? (_dataAccessEventRepository = new DataAccessEventRepository(Context));

        /// <summary>
        /// Served by _violationsOutOfDateRepository and kept apart from the Violations repository.
        /// </summary>
        public IRepository<ViolationsOutOfDateEntity> ViolationsOutOfDates => _violationsOutOfDateRepository ?? (_violationsOutOfDateRepository = new ViolationsOutOfDateRepository(Context));

        public IRepository<DutyPeriodEntity> DutyPeriods => _dutyPeriodRepository ?? (_dutyPeriodRepository = new DutyPeriodRepository(Context));
        /// <summary>
        /// Served by _amountComponentRepository. Despite that field name, this is the netto
        /// component repository, not the one behind TimesheetAmountsComponentRepository.
        /// </summary>
        public IRepository<TimesheetNettoAmountComponentEntity> TimesheetNettoAmountComponents => _amountComponentRepository ?? (_amountComponentRepository = new TimesheetNettoAmountComponentRepository(Context));

        public IRepository<TimesheetLeavesConfigurationItemEntity> TimesheetLeavesConfigurationItems => _timesheetLeavesConfigurationItemRepository ?? (_timesheetLeavesConfigurationItemRepository = new TimesheetLeavesConfigurationItemRepository(Context));

        /// <summary>
        /// Returns the driver variant of load and unload records. Vehicle records come from
        /// VehicleLoadUnloadRecords.
        /// </summary>
        public IRepository<DriverLoadUnloadEntity> LoadUnloadRecords => _loadUnloadReporistory ?? (_loadUnloadReporistory = new DriverLoadUnloadRepository(Context));

        /// <summary>
        /// Returns the driver variant of border crossings, cached in _borderCrossingRepository.
        /// Vehicle crossings come from VehicleBorderCrossingRecords.
        /// </summary>
        public IRepository<DriverBorderCrossingEntity> BorderCrossingRecords => _borderCrossingRepository ?? (_borderCrossingRepository=new DriverBorderCrossingRepository(Context));

        /// <summary>
        /// The vehicle counterpart of LoadUnloadRecords, with its own field and repository class.
        /// </summary>
        public IRepository<VehicleLoadUnloadEntity> VehicleLoadUnloadRecords => _vehicleLoadUnloadReporistory ?? (_vehicleLoadUnloadReporistory = new VehicleLoadUnloadRepository(Context));

        /// <summary>
        /// The vehicle counterpart of BorderCrossingRecords, with its own field and repository
        /// class.
        /// </summary>
        public IRepository<VehicleBorderCrossingEntity> VehicleBorderCrossingRecords => _vehicleBorderCrossingRepository ?? (_vehicleBorderCrossingRepository = new VehicleBorderCrossingRepository(Context));
    }
}
