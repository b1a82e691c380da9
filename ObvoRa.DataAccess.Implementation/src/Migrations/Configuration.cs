/*
 * Seeds a SQL Server database that Entity Framework 6 migrations manage for TachoContext. After
 * the schema is migrated, Seed adds extra indexes and sets up per-entity triggers and default
 * constraints. It then fills the currency, country and payment-method dictionaries, passes the
 * context to three initializer objects, and may add a first company. The dictionary inserts and
 * the two hand-written index statements each check for existing data, so a second run leaves rows
 * and indexes that already exist alone. Country rows point at currency rows by numeric ID or by
 * currency code, so the currency inserts must stay ahead of the country inserts.
 */
namespace ObvoRa.DataAccess.Implementation.Migrations
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using System.Linq.Expressions;
    using ObvoRa.DataAccess.Entities;
    using ObvoRa.DataAccess.Implementation.Infrastructure;
    using ObvoRa.DataAccess.Implementation.Migrations.InitialConfiguration;

    /// <summary>
    /// Migrations configuration bound to TachoContext. EF6 calls Seed after it applies pending
    /// migrations, and it does so on every database update, not only the first. That is why each
    /// seeding step below either checks for existing rows or relies on SQL that tests for the
    /// object before creating it. The class is sealed and internal, and its only instance state is
    /// the optional company name.
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<TachoContext>
    {
        /// <summary>
        /// Nation identifiers stored in CountryDictionaryEntity.NationId. Each constant equals the
        /// NationId written on the matching country row below: PolandCountryCode 40 is on Polska
        /// (row 1), AustriaCountryCode 1 on Austria (row 11), HollandCountryCode 38 on Niderlandy
        /// (row 35) and SwitzerlandCountryCode 10 on Szwajcaria (row 95). Only the Polska row and
        /// the Europa/Zagranica row read a constant. Every other row repeats the number as a
        /// literal, so changing a constant here does not change the value seeded for that country.
        /// </summary>
        public const int PolandCountryCode = 40;
        public const int AustriaCountryCode = 1;
        public const int FranceCountryCode = 17;
        public const int GermanyCountryCode = 13;
        public const int HollandCountryCode = 38;
        public const int NorwayCountryCode = 37;
        public const int ItalyCountryCode = 26;
        public const int LuxembourgCountryCode = 30;
        public const int FinlandCountryCode = 18;
        public const int BelgiumCountryCode = 6;
        public const int DenmarkCountryCode = 14;
        public const int BulgariaCountryCode = 7;
        public const int CroatiaCountryCode = 25;
        public const int CyprusCountryCode = 11;
        public const int CzechRepublicCountryCode = 12;
        public const int EstoniaCountryCode = 16;
        public const int GreeceCountryCode = 23;
        public const int HungaryCountryCode = 24;
        public const int IrlandCountryCode = 27;
        public const int LatviaCountryCode = 32;
        public const int LithuaniaCountryCode = 31;
        public const int MaltaCountryCode = 33;
        public const int PortugalCountryCode = 39;
        public const int RomaniaCountryCode = 41;
        public const int SlovakiaCountryCode = 45;
        public const int SloveniaCountryCode = 46;
        public const int SpainCountryCode = 15;
        public const int SwedenCountryCode = 44;
        public const int SwitzerlandCountryCode = 10;
        public const int UnitedKingdomCountryCode = 21;
        /// <summary>
        /// NationId of the aggregate Europa/Zagranica row. The guard before that insert finds the
        /// row by this value, so the number must stay unused by every other country row. All other
        /// NationId values written in this file are 255 or lower.
        /// </summary>
        public const int EuropeCountryCode = 500;
        /// <summary>
        /// Name for the first CompanyEntity. It is set only by the one-argument constructor and
        /// stays null with the parameterless one, in which case InsertInitialCompanyData adds
        /// nothing.
        /// </summary>
        private readonly string _companyName;

        /// <summary>
        /// Same settings as the other constructor, but without a company name. The seeding then
        /// covers indexes, triggers and dictionaries, and never adds a company.
        /// </summary>
        public Configuration()
        {
            // With automatic migrations off, model changes reach the schema only through explicit
            // migration classes. EF does not alter tables on its own when the model and the
            // database differ.
            AutomaticMigrationsEnabled = false;
            // DbMigrationsConfiguration.CommandTimeout is in seconds, so 7200 allows each
            // migration command up to two hours before it times out.
            CommandTimeout = 7200;
        }

        /// <summary>
        /// Used when a company should be created on a database that has none. A null or empty
        /// companyName has the same effect as the parameterless constructor, because
        /// InsertInitialCompanyData tests it with string.IsNullOrEmpty.
        /// </summary>
        public Configuration(string companyName)
        {
            AutomaticMigrationsEnabled = false;
            // Kept until Seed runs. The name is only read by InsertInitialCompanyData, after the
            // dictionaries and the rate initializers have run.
            _companyName = companyName;
            CommandTimeout = 7200;
        }

        
        /// <summary>
        /// Runs the seeding steps in a fixed order on one context. Indexes and triggers come first,
        /// so they exist before any dictionary row is inserted. The dictionaries are saved next,
        /// then three initializer objects and the company step get the same context. Every step
        /// calls SaveChanges or executes SQL itself, so each step's data is already in the database
        /// when the next one starts.
        /// </summary>
        protected override void Seed(TachoContext context)
        {
            // create index for non-clustered keys
            CreateSpecialIndexes(context);
            // Covers every concrete entity type that derives from EntityDefaultFields. Because it
            // runs before the inserts below, any of those types seeded later in this method go
            // into tables that already carry the triggers and default constraints this step
            // creates.
            CreateTriggersForDefaultFields(context);
            // Currencies, countries and payment methods are saved here, before the three
            // initializer objects below are constructed. Any lookup those objects make against
            // these tables therefore sees the seeded rows.
            InsertInitialTripsConfigurationEntries(context);

            // Each initializer is built on the same context instance, and only its one Init method
            // is called, once per Seed run.
            var currencyExchangeRateConfiguration = new CurrencyExchangeRateConfiguration(context);
            currencyExchangeRateConfiguration.InitQuarterExchangeRate();

            // Runs after the exchange-rate initializer and before the company insert. The relative
            // order of these calls is the order in which their data is written.
            var countryRateConfiguration = new MinimalCountryRateConfiguration(context);
            countryRateConfiguration.InitMinimalCountryRates();

            // Sits between the minimal country rates and the trip allowances. It adds a row only
            // when the company table is empty and a name was given to the constructor.
            InsertInitialCompanyData(context);
            // Last step of Seed. By now the dictionaries, the rate initializers and the optional
            // company have all been saved through this context.
            var tripsAllowanceConfiguration = new TripsAllowanceConfiguration(context);
            tripsAllowanceConfiguration.InitTripsAllowances();
        }

        /// <summary>
        /// Adds secondary indexes on activity, timesheet, export and tachograph chart tables. Nine
        /// statements come from EntityFrameworkDatabaseBuilder, each built from an entity type and
        /// a list of property selectors. Two more are literal T-SQL with INCLUDE column lists. All
        /// run straight through ExecuteSqlCommand, so they bypass the change tracker.
        /// </summary>
        private void CreateSpecialIndexes(TachoContext context)
        {
            // Sets the timeout in seconds (1200, twenty minutes) for commands sent through
            // context.Database. The context is shared for the rest of Seed, so this value also
            // applies to the trigger queries and dictionary queries that follow, not only to the
            // index builds.
            context.Database.CommandTimeout = 1200;

            // The builder gets the context and turns an entity type plus selected properties into
            // SQL text. Each result below is run only when it is not string.Empty.
            var databaseBuilder = new EntityFrameworkDatabaseBuilder(context);
            // First DriverActivityEntity statement, built from two properties: DriverCardEntityId
            // and then StartTime, in the order they are passed.
            var sqlQueryForIndex = databaseBuilder.CreateIndex<DriverActivityEntity>(x => x.DriverCardEntityId,
                x => x.StartTime);
            if (sqlQueryForIndex != string.Empty)
            {
                // EnsureTransaction makes ExecuteSqlCommand open a transaction when none is
                // active. Each statement therefore commits or rolls back on its own, and a failure
                // here throws out of Seed before the next statement runs.
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // Vehicle counterpart of the first statement: VehicleIdentificationEntityId and then
            // StartTime on VehicleActivityEntity.
            sqlQueryForIndex = databaseBuilder.CreateIndex<VehicleActivityEntity>(
                x => x.VehicleIdentificationEntityId, x => x.StartTime);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }


            // Second DriverActivityEntity statement, built from ten properties. It starts with
            // DriverCardEntityId and the key DriverActivityEntityId and then lists the time, type,
            // slot and flag columns plus VehicleIdentificationEntityId. It shares its first
            // property with the two-property statement above, and both are executed whenever the
            // builder returns SQL for them.
            sqlQueryForIndex = databaseBuilder.CreateIndex<DriverActivityEntity>(x => x.DriverCardEntityId, x => x.DriverActivityEntityId, x => x.StartTime, x => x.EndTime, x => x.Type, x => x.Slot, 
                x => x.FerryTrainCrossing, x => x.Crew, x => x.ManualEntry, x => x.VehicleIdentificationEntityId);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // Eleven-property VehicleActivityEntity statement. Like the driver one it starts with
            // DriverCardEntityId rather than the vehicle id, followed by the entity's own key, and
            // it adds Source at the end, which the driver statement does not list.
            sqlQueryForIndex = databaseBuilder.CreateIndex<VehicleActivityEntity>(x => x.DriverCardEntityId, x => x.VehicleActivityEntityId, x => x.StartTime, x => x.EndTime, x => x.Type, x => x.Slot, 
                x => x.FerryTrainCrossing, x => x.Crew, x => x.ManualEntry, x => x.VehicleIdentificationEntityId, x => x.Source);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // TimesheetDaySettingsEntity statement with six properties. It starts with EventDay,
            // then the key, and then the day origin, day type, part id and modification source.
            sqlQueryForIndex = databaseBuilder.CreateIndex<TimesheetDaySettingsEntity>(x => x.EventDay,
                x => x.TimesheetDaySettingsEntityId, x => x.DayOrigin, x => x.DayType, x => x.TimesheetPartEntityId,
                x => x.TypeModificationSource);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // ExportRecordEntity statement over the pair EntityToExportId and EntityToExportType.
            sqlQueryForIndex = databaseBuilder.CreateIndex<ExportRecordEntity>(x => x.EntityToExportId,
                x => x.EntityToExportType);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // TimesheetEventEntity statement over EventTypeName and TimesheetPartEntityId, in that
            // order.
            sqlQueryForIndex = databaseBuilder.CreateIndex<TimesheetEventEntity>(x => x.EventTypeName, x => x.TimesheetPartEntityId);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // TachographChartActivityEntity statement with nine properties. It starts at
            // DriverEntityId and ends with DriverTachographChartEntityId and ManualEntry; unlike
            // the activity statements above, it lists no Slot.
            sqlQueryForIndex =
                databaseBuilder.CreateIndex<TachographChartActivityEntity>(
                    x => x.DriverEntityId, x => x.StartTime, x => x.EndTime, x => x.Type, x => x.FerryTrainCrossing,
                    x => x.Crew, x => x.VehicleIdentificationEntityId, x => x.DriverTachographChartEntityId, x => x.ManualEntry);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // TimesheetEventValueEntity statement: the parent event id and EventDay, followed by
            // the three typed value columns (ticks, date-time and string).
            sqlQueryForIndex = databaseBuilder.CreateIndex<TimesheetEventValueEntity>(x => x.TimesheetEventEntityId,
                x => x.EventDay, x => x.TimeSpanTicksValue, x => x.DateTimeValue, x => x.StringValue);
            if (sqlQueryForIndex != string.Empty)
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForIndex);
            }

            // Hand-written index on VehicleActivityEntities with key columns Slot and
            // VehicleIdentificationEntityId and ten INCLUDE columns. The IF NOT EXISTS test looks
            // the name up in sysindexes without filtering by table, so the index name alone
            // decides whether the CREATE runs. Renaming it here would add a second index on the
            // next Seed. Adding an INCLUDE column has no effect on a database where this name
            // already exists.
            const string vehicleActivityNonclusteredIndex1 =
                @"IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_VehicleActivityEntities_Slot_VehicleIdentificationEntityId_Include_StartTime_')
                CREATE NONCLUSTERED INDEX IX_VehicleActivityEntities_Slot_VehicleIdentificationEntityId_Include_StartTime_
                ON [dbo].[VehicleActivityEntities] ([Slot],[VehicleIdentificationEntityId])
                INCLUDE ([StartTime],[EndTime],[Type],[FerryTrainCrossing],[Crew],[ManualEntry],[DriverCardEntityId],[Source],[EquipmentCurrentDateTime],[IsModifiedByUser])";

            // Runs with no empty-string check, unlike the builder results, because the text is a
            // constant and its existence test is inside the SQL itself.
            context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, vehicleActivityNonclusteredIndex1);

            // Second hand-written index, on MergedDriverActivityEntities. It is keyed by
            // DriverCardEntityId, StartTime and EndTime, with thirteen INCLUDE columns. It follows
            // the same rule as the vehicle index: once an index with this name exists anywhere in
            // sysindexes, editing the column lists here changes nothing on that database.
            const string mergedDriverActivityNonclusteredIndex1 =
                @"IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = 'IX_MergedDriverActivityEntities_DriverCardEntityId_StartTime_EndTime')
                CREATE NONCLUSTERED INDEX IX_MergedDriverActivityEntities_DriverCardEntityId_StartTime_EndTime
                ON [dbo].[MergedDriverActivityEntities] ([DriverCardEntityId],[StartTime],[EndTime])
                INCLUDE ([Type],[Slot],[FerryTrainCrossing],[Crew],[ManualEntry],[Changed],[IsModifiedByUser],[VehicleIdentificationEntityId],[Created],[Modified],[UserModifiedActivityId],[DriverTachographChartId],[OutOfScopeDriving])";

            context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, mergedDriverActivityNonclusteredIndex1);

            // Every statement above has already been executed directly. This call only persists
            // entities that are already tracked as changed in the context, since nothing in this
            // method adds any.
            context.SaveChanges();
        }
        /// <summary>
        /// Finds every concrete type that derives, directly or through other classes, from
        /// EntityDefaultFields in the assembly holding that class. For each type it runs up to four
        /// builder-generated steps in a fixed order: the SQL from DeleteOnCreatedTrigger, default
        /// constraints for Created, default constraints for Modified, and finally an on-modified
        /// trigger, created only when a count query reports none.
        /// </summary>
        private void CreateTriggersForDefaultFields(TachoContext context)
        {
            // Discovery is by reflection on this one assembly. A new entity class that derives
            // from EntityDefaultFields here gets its triggers and constraints on the next Seed
            // without edits to this method, while a class in another assembly is not picked up.
            // Abstract classes are filtered out.
            var entityTypes = typeof(EntityDefaultFields).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(EntityDefaultFields)) && !t.IsAbstract).ToList();
            var databaseBuilder = new EntityFrameworkDatabaseBuilder(context);

            // Types are handled one at a time, and each one's statements run and commit before the
            // next type starts. An exception on one type stops the loop and leaves later types
            // without their statements.
            foreach (Type entityType in entityTypes)
            {
                // Runs first for each type, before the Created and Modified constraints are added,
                // and is skipped when the builder returns an empty string.
                string sqlQueryForTrigger = databaseBuilder.DeleteOnCreatedTrigger(entityType);
                if (sqlQueryForTrigger != string.Empty)
                {
                    context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForTrigger);
                }

                // Default-value constraint for the Created column. It is executed immediately,
                // like every statement in this loop.
                sqlQueryForTrigger = databaseBuilder.CreateDefaultValueConstraintsForCreated(entityType);
                if (sqlQueryForTrigger != string.Empty)
                {
                    context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForTrigger);
                }

                // Same for Modified. It runs before the trigger check below, so the constraint is
                // in place by the time the trigger may be created.
                sqlQueryForTrigger = databaseBuilder.CreateDefaultValueConstraintsForModified(entityType);
                if (sqlQueryForTrigger != string.Empty)
                {
                    context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForTrigger);
                }

                // Here the builder returns a query rather than a command. It is read with
                // SqlQuery<int>, and its first value is treated as the number of matching
                // triggers. An empty string skips both the check and the creation.
                sqlQueryForTrigger = databaseBuilder.OnModifiedTriggerExists(entityType);
                if (sqlQueryForTrigger != string.Empty)
                {
                    // FirstOrDefault yields 0 when the query returns no rows, and that is handled
                    // exactly like a zero count. Example: on a fresh database the query returns 0
                    // and the CREATE runs. A later Seed where the query returns a non-zero value
                    // skips it.
                    int triggerCount = context.Database.SqlQuery<int>(sqlQueryForTrigger).FirstOrDefault();
                    // The create statement is built before the count is tested. It runs only when
                    // the count is 0 and the builder returned non-empty SQL; either condition
                    // alone stops it.
                    sqlQueryForTrigger = databaseBuilder.CreateOnModifiedTrigger(entityType);
                    if (triggerCount == 0 && sqlQueryForTrigger != string.Empty)
                    {
                        context.Database.ExecuteSqlCommand(TransactionalBehavior.EnsureTransaction, sqlQueryForTrigger);
                    }
                }

            }
            // As in the index method, the trigger work has already been executed directly, so this
            // saves only changes that were already tracked in the context.
            context.SaveChanges();
        }

        /// <summary>
        /// Seeds three dictionaries in this order: currencies, countries and payment methods. Each
        /// has a bulk block that runs only on an empty table, followed by blocks keyed on one code
        /// or name that add a single entry whenever that entry is missing. Country rows refer to
        /// currencies, either by fixed CurrencyId or by looking a currency up by code, so every
        /// currency block must run before the country blocks that need it.
        /// </summary>
        private void InsertInitialTripsConfigurationEntries(TachoContext context)
        {
            // The bulk currency block is all-or-nothing. If even one currency row exists, none of
            // the 88 below is added, so a partly filled table is never topped up by this block.
            if (!context.Set<CurrencyDictionaryEntity>().Any())
            {
                // Currency IDs are set explicitly, and the country rows below use these numbers as
                // CurrencyId (1 for Polska, 2 for the euro countries, and so on). Renumbering a
                // currency therefore changes which currency a country points at.
                // DisplayOrderPriority 100 is the highest value given anywhere in the list; EUR
                // and USD get 50, and the other rows leave it unset.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 1,
                    CurrencyName = "złoty",
                    CurrencyCode = "PLN",
                    DisplayOrderPriority = 100,
                    IsExchangeable = true
                });

                // ID 2 is the CurrencyId of 22 country rows below: the euro members listed there
                // plus Andora, Monako, San Marino and Czarnogóra. The Europa/Zagranica row does
                // not use the literal 2; it looks EUR up by code.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 2,
                    CurrencyName = "euro",
                    CurrencyCode = "EUR",
                    DisplayOrderPriority = 50,
                    IsExchangeable = true
                });

                // First row without IsExchangeable. Rows that omit a flag keep the property's
                // default, so the exchangeable set is exactly the rows that assign true.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 3,
                    CurrencyName = "lek",
                    CurrencyCode = "ALL"
                });

                // BYR shares the CurrencyName "rubel" with RUB (ID 16). The two rows can only be
                // told apart by code or ID. Białoruś uses 4 and Rosja uses 16.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 4,
                    CurrencyName = "rubel",
                    CurrencyCode = "BYR",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 5,
                    CurrencyName = "lew",
                    CurrencyCode = "BGN",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 6,
                    CurrencyName = "kuna",
                    CurrencyCode = "HRK",
                    IsExchangeable = true
                });

                // CZK is ID 7, which Czechy uses as its CurrencyId. IDs 3 to 22 mostly cover
                // European currencies, and the countries using them appear as CurrencyId 3 to 22
                // below.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 7,
                    CurrencyName = "korona czeska",
                    CurrencyCode = "CZK",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 8,
                    CurrencyName = "korona duńska",
                    CurrencyCode = "DKK",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 9,
                    CurrencyName = "korona islandzka",
                    CurrencyCode = "ISK",
                    IsExchangeable = true
                });

                // CHF, ID 10, is shared by two country rows, Liechtenstein and Szwajcaria.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 10,
                    CurrencyName = "frank szwajcarski",
                    CurrencyCode = "CHF",
                    IsExchangeable = true
                });

                // LTL (ID 11) and LVL (ID 12, next row) are the CurrencyId values of Litwa and
                // Łotwa below, while Estonia uses the euro's ID 2.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 11,
                    CurrencyName = "lit",
                    CurrencyCode = "LTL",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 12,
                    CurrencyName = "łat",
                    CurrencyCode = "LVL",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 13,
                    CurrencyName = "denar macedoński",
                    CurrencyCode = "MKD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 14,
                    CurrencyName = "lej mołdawski",
                    CurrencyCode = "MDL"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 15,
                    CurrencyName = "korona norweska",
                    CurrencyCode = "NOK",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 16,
                    CurrencyName = "rubel",
                    CurrencyCode = "RUB",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 17,
                    CurrencyName = "lej",
                    CurrencyCode = "RON",
                    IsExchangeable = true
                });

                // CSD is ID 18 and is referenced by the Serbia row. Its code is looked up nowhere
                // else in this file.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 18,
                    CurrencyName = "dinar serbski",
                    CurrencyCode = "CSD",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 19,
                    CurrencyName = "korona szwedzka",
                    CurrencyCode = "SEK",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 20,
                    CurrencyName = "hrywna",
                    CurrencyCode = "UAH",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 21,
                    CurrencyName = "forint",
                    CurrencyCode = "HUF",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 22,
                    CurrencyName = "funt szterling",
                    CurrencyCode = "GBP",
                    IsExchangeable = true
                });

                // From ID 23 on, the IDs mostly follow the Polish alphabetical order of the
                // country rows that use them: 23 for Afganistan, 24 for Algieria, 25 for Angola,
                // and so on.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 23,
                    CurrencyName = "afgani",
                    CurrencyCode = "AFN"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 24,
                    CurrencyName = "dinar algierski",
                    CurrencyCode = "DZD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 25,
                    CurrencyName = "kwanza",
                    CurrencyCode = "AOA"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 26,
                    CurrencyName = "rial saudyjski",
                    CurrencyCode = "SAR"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 27,
                    CurrencyName = "peso",
                    CurrencyCode = "ARS"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 28,
                    CurrencyName = "dram armeński",
                    CurrencyCode = "AMD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 29,
                    CurrencyName = "dolar australijski",
                    CurrencyCode = "AUD",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 30,
                    CurrencyName = "manat azerski",
                    CurrencyCode = "AZN"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 31,
                    CurrencyName = "taka",
                    CurrencyCode = "BDT"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 32,
                    CurrencyName = "marka zamienna",
                    CurrencyCode = "BAM"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 33,
                    CurrencyName = "real brazylijski",
                    CurrencyCode = "BRL",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 34,
                    CurrencyName = "peso chilijskie",
                    CurrencyCode = "CLP",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 35,
                    CurrencyName = "renminbi",
                    CurrencyCode = "CNY",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 36,
                    CurrencyName = "funt egipski",
                    CurrencyCode = "EGP"
                });

                // USD, ID 37, is the third row with a DisplayOrderPriority (50, equal to EUR).
                // Three country rows use it: Ekwador, Stany Zjednoczone Ameryki and Zimbabwe.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 37,
                    CurrencyName = "dolar amerykański",
                    CurrencyCode = "USD",
                    DisplayOrderPriority = 50,
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 38,
                    CurrencyName = "birr",
                    CurrencyCode = "ETB"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 39,
                    CurrencyName = "lari",
                    CurrencyCode = "GEL"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 40,
                    CurrencyName = "rupia indyjska",
                    CurrencyCode = "INR",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 41,
                    CurrencyName = "rupia indonezyjska",
                    CurrencyCode = "IDR",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 42,
                    CurrencyName = "dinar iracki",
                    CurrencyCode = "IQD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 43,
                    CurrencyName = "rial irański",
                    CurrencyCode = "IRR"
                });

                // ILS, ID 44, is shared by Izrael and Palestyńska Władza Narodowa below.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 44,
                    CurrencyName = "nowy szekel",
                    CurrencyCode = "ILS",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 45,
                    CurrencyName = "jen",
                    CurrencyCode = "JPY",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 46,
                    CurrencyName = "rial jemeński",
                    CurrencyCode = "YER"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 47,
                    CurrencyName = "dinar jordański",
                    CurrencyCode = "JOD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 48,
                    CurrencyName = "riel kambodżański",
                    CurrencyCode = "KHR"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 49,
                    CurrencyName = "dolar kanadyjski",
                    CurrencyCode = "CAD",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 50,
                    CurrencyName = "rial katarski",
                    CurrencyCode = "QAR"
                });

                // The CurrencyName literal ends with a space, and that text is stored as written.
                // The per-code checks later in this method match on CurrencyCode, not on name.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 51,
                    CurrencyName = "tenge ",
                    CurrencyCode = "KZT"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 52,
                    CurrencyName = "szyling kenijski",
                    CurrencyCode = "KES"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 53,
                    CurrencyName = "som",
                    CurrencyCode = "KGS"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 54,
                    CurrencyName = "peso kolumbijskie",
                    CurrencyCode = "COP"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 55,
                    CurrencyName = "frank kongijski",
                    CurrencyCode = "CDF"
                });

                // KRW and the KPW row after it are both marked exchangeable. They differ only by
                // code and name.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 56,
                    CurrencyName = "won południowokoreański",
                    CurrencyCode = "KRW",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 57,
                    CurrencyName = "won północnokoreański",
                    CurrencyCode = "KPW",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 58,
                    CurrencyName = "colón",
                    CurrencyCode = "CRC"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 59,
                    CurrencyName = "peso kubańskie",
                    CurrencyCode = "CUC",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 60,
                    CurrencyName = "dinar kuwejscki",
                    CurrencyCode = "KWD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 61,
                    CurrencyName = "kip",
                    CurrencyCode = "LAK"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 62,
                    CurrencyName = "funt libański",
                    CurrencyCode = "LBP"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 63,
                    CurrencyName = "dinar libijski",
                    CurrencyCode = "LYD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 64,
                    CurrencyName = "ringgit",
                    CurrencyCode = "MYR",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 65,
                    CurrencyName = "dirham marokański",
                    CurrencyCode = "MAD"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 66,
                    CurrencyName = "peso meksykańskie",
                    CurrencyCode = "MXN",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 67,
                    CurrencyName = "tugrik",
                    CurrencyCode = "MNT"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 68,
                    CurrencyName = "naira",
                    CurrencyCode = "NGN"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 69,
                    CurrencyName = "dolar nowozelandzki",
                    CurrencyCode = "NZD",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 70,
                    CurrencyName = "rial omański",
                    CurrencyCode = "OMR"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 71,
                    CurrencyName = "rupia pakistańska",
                    CurrencyCode = "PKR"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 72,
                    CurrencyName = "balboa",
                    CurrencyCode = "PAB"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 73,
                    CurrencyName = "sol",
                    CurrencyCode = "PEN"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 74,
                    CurrencyName = "rand",
                    CurrencyCode = "ZAR",
                    IsExchangeable = true
                });

               // XOF, ID 75, is the CurrencyId of two countries, Senegal and Wybrzeże Kości
               // Słoniowej.
               context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 75,
                    CurrencyName = "frank CFA",
                    CurrencyCode = "XOF"                    
                });

               context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 76,
                    CurrencyName = "dolar singapurski",
                    CurrencyCode = "SGD",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 77,
                    CurrencyName = "funt syryjski",
                    CurrencyCode = "SYP"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 78,
                    CurrencyName = "samoni",
                    CurrencyCode = "TJS"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 79,
                    CurrencyName = "baht",
                    CurrencyCode = "THB",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 80,
                    CurrencyName = "szyling tanzański",
                    CurrencyCode = "TZS"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 81,
                    CurrencyName = "dinar tunezyjski",
                    CurrencyCode = "TND"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 82,
                    CurrencyName = "lira turecka",
                    CurrencyCode = "TRY",
                    IsExchangeable = true
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 83,
                    CurrencyName = "manat turkmeński",
                    CurrencyCode = "TMT"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 84,
                    CurrencyName = "peso urugwajskie",
                    CurrencyCode = "UYU"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 85,
                    CurrencyName = "sum",
                    CurrencyCode = "UZS"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 86,
                    CurrencyName = "boliwar",
                    CurrencyCode = "VEF"
                });

                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 87,
                    CurrencyName = "dong wietnamski",
                    CurrencyCode = "VND"
                });

                // AED, ID 88, is the last row of the bulk list. It is used by Zjednoczone Emiraty
                // Arabskie, the last country row of the bulk country block.
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 88,
                    CurrencyName = "dirham",
                    CurrencyCode = "AED"
                });

                // All 88 currency rows are written by one SaveChanges. The bulk country block
                // later in this method assigns CurrencyId values 1 to 88 from this list.
                context.SaveChanges();
            }

            // Keyed on CurrencyCode instead of an empty table, so it runs both on a fresh
            // database, straight after the bulk block, and on one that already held the first 88
            // rows. It continues the numbering with ID 89.
            if (!context.Set<CurrencyDictionaryEntity>().Any(x => x.CurrencyCode == "PHP"))
            {
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 89,
                    CurrencyName = "peso filipińskie",
                    CurrencyCode = "PHP"
                });

                // Saved before the next check, so the PHP row is in the database before the
                // country block for PH runs its First lookup.
                context.SaveChanges();
            }

            // Same pattern for MWK with ID 90. The Malawi country row later in this method finds
            // this currency by code.
            if (!context.Set<CurrencyDictionaryEntity>().Any(x => x.CurrencyCode == "MWK"))
            {
                context.Set<CurrencyDictionaryEntity>().Add(new CurrencyDictionaryEntity
                {
                    CurrencyDictionaryEntityId = 90,
                    CurrencyName = "kwacha malawijska",
                    CurrencyCode = "MWK"
                });

                context.SaveChanges();
            }

            // Same all-or-nothing rule as the currencies: the 113 rows below are inserted only
            // when the country table has no rows at all.
            if (!context.Set<CountryDictionaryEntity>().Any())
            {
                // The only row with Homeland true; every other row sets it to false. Its NationId
                // comes from PolandCountryCode, and it is one of the rows marked
                // IsPriorityCountry. Rows that omit that flag keep its default.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 1,
                    CountryName = "Polska",
                    CountryCode = "PL",
                    Homeland = true,
                    CurrencyId = 1,
                    NationId = PolandCountryCode,
                    IsPriorityCountry = true
                });

                // NationId 255 is written on many rows, so NationId is not unique across
                // countries. A lookup by NationId, like the Europa/Zagranica guard below, works
                // only for a value no other row shares.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 2,
                    CountryName = "Afganistan",
                    CountryCode = "AF",
                    Homeland = false,
                    CurrencyId = 23,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 3,
                    CountryName = "Albania",
                    CountryCode = "AL",
                    Homeland = false,
                    CurrencyId = 3,
                    NationId = 2
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 4,
                    CountryName = "Algieria",
                    CountryCode = "DZ",
                    Homeland = false,
                    CurrencyId = 24,
                    NationId = 255
                });

                // Andora takes the euro's ID 2 without being marked as a priority country.
                // CurrencyId and IsPriorityCountry are set independently on each row.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 5,
                    CountryName = "Andora",
                    CountryCode = "AD",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 3
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 6,
                    CountryName = "Angola",
                    CountryCode = "AO",
                    Homeland = false,
                    CurrencyId = 25,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 7,
                    CountryName = "Arabia Saudyjska",
                    CountryCode = "SA",
                    Homeland = false,
                    CurrencyId = 26,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 8,
                    CountryName = "Argentyna",
                    CountryCode = "AR",
                    Homeland = false,
                    CurrencyId = 27,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 9,
                    CountryName = "Armenia",
                    CountryCode = "AM",
                    Homeland = false,
                    CurrencyId = 28,
                    NationId = 4
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 10,
                    CountryName = "Australia",
                    CountryCode = "AU",
                    Homeland = false,
                    CurrencyId = 29,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 11,
                    CountryName = "Austria",
                    CountryCode = "AT",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 1,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 12,
                    CountryName = "Azerbejdżan",
                    CountryCode = "AZ",
                    Homeland = false,
                    CurrencyId = 30,
                    NationId = 5
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 13,
                    CountryName = "Bangladesz",
                    CountryCode = "BD",
                    Homeland = false,
                    CurrencyId = 31,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 14,
                    CountryName = "Belgia",
                    CountryCode = "BE",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 6,
                    IsPriorityCountry = true
                });

                // IsPriorityCountry is set on some rows outside the euro list too: Białoruś,
                // Bośnia i Hercegowina, Czarnogóra, Rosja, Ukraina, Szwajcaria, Norwegia and
                // Wielka Brytania. Białoruś points at BYR, ID 4.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 15,
                    CountryName = "Białoruś",
                    CountryCode = "BY",
                    Homeland = false,
                    CurrencyId = 4,
                    NationId = 9,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 16,
                    CountryName = "Bośnia i Hercegowina",
                    CountryCode = "BA",
                    Homeland = false,
                    CurrencyId = 32,
                    NationId = 8,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 17,
                    CountryName = "Brazylia",
                    CountryCode = "BR",
                    Homeland = false,
                    CurrencyId = 33,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 18,
                    CountryName = "Bułgaria",
                    CountryCode = "BG",
                    Homeland = false,
                    CurrencyId = 5,
                    NationId = 7,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 19,
                    CountryName = "Chile",
                    CountryCode = "CL",
                    Homeland = false,
                    CurrencyId = 34,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 20,
                    CountryName = "Chiny",
                    CountryCode = "CN",
                    Homeland = false,
                    CurrencyId = 35,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 21,
                    CountryName = "Chorwacja",
                    CountryCode = "HR",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 25,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 22,
                    CountryName = "Cypr",
                    CountryCode = "CY",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 11
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 23,
                    CountryName = "Czarnogóra",
                    CountryCode = "ME",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 52,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 24,
                    CountryName = "Czechy",
                    CountryCode = "CZ",
                    Homeland = false,
                    CurrencyId = 7,
                    NationId = 12,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 25,
                    CountryName = "Dania",
                    CountryCode = "DK",
                    Homeland = false,
                    CurrencyId = 8,
                    NationId = 14,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 26,
                    CountryName = "Egipt",
                    CountryCode = "EG",
                    Homeland = false,
                    CurrencyId = 36,
                    NationId = 255
                });

                // Ekwador uses CurrencyId 37 (USD), like Stany Zjednoczone Ameryki and Zimbabwe
                // further down.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 27,
                    CountryName = "Ekwador",
                    CountryCode = "EC",
                    Homeland = false,
                    CurrencyId = 37,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 28,
                    CountryName = "Estonia",
                    CountryCode = "EE",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 16,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 29,
                    CountryName = "Etiopia",
                    CountryCode = "ET",
                    Homeland = false,
                    CurrencyId = 38,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 30,
                    CountryName = "Finlandia",
                    CountryCode = "FI",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 18,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 31,
                    CountryName = "Francja",
                    CountryCode = "FR",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 17,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 32,
                    CountryName = "Grecja",
                    CountryCode = "GR",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 23
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 33,
                    CountryName = "Gruzja",
                    CountryCode = "GE",
                    Homeland = false,
                    CurrencyId = 39,
                    NationId = 22
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 34,
                    CountryName = "Hiszpania",
                    CountryCode = "ES",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 15,
                    IsPriorityCountry = true
                });

                // The only row that sets Alias, so Holandia is stored alongside the CountryName
                // Niderlandy. NationId 38 matches HollandCountryCode.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 35,
                    CountryName = "Niderlandy",
                    Alias = "Holandia",
                    CountryCode = "NL",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 38,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 36,
                    CountryName = "Indie",
                    CountryCode = "IN",
                    Homeland = false,
                    CurrencyId = 40,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 37,
                    CountryName = "Indonezja",
                    CountryCode = "ID",
                    Homeland = false,
                    CurrencyId = 41,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 38,
                    CountryName = "Irak",
                    CountryCode = "IQ",
                    Homeland = false,
                    CurrencyId = 42,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 39,
                    CountryName = "Iran",
                    CountryCode = "IR",
                    Homeland = false,
                    CurrencyId = 43,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 40,
                    CountryName = "Irlandia",
                    CountryCode = "IE",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 27
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 41,
                    CountryName = "Islandia",
                    CountryCode = "IS",
                    Homeland = false,
                    CurrencyId = 9,
                    NationId = 28
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 42,
                    CountryName = "Izrael",
                    CountryCode = "IL",
                    Homeland = false,
                    CurrencyId = 44,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 43,
                    CountryName = "Japonia",
                    CountryCode = "JP",
                    Homeland = false,
                    CurrencyId = 45,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 44,
                    CountryName = "Jemen",
                    CountryCode = "YE",
                    Homeland = false,
                    CurrencyId = 46,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 45,
                    CountryName = "Jordania",
                    CountryCode = "JO",
                    Homeland = false,
                    CurrencyId = 47,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 46,
                    CountryName = "Kambodża",
                    CountryCode = "KH",
                    Homeland = false,
                    CurrencyId = 48,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 47,
                    CountryName = "Kanada",
                    CountryCode = "CA",
                    Homeland = false,
                    CurrencyId = 49,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 48,
                    CountryName = "Katar",
                    CountryCode = "QA",
                    Homeland = false,
                    CurrencyId = 50,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 49,
                    CountryName = "Kazachstan",
                    CountryCode = "KZ",
                    Homeland = false,
                    CurrencyId = 51,
                    NationId = 29
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 50,
                    CountryName = "Kenia",
                    CountryCode = "KE",
                    Homeland = false,
                    CurrencyId = 52,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 51,
                    CountryName = "Kirgistan",
                    CountryCode = "KG",
                    Homeland = false,
                    CurrencyId = 53,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 52,
                    CountryName = "Kolumbia",
                    CountryCode = "CO",
                    Homeland = false,
                    CurrencyId = 54,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 53,
                    CountryName = "Demokratyczna Republika Konga",
                    CountryCode = "CD",
                    Homeland = false,
                    CurrencyId = 55,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 54,
                    CountryName = "Korea Południowa",
                    CountryCode = "KR",
                    Homeland = false,
                    CurrencyId = 56,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 55,
                    CountryName = "Korea Północna",
                    CountryCode = "KP",
                    Homeland = false,
                    CurrencyId = 57,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 56,
                    CountryName = "Kostaryka",
                    CountryCode = "CR",
                    Homeland = false,
                    CurrencyId = 58,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 57,
                    CountryName = "Kuba",
                    CountryCode = "CU",
                    Homeland = false,
                    CurrencyId = 59,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 58,
                    CountryName = "Kuwejt",
                    CountryCode = "KW",
                    Homeland = false,
                    CurrencyId = 60,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 59,
                    CountryName = "Laos",
                    CountryCode = "LA",
                    Homeland = false,
                    CurrencyId = 61,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 60,
                    CountryName = "Liban",
                    CountryCode = "LB",
                    Homeland = false,
                    CurrencyId = 62,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 61,
                    CountryName = "Libia",
                    CountryCode = "LY",
                    Homeland = false,
                    CurrencyId = 63,
                    NationId = 255
                });

                // Liechtenstein and Szwajcaria both take CurrencyId 10 (CHF), but they have
                // different NationId values (19 and 10).
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 62,
                    CountryName = "Liechtenstein",
                    CountryCode = "LI",
                    Homeland = false,
                    CurrencyId = 10,
                    NationId = 19
                });

                // Litwa points at LTL (ID 11), and Łotwa below points at LVL (ID 12). Both are
                // priority countries.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 63,
                    CountryName = "Litwa",
                    CountryCode = "LT",
                    Homeland = false,
                    CurrencyId = 11,
                    NationId = 31,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 64,
                    CountryName = "Luksemburg",
                    CountryCode = "LU",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 30,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 65,
                    CountryName = "Łotwa",
                    CountryCode = "LV",
                    Homeland = false,
                    CurrencyId = 12,
                    NationId = 32,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 66,
                    CountryName = "Macedonia",
                    CountryCode = "MK",
                    Homeland = false,
                    CurrencyId = 13,
                    NationId = 36
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 67,
                    CountryName = "Malezja",
                    CountryCode = "MY",
                    Homeland = false,
                    CurrencyId = 64,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 68,
                    CountryName = "Malta",
                    CountryCode = "MT",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 33
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 69,
                    CountryName = "Maroko",
                    CountryCode = "MA",
                    Homeland = false,
                    CurrencyId = 65,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 70,
                    CountryName = "Meksyk",
                    CountryCode = "MX",
                    Homeland = false,
                    CurrencyId = 66,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 71,
                    CountryName = "Mołdawia",
                    CountryCode = "MD",
                    Homeland = false,
                    CurrencyId = 14,
                    NationId = 35
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 72,
                    CountryName = "Monako",
                    CountryCode = "MC",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 34
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 73,
                    CountryName = "Mongolia",
                    CountryCode = "MN",
                    Homeland = false,
                    CurrencyId = 67,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 74,
                    CountryName = "Niemcy",
                    CountryCode = "DE",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 13,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 75,
                    CountryName = "Nigeria",
                    CountryCode = "NG",
                    Homeland = false,
                    CurrencyId = 68,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 76,
                    CountryName = "Norwegia",
                    CountryCode = "NO",
                    Homeland = false,
                    CurrencyId = 15,
                    NationId = 37,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 77,
                    CountryName = "Nowa Zelandia",
                    CountryCode = "NZ",
                    Homeland = false,
                    CurrencyId = 69,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 78,
                    CountryName = "Oman",
                    CountryCode = "OM",
                    Homeland = false,
                    CurrencyId = 70,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 79,
                    CountryName = "Pakistan",
                    CountryCode = "PK",
                    Homeland = false,
                    CurrencyId = 71,
                    NationId = 255
                });

                // Uses CurrencyId 44 (ILS), the same value as Izrael.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 80,
                    CountryName = "Palestyńska Władza Narodowa",
                    CountryCode = "PS",
                    Homeland = false,
                    CurrencyId = 44,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 81,
                    CountryName = "Panama",
                    CountryCode = "PA",
                    Homeland = false,
                    CurrencyId = 72,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 82,
                    CountryName = "Peru",
                    CountryCode = "PE",
                    Homeland = false,
                    CurrencyId = 73,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 83,
                    CountryName = "Portugalia",
                    CountryCode = "PT",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 39,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 84,
                    CountryName = "Republika Południowej Afryki",
                    CountryCode = "ZA",
                    Homeland = false,
                    CurrencyId = 74,
                    NationId = 255
                });

                // Senegal and Wybrzeże Kości Słoniowej (row 111) both use CurrencyId 75 (XOF).
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 85,
                    CountryName = "Senegal",
                    CountryCode = "SN",
                    Homeland = false,
                    CurrencyId = 75,
                    NationId = 255
                });

                // Rosja is placed after Senegal, out of alphabetical order, but the IDs stay
                // consecutive. Only the ID matters for references. CurrencyId 16 is RUB, not the
                // other "rubel" row, BYR (ID 4).
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 86,
                    CountryName = "Rosja",
                    CountryCode = "RU",
                    Homeland = false,
                    CurrencyId = 16,
                    NationId = 43,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 87,
                    CountryName = "Rumunia",
                    CountryCode = "RO",
                    Homeland = false,
                    CurrencyId = 17,
                    NationId = 41,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 88,
                    CountryName = "San Marino",
                    CountryCode = "SM",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 42
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 89,
                    CountryName = "Serbia",
                    CountryCode = "RS",
                    Homeland = false,
                    CurrencyId = 18,
                    NationId = 53
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 90,
                    CountryName = "Singapur",
                    CountryCode = "SG",
                    Homeland = false,
                    CurrencyId = 76,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 91,
                    CountryName = "Słowacja",
                    CountryCode = "SK",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 45,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 92,
                    CountryName = "Słowenia",
                    CountryCode = "SI",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 46
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 93,
                    CountryName = "Stany Zjednoczone Ameryki",
                    CountryCode = "US",
                    Homeland = false,
                    CurrencyId = 37,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 94,
                    CountryName = "Syria",
                    CountryCode = "SY",
                    Homeland = false,
                    CurrencyId = 77,
                    NationId = 255
                });

                // Here NationId and CurrencyId are both 10. They belong to different tables:
                // NationId matches SwitzerlandCountryCode, and CurrencyId matches the CHF row.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 95,
                    CountryName = "Szwajcaria",
                    CountryCode = "CH",
                    Homeland = false,
                    CurrencyId = 10,
                    NationId = 10,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 96,
                    CountryName = "Szwecja",
                    CountryCode = "SE",
                    Homeland = false,
                    CurrencyId = 19,
                    NationId = 44,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 97,
                    CountryName = "Tadżykistan",
                    CountryCode = "TJ",
                    Homeland = false,
                    CurrencyId = 78,
                    NationId = 55
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 98,
                    CountryName = "Tajlandia",
                    CountryCode = "TH",
                    Homeland = false,
                    CurrencyId = 79,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 99,
                    CountryName = "Tanzania",
                    CountryCode = "TZ",
                    Homeland = false,
                    CurrencyId = 80,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 100,
                    CountryName = "Tunezja",
                    CountryCode = "TN",
                    Homeland = false,
                    CurrencyId = 81,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 101,
                    CountryName = "Turcja",
                    CountryCode = "TR",
                    Homeland = false,
                    CurrencyId = 82,
                    NationId = 48
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 102,
                    CountryName = "Turkmenistan",
                    CountryCode = "TM",
                    Homeland = false,
                    CurrencyId = 83,
                    NationId = 47
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 103,
                    CountryName = "Ukraina",
                    CountryCode = "UA",
                    Homeland = false,
                    CurrencyId = 20,
                    NationId = 49,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 104,
                    CountryName = "Urugwaj",
                    CountryCode = "UY",
                    Homeland = false,
                    CurrencyId = 84,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 105,
                    CountryName = "Uzbekistan",
                    CountryCode = "UZ",
                    Homeland = false,
                    CurrencyId = 85,
                    NationId = 54
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 106,
                    CountryName = "Wenezuela",
                    CountryCode = "VE",
                    Homeland = false,
                    CurrencyId = 86,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 107,
                    CountryName = "Węgry",
                    CountryCode = "HU",
                    Homeland = false,
                    CurrencyId = 21,
                    NationId = 24,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 108,
                    CountryName = "Wielka Brytania",
                    CountryCode = "GB",
                    Homeland = false,
                    CurrencyId = 22,
                    NationId = 21,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 109,
                    CountryName = "Wietnam",
                    CountryCode = "VN",
                    Homeland = false,
                    CurrencyId = 87,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 110,
                    CountryName = "Włochy",
                    CountryCode = "IT",
                    Homeland = false,
                    CurrencyId = 2,
                    NationId = 26,
                    IsPriorityCountry = true
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 111,
                    CountryName = "Wybrzeże Kości Słoniowej",
                    CountryCode = "CI",
                    Homeland = false,
                    CurrencyId = 75,
                    NationId = 255
                });

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 112,
                    CountryName = "Zimbabwe",
                    CountryCode = "ZW",
                    Homeland = false,
                    CurrencyId = 37,
                    NationId = 255
                });

                // Row 113 is the last one in the bulk country block; it uses currency ID 88 (AED).
                // The blocks below continue with IDs 114 to 116.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 113,
                    CountryName = "Zjednoczone Emiraty Arabskie",
                    CountryCode = "AE",
                    Homeland = false,
                    CurrencyId = 88,
                    NationId = 255
                });

                // All 113 country rows are saved together, before the per-code checks below look
                // up PH, EU and MW.
                context.SaveChanges();
            }

            // Keyed on CountryCode "PH". The currency is fetched with First, which throws when no
            // PHP row exists. The PHP block earlier in this method prevents that, because it has
            // already been saved. CurrencyId is taken from the fetched row rather than a literal,
            // so it follows whatever ID the PHP row actually has.
            if (!context.Set<CountryDictionaryEntity>().Any(x => x.CountryCode == "PH"))
            {
                var CurrencyPH = context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "PHP");

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 114,
                    CountryName = "Republika Filipin",
                    CountryCode = "PH",
                    Homeland = false,
                    CurrencyId = CurrencyPH.CurrencyDictionaryEntityId,
                    NationId = 255
                });

                // Saved right away, so this row exists before the next two blocks run their own
                // checks.
                context.SaveChanges();
            }


            // Guarded by NationId equal to EuropeCountryCode (500) rather than by the "EU" code.
            // Because no other row uses 500, the check matches only this row. The euro is looked
            // up by CurrencyCode, so this row does not depend on EUR keeping ID 2.
            if (!context.Set<CountryDictionaryEntity>().Any(x => x.NationId == EuropeCountryCode))
            {
                var euroCurrency = context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "EUR");

                // Gets CountryCode "EU", Homeland false and IsPriorityCountry true, with ID 115
                // following the Philippines row.
                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 115,
                    CountryName = "Europa/Zagranica",
                    CountryCode = "EU",
                    Homeland = false,
                    IsPriorityCountry = true,
                    CurrencyId = euroCurrency.CurrencyDictionaryEntityId,
                    NationId = EuropeCountryCode
                });

                context.SaveChanges();
            }

            // Keyed on CountryCode "MW". The local variable keeps the name CurrencyPH but holds
            // the MWK row, which the MWK currency block earlier in this method has already saved.
            // As with PH, First throws if that currency is absent.
            if (!context.Set<CountryDictionaryEntity>().Any(x => x.CountryCode == "MW"))
            {
                var CurrencyPH = context.Set<CurrencyDictionaryEntity>().First(x => x.CurrencyCode == "MWK");

                context.Set<CountryDictionaryEntity>().Add(new CountryDictionaryEntity
                {
                    CountryDictionaryEntityId = 116,
                    CountryName = "Malawi",
                    CountryCode = "MW",
                    Homeland = false,
                    CurrencyId = CurrencyPH.CurrencyDictionaryEntityId,
                    NationId = 255
                });

                context.SaveChanges();
            }


            // Payment methods follow the same rule: IDs 1 to 3 are added only when the table is
            // empty.
            if (!context.Set<PaymentMethodDictionaryEntity>().Any())
            {
                context.Set<PaymentMethodDictionaryEntity>().Add(new PaymentMethodDictionaryEntity
                {
                    PaymentMethodDictionaryEntityId = 1,
                    Name = "Gotówka"
                });

                context.Set<PaymentMethodDictionaryEntity>().Add(new PaymentMethodDictionaryEntity
                {
                    PaymentMethodDictionaryEntityId = 2,
                    Name = "Karta płatnicza"
                });

                context.Set<PaymentMethodDictionaryEntity>().Add(new PaymentMethodDictionaryEntity
                {
                    PaymentMethodDictionaryEntityId = 3,
                    Name = "Przelew"
                });

                context.SaveChanges();
            }

            // One name check covers two inserts. When no row is named "Inne", both "Lista płac"
            // (ID 4) and "Inne" (ID 5) are added. When "Inne" exists, neither is added.
            if (!context.Set<PaymentMethodDictionaryEntity>().Any(x => x.Name == "Inne"))
            {
                context.Set<PaymentMethodDictionaryEntity>().Add(new PaymentMethodDictionaryEntity
                {
                    PaymentMethodDictionaryEntityId = 4,
                    Name = "Lista płac"
                });

                context.Set<PaymentMethodDictionaryEntity>().Add(new PaymentMethodDictionaryEntity
                {
                    PaymentMethodDictionaryEntityId = 5,
                    Name = "Inne"
                });

                // Saves both payment rows together, which ends the dictionary seeding before Seed
                // moves on to the initializer objects.
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Adds at most one company. Example: with the parameterless constructor, _companyName is
        /// null and nothing is added even on an empty database. With a non-empty name, a database
        /// that already has any company row also gets nothing.
        /// </summary>
        private void InsertInitialCompanyData(TachoContext context)
        {
            if (!context.Set<CompanyEntity>().Any() && !string.IsNullOrEmpty(_companyName))
            {
                // Only Name is set; every other CompanyEntity property is left as the object
                // initializer creates it.
                context.Set<CompanyEntity>().Add(new CompanyEntity
                {
                    Name = _companyName,
                });

                // A failure here throws out of Seed, so the trip-allowance initializer that
                // follows does not run.
                context.SaveChanges();
            }
        }
    }
}
