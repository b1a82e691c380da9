/*
 * Entity Framework 6 context for a SQL Server database: it opens with change tracking and proxies
 * on, lazy loading and save-time validation off and a 180-second command timeout, and
 * OnModelCreating maps table names, keys, column types, decimal precisions and relationships for
 * the entity classes. Callers read and write through it, may switch tracking off with SetTracking,
 * and need it back on by the time the context is disposed. SaveChanges stamps CreatedBy and
 * ModifiedBy from the logged-user context on added and modified audited entities, then writes, and
 * reports EF concurrency failures as UpdateConcurrencyException. At most one transaction adapter
 * is held in _transaction, created by the Transaction getter or InitTransaction and disposed with
 * the context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using ObvoRa.DataAccess.Entities;
using System.Data.Entity.ModelConfiguration.Conventions;
using ObvoRa.DataAccess.Exceptions;

namespace ObvoRa.DataAccess.Implementation
{
    /// <summary>
    /// Tells EF6 to take its code-based configuration for this context type from
    /// DbContextConfiguration; EF reads the attribute from the type, so every TachoContext instance
    /// shares that configuration.
    /// </summary>
    [DbConfigurationType(typeof (DbContextConfiguration))]
    public class TachoContext : DbContext, ITachoContext
    {
        /// <summary>
        /// The tracking state the constructor applies and Dispose requires at the end. Being a
        /// public const, its value is compiled into any caller that reads it, so changing it also
        /// means rebuilding those callers.
        /// </summary>
        public const bool UseTracking = true;
        /// <summary>
        /// May be null; SaveChanges then stamps no CreatedBy or ModifiedBy values and
        /// GetLoggedUserContext returns null.
        /// </summary>
        private readonly ILoggedUserContext _loggedUserContext;
        /// <summary>
        /// Null until the Transaction getter or InitTransaction begins a database transaction;
        /// IsTransactionInitialized tests it and Dispose disposes it when set.
        /// </summary>
        private ITransactionAdapter _transaction;

        /// <summary>
        /// connectionString goes straight to the EF6 DbContext base constructor, which accepts
        /// either a connection string or a name for one. The settings below belong to this instance
        /// and are applied again on each construction.
        /// </summary>
        public TachoContext(string connectionString, ILoggedUserContext loggedUserContext)
            : base(connectionString)
        {
            _loggedUserContext = loggedUserContext;
            // Starts every context in the state Dispose checks for, with automatic change
            // detection and proxy creation both on.
            SetTracking(UseTracking);
            // With lazy loading off, navigation properties are filled only when a query loads
            // them, for example with Include, or when the related rows are already tracked;
            // reading a navigation property never triggers a database call.
            Configuration.LazyLoadingEnabled = false;
            // SaveChanges skips EF's data-annotation and IValidatableObject checks, so invalid
            // values are caught, if at all, by the database itself.
            Configuration.ValidateOnSaveEnabled = false;
            // Seconds allowed per command: 180 gives each query three minutes, against the
            // 30-second ADO.NET default.
            Database.CommandTimeout = 180;
        }

        /// <summary>
        /// Switches automatic change detection and proxy creation together. With false, EF no
        /// longer runs DetectChanges on calls such as Add, Find, Entry or ChangeTracker.Entries,
        /// and entities are materialized as plain class instances; SaveChanges below still detects
        /// changes itself. The caller must pass true again before the context is disposed.
        /// </summary>
        public void SetTracking(bool trackingEnabled)
        {
            Configuration.AutoDetectChangesEnabled = trackingEnabled;
            Configuration.ProxyCreationEnabled = trackingEnabled;
        }

        /// <summary>
        /// Returns this same instance, so code that holds only the interface can reach DbContext
        /// members such as Configuration and Database; Dispose reads the tracking flag through it.
        /// </summary>
        public DbContext DbContext
        {
            get { return this; }
        }

        public ITransactionAdapter Transaction
        {
            // The first read begins a transaction on this context's database and caches it; later
            // reads return that same adapter, so every caller of this context works in one
            // transaction until disposal.
            get { return _transaction ?? (_transaction = new TransactionAdapter(Database.BeginTransaction())); }
        }

        public bool IsTransactionInitialized()
        {
            // Answers without the side effect of reading Transaction, which would begin a
            // transaction just to be asked.
            return (_transaction != null);
        }

        public void InitTransaction()
        {
            // Begins the transaction at call time and stores it where the Transaction getter will
            // return it on later reads.
            _transaction = new TransactionAdapter(Database.BeginTransaction());
        }

        public DateTime GetDatabaseTime()
        {
            // GETDATE() is evaluated by SQL Server, so the value is the database host's local
            // clock rather than this machine's; First() runs the query and takes its single row.
            DateTime result = Database.SqlQuery<DateTime>("SELECT GETDATE()").AsEnumerable().First();
            return result;
        }

        public override int SaveChanges()
        {
            try
            {
                // Needed because tracking may have been switched off with SetTracking(false):
                // base.SaveChanges only detects changes itself when auto-detection is on, and
                // edited entities EF has not yet noticed would still read as Unchanged, getting
                // neither stamped nor written.
                ChangeTracker.DetectChanges();

                // Walks every tracked entry, unchanged and deleted ones included; only Added and
                // Modified entries of audited types are altered.
                foreach (var entry in ChangeTracker.Entries())
                {
                    // An entry is audited when its entity is an EntityDefaultFields; the by-name
                    // Property lookups below require each such entity to map string properties
                    // called ModifiedBy and CreatedBy.
                    if ((_loggedUserContext != null) && (entry.Entity is EntityDefaultFields))
                    {
                        // New rows get the current login in ModifiedBy. CreatedBy keeps whatever
                        // the caller put there, and gets the current login when left empty.
                        if (entry.State == EntityState.Added)
                        {
                            entry.Property("ModifiedBy").CurrentValue = _loggedUserContext.GetLoggedUserLogin();
                            entry.Property("CreatedBy").IsModified = false;
                            // Null and an empty string both count as unset. Example: a new row
                            // with CreatedBy "" gets the login, one created with CreatedBy
                            // "import" keeps "import", and both get the login in ModifiedBy.
                            if (string.IsNullOrEmpty((string)entry.Property("CreatedBy").CurrentValue))
                                entry.Property("CreatedBy").CurrentValue = _loggedUserContext.GetLoggedUserLogin();
                        }

                        // On update, ModifiedBy gets the current login and CreatedBy keeps the
                        // original creator.
                        if (entry.State == EntityState.Modified)
                        {
                            // ModifiedBy is overwritten even when the caller set it explicitly.
                            entry.Property("ModifiedBy").CurrentValue = _loggedUserContext.GetLoggedUserLogin();
                            // Clearing IsModified drops CreatedBy from the UPDATE statement, so
                            // even a changed in-memory value is not written.
                            entry.Property("CreatedBy").IsModified = false;
                        }
                    }
                }

                // Returns the number of entries the base wrote; the values stamped above go out in
                // those same statements.
                return base.SaveChanges();
            }
            catch (DbUpdateConcurrencyException)
            {
                // EF raises DbUpdateConcurrencyException when an UPDATE or DELETE affects a
                // different number of rows than expected, such as zero for a row already deleted
                // elsewhere. Callers catch UpdateConcurrencyException instead; all other
                // exceptions pass through unchanged.
                throw new UpdateConcurrencyException();
            }
        }

        public ILoggedUserContext GetLoggedUserContext()
        {
            // Returns the object given to the constructor, null included.
            return _loggedUserContext;
        }

        /// <summary>
        /// Sets the timeout, in seconds, that the underlying ObjectContext uses for commands from
        /// this point on.
        /// </summary>
        public void SetCommandTimeOut(int timeout)
        {
            ((IObjectContextAdapter)this).ObjectContext.CommandTimeout = timeout;
        }

        /// <summary>
        /// The tracking check runs first. A context left with tracking off throws here, after the
        /// transaction and the base context are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Because of the try/finally, a context left with tracking off still gets its
            // transaction and base disposed, yet the exception then leaves Dispose, so a using
            // block around such a context ends by throwing. The check runs whatever the disposing
            // argument is.
            try
            {
                // Only AutoDetectChangesEnabled is compared; ProxyCreationEnabled is not, so a
                // context with auto-detection restored but proxies still off passes.
                if (DbContext.Configuration.AutoDetectChangesEnabled != UseTracking)
                {
                    throw new Exception("Database configuration error.");
                }
            }
            finally
            {
                // Reads the field rather than the Transaction property, so disposing a context
                // that never used a transaction does not begin one just to dispose it.
                if (_transaction != null)
                {
                    _transaction.Dispose();
                }

                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// EF6 calls this once to build the model, caches it for the context type and reuses it for
        /// later instances, so changes here take effect at the next application start. With the two
        /// cascade conventions removed, required relationships EF discovers by itself no longer
        /// cascade deletes; cascades here are switched on per relationship with
        /// WillCascadeOnDelete(true).
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
            modelBuilder.Conventions.Remove<ManyToManyCascadeDeleteConvention>();

            ForceTypes(modelBuilder);
            ForceTablesName(modelBuilder);
            SetPrimaryKeys(modelBuilder);
            ForceForeignKeys(modelBuilder);
        }

        /// <summary>
        /// Overrides EF's default SQL Server column types. DateTime maps to datetime2, which holds
        /// dates from year 1 as DateTime does, whereas datetime starts at 1753, so
        /// DateTime.MinValue could not be stored as datetime. The two data properties get the image
        /// type in place of EF's default varbinary(max).
        /// </summary>
        private void ForceTypes(DbModelBuilder modelBuilder)
        {
            modelBuilder.Properties<DateTime>()
                .Configure(c => c.HasColumnType("datetime2"));
            modelBuilder.Entity<DriverDocumentEntity>()
                .Property(x => x.DocumentData)
                .HasColumnType("image");
            modelBuilder.Entity<DriverPictureEntity>()
                .Property(x => x.PictureData)
                .HasColumnType("image");
        }

        /// <summary>
        /// Fixes the two group-membership link tables to their class names, so EF's pluralizing
        /// table-name convention cannot rename them, for example to
        /// DriversGroupEntityDriverEntities.
        /// </summary>
        private void ForceTablesName(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<DriversGroupEntityDriverEntity>()
                .ToTable("DriversGroupEntityDriverEntity");
            modelBuilder.Entity<VehiclesGroupEntityVehicleEntity>()
                .ToTable("VehiclesGroupEntityVehicleEntity");
        }


        /// <summary>
        /// Names the key property of each entity. A few one-to-one dependents are keyed by their
        /// principal's id rather than their own, matching the WithRequiredPrincipal mappings in
        /// ForceForeignKeys, where the dependent's primary key doubles as its foreign key. The
        /// decimal precisions of rate and exchange-rate columns are also set here.
        /// </summary>
        private void SetPrimaryKeys(DbModelBuilder modelBuilder)
        {
            // A membership row is identified by group id plus driver id, so a driver can belong to
            // a given group only once; the vehicle link below works the same way. Key column order
            // follows the order in the anonymous type.
            modelBuilder.Entity<DriversGroupEntityDriverEntity>()
                .HasKey(entity => new {entity.DriversGroupEntityId, entity.DriverEntityId});
            modelBuilder.Entity<VehiclesGroupEntityVehicleEntity>()
                .HasKey(entity => new { entity.VehiclesGroupEntityId, entity.VehicleEntityId });

            modelBuilder.Entity<DriverDocumentEntity>().HasKey(entity => entity.DriverDocumentEntityId);
            modelBuilder.Entity<DriverEntity>().HasKey(entity => entity.DriverEntityId);
            modelBuilder.Entity<DriverDayEntity>().HasKey(entity => entity.DriverDayEntityId);
            modelBuilder.Entity<ViolationEntity>().HasKey(entity => entity.ViolationEntityId);
            modelBuilder.Entity<EventEntity>().HasKey(entity => entity.EventEntityId);
            modelBuilder.Entity<DriverContractEntity>().HasKey(entity => entity.DriverContractEntityId);
            // Keyed by TimesheetAmountsEntityId because of the shared-key one-to-one set on
            // TimesheetAmountsEntity.DriverContractSnapshotEntity: the snapshot for amounts row 42
            // is itself row 42.
            modelBuilder.Entity<DriverContractSnapshotEntity>().HasKey(entity => entity.TimesheetAmountsEntityId);
            modelBuilder.Entity<DriversGroupEntity>().HasKey(entity => entity.DriversGroupEntityId);
            modelBuilder.Entity<VehiclesGroupEntity>().HasKey(entity => entity.VehiclesGroupEntityId);
            modelBuilder.Entity<ConfigurationEntity>().HasKey(entity => entity.ConfigurationEntityId);
            modelBuilder.Entity<GpsDataEntity>().HasKey(entity => entity.GpsDataEntityId);
            modelBuilder.Entity<TmsDataEntity>().HasKey(entity => entity.TmsDataEntityId);
            modelBuilder.Entity<RecentEntryEntity>().HasKey(entity => entity.RecentEntryEntityId);
            modelBuilder.Entity<CompanyEntity>().HasKey(entity => entity.CompanyEntityId);
            modelBuilder.Entity<CurrencyExchangeRateEntity>().HasKey(entity => entity.CurrencyExchangeRateEntityId);
            modelBuilder.Entity<TripEntity>().HasKey(entity => entity.TripEntityId);
            modelBuilder.Entity<TripAllowanceEntity>().HasKey(entity => entity.TripAllowanceEntityId);
            modelBuilder.Entity<TripPartEntity>().HasKey(entity => entity.TripPartEntityId);

            modelBuilder.Entity<UserModifiedDriverActivityEntity>().HasKey(entity => entity.UserModifiedDriverActivityEntityId);
            modelBuilder.Entity<DriverAttestationEntity>().HasKey(entity => entity.DriverAttestationEntityId);
            modelBuilder.Entity<DriverFranceDocumentEntity>().HasKey(entity => entity.DriverFranceDocumentEntityId);
            modelBuilder.Entity<UserModifiedOutOfScopeEntity>().HasKey(entity => entity.UserModifiedOutOfScopeEntityId);
            modelBuilder.Entity<UserModifiedDriverPlaceEntity>().HasKey(entity => entity.UserModifiedDriverPlaceEntityId);

            modelBuilder.Entity<UserDefinedColumnsEntity>().HasKey(entity => entity.UserDefinedColumnsEntityId);
            modelBuilder.Entity<DriverCardEntity>().HasKey(entity => entity.DriverCardEntityId);
            modelBuilder.Entity<DriverActivityEntity>().HasKey(entity => entity.DriverActivityEntityId);
            modelBuilder.Entity<DriverCardActivityEntity>().HasKey(entity => entity.DriverCardActivityEntityId);
            modelBuilder.Entity<DriverOutOfScopeEntity>().HasKey(entity => entity.DriverOutOfScopeEntityId);
            modelBuilder.Entity<DeviceConfigurationEntity>().HasKey(entity => entity.DeviceConfigurationEntityId);

            modelBuilder.Entity<AlertEntity>().HasKey(entity => entity.AlertEntityId);
            modelBuilder.Entity<TimesheetConfigurationEntity>().HasKey(entity => entity.TimesheetConfigurationEntityId);
            modelBuilder.Entity<AlertToDriverCardEntity>().HasKey(entity => entity.AlertToDriverCardEntityId);
            modelBuilder.Entity<AlertToVehicleIdentificationEntity>().HasKey(entity => entity.AlertToVehicleIdentificationEntityId);

            modelBuilder.Entity<TimesheetEventValueEntity>().HasKey(entity => entity.TimesheetEventValueEntityId);
            
            modelBuilder.Entity<TimesheetDaySettingsEntity>().HasKey(entity => entity.TimesheetDaySettingsEntityId);
            modelBuilder.Entity<TimesheetAmountsEntity>().HasKey(entity => entity.TimesheetAmountsEntityId);
            modelBuilder.Entity<TimesheetAmountComponentEntity>().HasKey(entity => entity.TimesheetAmountComponentEntityId);
            modelBuilder.Entity<TimesheetAmountRateEntity>().HasKey(entity => entity.TimesheetAmountRateEntityId);
            modelBuilder.Entity<TimesheetMonthPaymentRateEntity>().HasKey(entity => entity.TimesheetMonthPaymentRateEntityId);
            modelBuilder.Entity<TimesheetHourRateEntity>().HasKey(entity => entity.TimesheetHourRateEntityId);
            // The same shared key as the snapshot: the minimal amount of amounts row 42 has key
            // 42, per the MinimalAmount mapping in ForceForeignKeys.
            modelBuilder.Entity<TimesheetMinimalAmountEntity>().HasKey(entity => entity.TimesheetAmountsEntityId);
            modelBuilder.Entity<TimesheetMinimalAmountForWorkingHoursEntity>().HasKey(entity => entity.TimesheetMinimalAmountForWorkingHoursEntityId);
            modelBuilder.Entity<TimesheetEntity>().HasKey(entity => entity.TimesheetEntityId);
            modelBuilder.Entity<TimesheetPartEntity>().HasKey(entity => entity.TimesheetPartEntityId);
            
            modelBuilder.Entity<CardFileEntity>().HasKey(entity => entity.CardFileEntityId);
            modelBuilder.Entity<CardFileToDriverCardEntity>().HasKey(entity => entity.CardFileToDriverCardEntityId);
            modelBuilder.Entity<CardFileToVehicleIdentificationEntity>().HasKey(entity => entity.CardFileToVehicleIdentificationEntityId);
            modelBuilder.Entity<VehicleEntity>().HasKey(entity => entity.VehicleEntityId);
            modelBuilder.Entity<VehicleSourceDriverActivityEntity>().HasKey(entity => entity.VehicleSourceDriverActivityEntityId);

            modelBuilder.Entity<MinimalCountryRateConfigurationEntity>().HasKey(entity => entity.MinimalCountryRateConfigurationEntityId);
            modelBuilder.Entity<TimesheetSettlementPeriodConfigurationEntity>().HasKey(entity => entity.TimesheetSettlementPeriodConfigurationEntityId);
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>().HasKey(entity => entity.TimesheetForeignCountryAmountsEntityId);
            // decimal(18,12) keeps 12 digits after the point and 6 before, so rates up to
            // 999999.999999999999 fit and 1000000 does not; the exchange-rate columns set below
            // use the same precision.
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>().Property(x => x.CountryCurrencyExchangeRate).HasPrecision(18, 12);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAllowancePartEntity>().Property(x => x.PeriodRatio).HasPrecision(18, 12);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAllowancePartEntity>().Property(x => x.CountryCurrencyExchangeRate).HasPrecision(18, 12);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAccomodationPartEntity>().Property(x => x.CountryCurrencyExchangeRate).HasPrecision(18, 12);
            modelBuilder.Entity<TripInvoicesEntity>().Property(x => x.ExchangeRate).HasPrecision(18, 12);
            modelBuilder.Entity<TripLoanEntity>().Property(x => x.ExchangeRate).HasPrecision(18, 12);
            modelBuilder.Entity<TripAccommodationEntity>().Property(x => x.ExchangeRate).HasPrecision(18, 12);
            modelBuilder.Entity<TripPartEntity>().Property(x => x.ExchangeRate).HasPrecision(18, 12);
            
            modelBuilder.Entity<VehiclesUsedEntity>().HasKey(entity => entity.VehiclesUsedEntityId);
            modelBuilder.Entity<VehicleOdometerEntity>().HasKey(entity => entity.VehicleOdometerEntityId);
            modelBuilder.Entity<VehicleFaultEntity>().HasKey(entity => entity.VehicleFaultEntityId);
            modelBuilder.Entity<VehicleEventEntity>().HasKey(entity => entity.VehicleEventEntityId);
            // decimal(18,4) keeps 4 digits after the point and 14 before, so a rate of 12.34567 is
            // stored with only four fractional digits.
            modelBuilder.Entity<MinimalCountryRateConfigurationValuesEntity>().Property(entity => entity.RateValue).HasPrecision(18, 4);
            modelBuilder.Entity<TimesheetAmountsForeignCountryComponentEntity>().Property(entity => entity.RateValue).HasPrecision(18, 4);
            
            modelBuilder.Entity<CurrencyExchangeRateEntity>().Property(x => x.CurrencyRate).HasPrecision(18, 12);

            modelBuilder.Entity<ScannedTachographChartsEntity>().HasKey(entity => entity.ScannedTachographChartsEntityId);
            modelBuilder.Entity<DriverTachographChartEntity>().HasKey(entity => entity.DriverTachographChartEntityId);
            modelBuilder.Entity<TachographChartActivityEntity>().HasKey(entity => entity.TachographChartActivityEntityId);

            modelBuilder.Entity<TraceEntity>().HasKey(entity => entity.TraceEntityId);

            modelBuilder.Entity<PropertyEntity>().HasKey(entity => entity.PropertyEntityId);
            modelBuilder.Entity<TimesheetEventPostponedOvertimeEntity>().HasKey(entity => entity.TimesheetEventPostponedOvertimeEntityId);
            modelBuilder.Entity<HistoricalEntryEntity>().HasKey(entity => entity.HistoricalEntryEntityId);
            modelBuilder.Entity<DriverTachographChartViolationsEntity>().HasKey(entity => entity.DriverTachographChartViolationsEntityId);
            // decimal(18,6) for this rate column: 12 integer digits and 6 fractional, between the
            // 4 and 12 used for the other rate columns.
            modelBuilder.Entity<TimesheetAmountRateEntity>().Property(entity => entity.RateValue).HasPrecision(18, 6);
            modelBuilder.Entity<TripPartRateEntity>().HasKey(entity => entity.TripPartRateEntityId);
            modelBuilder.Entity<VehicleImportInfomationEntity>().HasKey(entity => entity.VehicleImportInfomationEntityId);
            modelBuilder.Entity<ExportRecordEntity>().HasKey(entity => entity.ExportRecordEntityId);

            modelBuilder.Entity<DriverScheduleEntity>().HasKey(entity => entity.DriverScheduleEntityId);
            modelBuilder.Entity<OperationLogEntity>().HasKey(entity => entity.OperationLogEntityId);
            modelBuilder.Entity<TimesheetScheduleTemplateEntity>().HasKey(entity => entity.TimesheetScheduleTemplateEntityId);
            modelBuilder.Entity<DayTemplateScheduleEntity>().HasKey(entity => entity.DayTemplateScheduleEntityId);
            modelBuilder.Entity<TripCountriesConfigurationEntity>().HasKey(entity => entity.TripCountriesConfigurationEntityId);

            modelBuilder.Entity<UserModifiedAdditionalRateEntity>().HasKey(entity => entity.UserModifiedAdditionalRateEntityId);
            modelBuilder.Entity<TachographChartDistancePointEntity>().HasKey(entity => entity.TachographChartDistancePointEntityId);

            modelBuilder.Entity<VehicleGnssPlaceRecordEntity>().HasKey(entity => entity.VehicleGnssPlaceRecordEntityId);
            modelBuilder.Entity<TripInvoiceTemplateEntity>().HasKey(entity => entity.TripInvoiceTemplateEntityId);
            modelBuilder.Entity<DriverContractTemplateEntity>().HasKey(entity => entity.DriverContractTemplateEntityId);
            modelBuilder.Entity<MergedDriverActivityEntity>().HasKey(entity => entity.MergedDriverActivityEntityId);
            modelBuilder.Entity<ImportedFileEntity>().HasKey(entity => entity.ImportedFileEntityId);
            modelBuilder.Entity<ImportedFileGroupEntity>().HasKey(entity => entity.ImportedFileGroupEntityId);
            modelBuilder.Entity<DriverPictureEntity>().HasKey(entity => entity.DriverPictureEntityId);
            modelBuilder.Entity<UserHolidayEntity>().HasKey(entity => entity.UserHolidayEntityId);
            modelBuilder.Entity<ForeignWorkDeclarationEntity>().HasKey(entity => entity.ForeignWorkDeclarationEntityId);
            modelBuilder.Entity<MinimalCountryRateConfigurationCountryAdditionEntity>().HasKey(entity => entity.MinimalCountryRateConfigurationCountryAdditionEntityId);
            modelBuilder.Entity<TimesheetAdditionalBonusEntity>().HasKey(entity => entity.TimesheetAdditionalBonusEntityId);
            modelBuilder.Entity<TimesheetAdditionalBonusDefaultRatesEntity>().HasKey(entity => entity.TimesheetAdditionalBonusDefaultRatesEntityId);
            modelBuilder.Entity<DriverGnssPlaceRecordEntity>().HasKey(entity => entity.DriverGnssPlaceRecordEntityId);
            modelBuilder.Entity<VehicleLockEntity>().HasKey(entity => entity.VehicleLockEntityId);
            modelBuilder.Entity<DatabaseVersionEntity>().HasKey(entity => entity.DatabaseVersionEntityId);
            modelBuilder.Entity<FranceRepresentativeEntity>().HasKey(entity => entity.FranceRepresentativeEntityId);
            modelBuilder.Entity<CompanyDirectorEntity>().HasKey(entity => entity.CompanyDirectorEntityId);
            modelBuilder.Entity<DataAccessEventEntity>().HasKey(x => x.DataAccessEventEntityId);
            modelBuilder.Entity<ViolationsOutOfDateEntity>().HasKey(entity => entity.ViolationsOutOfDateEntityId);
            modelBuilder.Entity<WorkTimePeriodEntity>().HasKey(entity => entity.WorkTimePeriodEntityId);
            modelBuilder.Entity<DutyPeriodEntity>().HasKey(entity => entity.DutyPeriodEntityId);
            // Keyed by TimesheetPartEntityId: the netto component shares its timesheet part's key
            // through the one-to-one set on TimesheetPartEntity.TimesheetNettoAmountComponent.
            modelBuilder.Entity<TimesheetNettoAmountComponentEntity>().HasKey(x => x.TimesheetPartEntityId);
            modelBuilder.Entity<ActiveDriverLogEntity>().HasKey(x => x.ActiveDriverLogEntityId);
            modelBuilder.Entity<TimesheetLeavesConfigurationItemEntity>().HasKey(entity => entity.TimesheetLeavesConfigurationItemEntityId);
            modelBuilder.Entity<VehicleLoadUnloadEntity>().HasKey(entity => entity.VehicleLoadUnloadEntityId);
            modelBuilder.Entity<VehicleBorderCrossingEntity>().HasKey(entity => entity.VehicleBorderCrossingRecordEntityId);
            modelBuilder.Entity<DriverLoadUnloadEntity>().HasKey(entity => entity.DriverLoadUnloadEntityId);
            modelBuilder.Entity<DriverBorderCrossingEntity>().HasKey(entity => entity.DriverBorderCrossingRecordEntityId);
        }
       

        /// <summary>
        /// Most calls map a reference to a lookup row with WithMany() and no inverse collection,
        /// name its foreign-key property and turn cascading off, so the database refuses to delete
        /// a lookup row while any row points at it. HasRequired makes the key non-nullable and
        /// HasOptional nullable. Parent-to-child collections and the one-to-one timesheet parts
        /// mostly cascade, so deleting the parent row deletes them in the database.
        /// </summary>
        private void ForceForeignKeys(DbModelBuilder modelBuilder)
        {
            //Trip
            modelBuilder.Entity<TripItemEntity>()
                .HasOptional(item => item.DestinationCountry)
                .WithMany()
                .HasForeignKey(item => item.DestinationCountryId)
                .WillCascadeOnDelete(false);

            // VehicleId is nullable, so a trip item without a vehicle is saved with null.
            modelBuilder.Entity<TripItemEntity>()
                .HasOptional(item => item.Vehicle)
                .WithMany()
                .HasForeignKey(item => item.VehicleId)
                .WillCascadeOnDelete(false);

            // Every exchange-rate row needs an existing currency row, and a currency with rates
            // cannot be deleted.
            modelBuilder.Entity<CurrencyExchangeRateEntity>()
                .HasRequired(item => item.Currency)
                .WithMany()
                .HasForeignKey(item => item.CurrencyId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripAllowanceEntity>()
                .HasRequired(item => item.Country)
                .WithMany()
                .HasForeignKey(item => item.CountryId)
                .WillCascadeOnDelete(false);

            // TripAllowanceEntity references a country and four currencies; three of the
            // currencies are required, and only AllowanceSanitarityCurrency is optional.
            modelBuilder.Entity<TripAllowanceEntity>()
                .HasRequired(item => item.AllowanceCurrency)
                .WithMany()
                .HasForeignKey(item => item.AllowanceCurrencyId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripAllowanceEntity>()
                .HasRequired(item => item.AllowanceAccomodationCurrency)
                .WithMany()
                .HasForeignKey(item => item.AllowanceAccomodationCurrencyId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripAllowanceEntity>()
                .HasRequired(item => item.AllowanceHotelLimitationCurrency)
                .WithMany()
                .HasForeignKey(item => item.AllowanceHotelLimitationCurrencyId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripAllowanceEntity>()
                .HasOptional(item => item.AllowanceSanitarityCurrency)
                .WithMany()
                .HasForeignKey(item => item.AllowanceSanitarityCurrencyId)
                .WillCascadeOnDelete(false);

            // Invoices and invoice templates carry the same two required lookups, currency and
            // payment method.
            modelBuilder.Entity<TripInvoicesEntity>()
                .HasRequired(item => item.Currency)
                .WithMany()
                .HasForeignKey(item => item.CurrencyId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripInvoicesEntity>()
                .HasRequired(item => item.PaymentMethod)
                .WithMany()
                .HasForeignKey(item => item.PaymentMethodId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripInvoiceTemplateEntity>()
                .HasRequired(item => item.Currency)
                .WithMany()
                .HasForeignKey(item => item.CurrencyId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripInvoiceTemplateEntity>()
                .HasRequired(item => item.PaymentMethod)
                .WithMany()
                .HasForeignKey(item => item.PaymentMethodId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripAccommodationEntity>()
                .HasRequired(item => item.Country)
                .WithMany()
                .HasForeignKey(item => item.CountryId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripAccommodationEntity>()
                .HasRequired(item => item.Currency)
                .WithMany()
                .HasForeignKey(item => item.CurrencyId)
                .WillCascadeOnDelete(false);

            // A trip part needs a country, while AmountCurrencyId may be null.
            modelBuilder.Entity<TripPartEntity>()
                .HasRequired(item => item.Country)
                .WithMany()
                .HasForeignKey(item => item.CountryId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripPartEntity>()
                .HasOptional(item => item.AmountCurrency)
                .WithMany()
                .HasForeignKey(item => item.AmountCurrencyId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TripLoanEntity>()
                .HasRequired(item => item.Currency)
                .WithMany()
                .HasForeignKey(item => item.CurrencyId)
                .WillCascadeOnDelete(false);

            // Every country row must reference a currency, so a currency used by any country
            // cannot be deleted.
            modelBuilder.Entity<CountryDictionaryEntity>()
                .HasRequired(item => item.Currency)
                .WithMany()
                .HasForeignKey(item => item.CurrencyId)
                .WillCascadeOnDelete(false);

            // The trip's key property is DestinationCountryEntityId, unlike the
            // DestinationCountryId used by TripItemEntity.
            modelBuilder.Entity<TripEntity>()
                .HasOptional(item => item.DestinationCountry)
                .WithMany()
                .HasForeignKey(item => item.DestinationCountryEntityId)
                .WillCascadeOnDelete(false);

            // Self-reference: a contract whose ParentContractId is set is an annex of that
            // contract and appears in its Annexes, while null marks a top-level contract. Without
            // cascade, the database refuses to delete a contract while annex rows still point at
            // it.
            modelBuilder.Entity<DriverContractEntity>()
                .HasOptional(item => item.ParentContract)
                .WithMany(item => item.Annexes)
                .HasForeignKey(item => item.ParentContractId)
                .WillCascadeOnDelete(false);

            // Deleting a timesheet event row deletes its Values, returned and postponed overtime,
            // country visits and free-day rows. Only Values has a mapped foreign-key property; the
            // other four use independent associations whose key columns EF names itself.
            modelBuilder.Entity<TimesheetEventEntity>()
                .HasMany(item => item.Values)
                .WithRequired(item => item.TimesheetEventEntity)
                .HasForeignKey(item => item.TimesheetEventEntityId)
                .WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetEventEntity>()
                .HasMany(item => item.ReturnedOvertime)
                .WithRequired()
                .WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetEventEntity>()
                .HasMany(item => item.PostponedOvertime)
                .WithRequired()
                .WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetEventEntity>()
                .HasMany(item => item.CountryVisits)
                .WithRequired()
                .WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetEventEntity>()
                .HasMany(item => item.FreeDaysForHoliday)
                .WithRequired()
                .WillCascadeOnDelete(true);

            modelBuilder.Entity<TimesheetAmountsEntity>()
                .HasMany(item => item.Components)
                .WithRequired(x => x.TimesheetAmountsEntity)
                .HasForeignKey(x => x.TimesheetAmountsEntity_TimesheetAmountsEntityId)
                .WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetAmountsEntity>().HasMany(item => item.HourRates).WithRequired().WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetAmountsEntity>().HasMany(item => item.MonthRates).WithRequired().WillCascadeOnDelete(true);            
            // Shared-key one-to-one: TimesheetAmountsEntity is the principal and the snapshot's
            // key, TimesheetAmountsEntityId, is also its foreign key. Deleting the amounts row
            // deletes the snapshot.
            modelBuilder.Entity<TimesheetAmountsEntity>()
                .HasRequired(item => item.DriverContractSnapshotEntity)
                .WithRequiredPrincipal()
                .WillCascadeOnDelete(true);
            // The timesheet part is the principal; its netto component carries the part's key and
            // is deleted with it.
            modelBuilder.Entity<TimesheetPartEntity>().HasRequired(item => item.TimesheetNettoAmountComponent)
                .WithRequiredPrincipal().WillCascadeOnDelete(true);            
            // Rates hang off the snapshot, which hangs off the amounts row, so one delete of a
            // TimesheetAmountsEntity cascades through all three levels.
            modelBuilder.Entity<DriverContractSnapshotEntity>().HasMany(item => item.AdditionalRates).WithRequired().WillCascadeOnDelete(true);            
            modelBuilder.Entity<DriverContractSnapshotEntity>().HasMany(item => item.LumpSumRates).WithRequired().WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetAmountsEntity>()
                .HasRequired(item => item.MinimalAmount)
                .WithRequiredPrincipal()
                .WillCascadeOnDelete(true);
            // Same shared-key pattern as MinimalAmount, so
            // TimesheetMinimalAmountForWorkingHoursEntityId holds the id of its amounts row.
            modelBuilder.Entity<TimesheetAmountsEntity>()
                .HasRequired(item => item.MinimalAmountForWorkingHours)
                .WithRequiredPrincipal()
                .WillCascadeOnDelete(true);            
            // Component rates are deleted with their component, which the Components mapping above
            // already deletes with its amounts row.
            modelBuilder.Entity<TimesheetAmountComponentEntity>().HasMany(item => item.Rates).WithRequired().WillCascadeOnDelete(true);

            // The three child collections use the same foreign-key property name,
            // MinimalCountryRateConfigurationEntityId, and all are deleted with their
            // configuration row.
            modelBuilder.Entity<MinimalCountryRateConfigurationEntity>()
                .HasMany(item => item.Values)
                .WithRequired()
                .HasForeignKey(item => item.MinimalCountryRateConfigurationEntityId)
                .WillCascadeOnDelete(true);
            modelBuilder.Entity<MinimalCountryRateConfigurationEntity>()
                .HasMany(item => item.MinimalAllowances)
                .WithRequired()
                .HasForeignKey(item => item.MinimalCountryRateConfigurationEntityId)
                .WillCascadeOnDelete(true);
            modelBuilder.Entity<MinimalCountryRateConfigurationEntity>()
                .HasMany(item => item.MinimalAccomodations)
                .WithRequired()
                .HasForeignKey(item => item.MinimalCountryRateConfigurationEntityId)
                .WillCascadeOnDelete(true);

            // Among the configuration children's currencies, only the values' RateCurrency is
            // optional; allowance, addition and accommodation currencies are required.
            modelBuilder.Entity<MinimalCountryRateConfigurationValuesEntity>()
                .HasOptional(item => item.RateCurrency)
                .WithMany()
                .HasForeignKey(item => item.RateCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<MinimalCountryRateConfigurationAllowanceEntity>()
                .HasRequired(item => item.AllowanceCurrency)
                .WithMany()
                .HasForeignKey(item => item.AllowanceCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<MinimalCountryRateConfigurationCountryAdditionEntity>()
                .HasRequired(item => item.AdditionCurrency)
                .WithMany()
                .HasForeignKey(item => item.AdditionCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<MinimalCountryRateConfigurationAccomodationEntity>()
                .HasRequired(item => item.AccomodationCurrency)
                .WithMany()
                .HasForeignKey(item => item.AccomodationCurrencyId)
                .WillCascadeOnDelete(false);

            // A configuration may exist without a country, with CountryId null.
            modelBuilder.Entity<MinimalCountryRateConfigurationEntity>()
                .HasOptional(item => item.Country)
                .WithMany()
                .HasForeignKey(item => item.CountryId)
                .WillCascadeOnDelete(false);

            // Existing periods are deleted with their settlement-period configuration.
            modelBuilder.Entity<TimesheetSettlementPeriodConfigurationEntity>()
                .HasMany(item => item.ExistingPeriods)
                .WithRequired()
                .HasForeignKey(item => item.TimesheetSettlementPeriodConfigurationEntityId)
                .WillCascadeOnDelete(true);
            
            // The foreign-country amounts reference two required countries, its own and the
            // homeland, plus an optional currency; none of these cascade.
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>()
                .HasRequired(item => item.CountryDictionaryEntity)
                .WithMany()
                .HasForeignKey(item => item.CountryDictionaryEntityId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>()
                .HasOptional(item => item.CurrencyDictionaryEntity)
                .WithMany()
                .HasForeignKey(item => item.CurrencyDictionaryEntityId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>()
                .HasRequired(item => item.HomelandCountryEntity)
                .WithMany()
                .HasForeignKey(item => item.HomelandCountryEntityId)
                .WillCascadeOnDelete(false);
            
            // A required key without cascade: the database refuses to delete a timesheet part
            // while foreign-amount rows point at it, so those rows have to be deleted first or in
            // the same save.
            modelBuilder.Entity<TimesheetPartEntity>()
                .HasMany(item => item.PartForeignAmounts)
                .WithRequired()
                .HasForeignKey(item => item.TimesheetPartEntityId)
                .WillCascadeOnDelete(false);
            
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>()
                .HasOptional(item => item.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.MinimumLevelRateForAccomodationInCountryCurrencyCurrencyId)
                .WillCascadeOnDelete(false);
            
            // Allowance parts, accommodation parts and components are all deleted together with
            // their foreign-country amounts row.
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>()
                .HasMany(item => item.TimesheetAmountsForeignCountryAllowanceParts)
                .WithRequired()
                .HasForeignKey(item => item.TimesheetForeignCountryAmountsEntityId)
                .WillCascadeOnDelete(true);
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>()
                .HasMany(item => item.TimesheetAmountsForeignCountryAccomodationParts)
                .WithRequired()
                .HasForeignKey(item => item.TimesheetForeignCountryAmountsEntityId)
                .WillCascadeOnDelete(true);
            modelBuilder.Entity<TimesheetForeignCountryAmountsEntity>()
                .HasMany(item => item.TimesheetAmountsForeignCountryComponents)
                .WithRequired()
                .HasForeignKey(item => item.TimesheetForeignCountryAmountsEntityId)
                .WillCascadeOnDelete(true);
            
            // The home-currency amount and rate currencies are required; the two country-currency
            // minimal-level currencies are optional.
            modelBuilder.Entity<TimesheetAmountsForeignCountryAllowancePartEntity>()
                .HasRequired(item => item.AmountInHomeCurrencyCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.AmountInHomeCurrencyCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAllowancePartEntity>()
                .HasOptional(item => item.MinimalLevelInCountryCurrencyCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.MinimalLevelInCountryCurrencyCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAllowancePartEntity>()
                .HasOptional(item => item.MinimalLevelRateInCountryCurrencyCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.MinimalLevelRateInCountryCurrencyCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAllowancePartEntity>()
                .HasRequired(item => item.RateInHomeCurrencyCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.RateInHomeCurrencyCurrencyId)
                .WillCascadeOnDelete(false);
            
            modelBuilder.Entity<TimesheetAmountsForeignCountryAccomodationPartEntity>()
                .HasRequired(item => item.RateInHomeCurrencyCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.RateInHomeCurrencyCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAccomodationPartEntity>()
                .HasRequired(item => item.AmountInHomeCurrencyCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.AmountInHomeCurrencyCurrencyId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TimesheetAmountsForeignCountryAccomodationPartEntity>()
                .HasOptional(item => item.CountryEntity)
                .WithMany()
                .HasForeignKey(item => item.CountryId)
                .WillCascadeOnDelete(false);

            // Two optional references into the same driver table, through DriverEntityId and
            // Driver2EntityId, so a GPS record may name no driver, one or two.
            modelBuilder.Entity<GpsDataEntity>()
                .HasOptional(item => item.Driver)
                .WithMany()
                .HasForeignKey(item => item.DriverEntityId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<GpsDataEntity>()
                .HasOptional(item => item.Driver2)
                .WithMany()
                .HasForeignKey(item => item.Driver2EntityId)
                .WillCascadeOnDelete(false);
            // TmsDataEntity repeats the GPS pattern: two optional drivers, neither cascading.
            modelBuilder.Entity<TmsDataEntity>()
                .HasOptional(item => item.Driver)
                .WithMany()
                .HasForeignKey(item => item.DriverEntityId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TmsDataEntity>()
                .HasOptional(item => item.Driver2)
                .WithMany()
                .HasForeignKey(item => item.Driver2EntityId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TimesheetAmountsForeignCountryComponentEntity>()
                .HasRequired(item => item.RateCurrencyEntity)
                .WithMany()
                .HasForeignKey(item => item.RateCurrencyId)
                .WillCascadeOnDelete(false);

            // ProcessedCharts point back through the nullable ScannedImageId; without cascade, the
            // database refuses to delete a scan while chart rows still carry its id.
            modelBuilder.Entity<ScannedTachographChartsEntity>()
                .HasMany(item => item.ProcessedCharts)
                .WithOptional()
                .HasForeignKey(item => item.ScannedImageId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<DriverTachographChartEntity>()
                .HasMany(item => item.Activities)
                .WithOptional()
                .HasForeignKey(item => item.DriverTachographChartEntityId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TachographChartActivityEntity>()
                .HasOptional(item => item.TachographChart)
                .WithMany()
                .HasForeignKey(item => item.DriverTachographChartEntityId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<DriverTachographChartEntity>()
                .HasMany(item => item.VehiclesUsed)
                .WithOptional()
                .HasForeignKey(item => item.DriverTachographChartEntityId)
                .WillCascadeOnDelete(false);
            // Shared-key one-to-one: the violations row's key,
            // DriverTachographChartViolationsEntityId, equals its chart's key, and the row is
            // deleted with the chart.
            modelBuilder.Entity<DriverTachographChartEntity>()
                .HasRequired(item => item.Violations)
                .WithRequiredPrincipal()
                .WillCascadeOnDelete(true);

            modelBuilder.Entity<TripPartRateEntity>()
                .HasOptional(item => item.RateCurrency)
                .WithMany()
                .HasForeignKey(item => item.RateCurrencyId)
                .WillCascadeOnDelete(false);

            // Part rates are deleted with their trip part; their RateCurrency, mapped above, is
            // optional.
            modelBuilder.Entity<TripPartEntity>().HasMany(item => item.PartRates).WithRequired().WillCascadeOnDelete(true);            
            modelBuilder.Entity<TimesheetEventCountryVisitEntity>()
                .HasOptional(item => item.TargetCountryEntity)
                .WithMany()
                .HasForeignKey(item => item.TargetCountryId)
                .WillCascadeOnDelete(false);

            // Deleting a driver schedule deletes its days; the schedule's driver is required and
            // does not cascade, so a driver who still has schedules cannot be deleted.
            modelBuilder.Entity<DriverScheduleEntity>().HasMany(item => item.ScheduleDays).WithRequired().WillCascadeOnDelete(true);            
            modelBuilder.Entity<DriverScheduleEntity>()
                .HasRequired(item => item.DriverEntity)
                .WithMany()
                .HasForeignKey(item => item.DriverEntityId)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<VehiclesUsedEntity>()
                .HasOptional(item => item.DriverTachographChartEntity)
                .WithMany()
                .HasForeignKey(item => item.DriverTachographChartEntityId)
                .WillCascadeOnDelete(false);

            // Template schedule days need a template but are not deleted with it; they must go
            // first.
            modelBuilder.Entity<TimesheetScheduleTemplateEntity>().HasMany(item => item.ScheduleDays).WithRequired()
                .HasForeignKey(item => item.TimesheetScheduleTemplateEntityId).WillCascadeOnDelete(false);

            // A scanned chart may name a driver and a vehicle, both optional.
            modelBuilder.Entity<ScannedTachographChartsEntity>()
                .HasOptional(item => item.Driver)
                .WithMany()
                .HasForeignKey(item => item.DriverEntityId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<ScannedTachographChartsEntity>()
                .HasOptional(item => item.Vehicle)
                .WithMany()
                .HasForeignKey(item => item.VehicleEntityId)
                .WillCascadeOnDelete(false);

            // A driver row needs valid ids for five required references: BirthCountry,
            // Nationality, Country, A1CertificateIssuer and DriverIdCardNumberIssuingCountry,
            // configured here and below; none of them cascade.
            modelBuilder.Entity<DriverEntity>()
                .HasRequired(item => item.BirthCountry)
                .WithMany()
                .HasForeignKey(item => item.BirthCountryId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<DriverEntity>()
                .HasRequired(item => item.Nationality)
                .WithMany()
                .HasForeignKey(item => item.NationalityId)
                .WillCascadeOnDelete(false);
            // Both of a company director's countries are optional, as is the company's country
            // below.
            modelBuilder.Entity<CompanyDirectorEntity>()
                .HasOptional(item => item.DirectorBirthCountry)
                .WithMany()
                .HasForeignKey(item => item.DirectorBirthCountryId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<CompanyDirectorEntity>()
                .HasOptional(item => item.DirectorCountry)
                .WithMany()
                .HasForeignKey(item => item.DirectorCountryId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<CompanyEntity>()
                .HasOptional(item => item.Country)
                .WithMany()
                .HasForeignKey(item => item.CountryId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<DriverEntity>()
                .HasRequired(item => item.Country)
                .WithMany()
                .HasForeignKey(item => item.CountryId)
                .WillCascadeOnDelete(false);
            // DriverContractTemplateEntity is the dependent of a one-to-zero-or-one link: a
            // contract may have one template, whose key equals the contract's key, and deleting
            // the contract deletes the template.
            modelBuilder.Entity<DriverContractTemplateEntity>()
                .HasRequired(x => x.DriverContractEntity).WithOptional()
                .WillCascadeOnDelete(true);
            // Work-time periods are deleted with their day settings.
            modelBuilder.Entity<TimesheetDaySettingsEntity>()
                .HasMany(item => item.WorkTimePeriods)
                .WithRequired()
                .WillCascadeOnDelete(true);
            // Duty periods need a timesheet part but are not deleted with it, so a part with duty
            // periods has to lose them first.
            modelBuilder.Entity<TimesheetPartEntity>()
                .HasMany(item => item.DutyPeriods)
                .WithRequired()
                .HasForeignKey(item => item.TimesheetPartEntityId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<DriverEntity>()
                .HasRequired(item => item.A1CertificateIssuer)
                .WithMany()
                .HasForeignKey(item => item.A1CertificateIssuerId)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<DriverEntity>()
                .HasRequired(item => item.DriverIdCardNumberIssuingCountry)
                .WithMany()
                .HasForeignKey(item => item.DriverIdCardNumberIssuingCountryId)
                .WillCascadeOnDelete(false);


            // Eight required priority-country slots: a configuration row saves only with all eight
            // ids pointing at existing rows, and since each slot is a separate key, one id may
            // fill several slots.
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry1)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry1Id)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry2)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry2Id)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry3)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry3Id)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry4)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry4Id)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry5)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry5Id)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry6)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry6Id)
                .WillCascadeOnDelete(false);
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry7)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry7Id)
                .WillCascadeOnDelete(false);
            // Like the other seven slot keys, PriorityCountry8Id is non-nullable, and a country in
            // any slot cannot be deleted.
            modelBuilder.Entity<TripCountriesConfigurationEntity>()
                .HasRequired(item => item.PriorityCountry8)
                .WithMany()
                .HasForeignKey(item => item.PriorityCountry8Id)
                .WillCascadeOnDelete(false);
        }
    }
}
