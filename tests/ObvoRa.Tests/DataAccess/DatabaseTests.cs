/*
 * Creates fresh company and administration databases from the EF models for each fixture instance,
 * and tests the unit-of-work layer over them. The checks cover commit with user stamps and
 * after-commit actions, rollback on dispose, read-only units, bulk insert, delete and update by
 * expression, collection sync and the migrator's pending check. They also run migrations by hand
 * on rows stored under the older schema and cover the administration unit of work and its index
 * seed. Writes go through UnitOfWorkFactory connections, and each check reads back on a new
 * connection after the writer is disposed. Migrate turns one DbMigration into SQL with EF's SQL
 * Server generator and runs it straight on a context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Reflection;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Entities.Administration;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataAccess.Implementation.Migrations;
using Xunit;

namespace ObvoRa.Tests.DataAccess
{
    /// <summary>
    /// A company and an administration database created from the EF models on the SQL Server
    /// stand-in (stubs/SqlServer), whose address comes from OBVORA_SQLSERVER (default 127.0.0.1,14330).
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            // The tick count gives both databases new names for each fixture instance, so rows
            // left by an earlier run never meet these tests.
            var suffix = DateTime.UtcNow.Ticks.ToString();
            var server = Environment.GetEnvironmentVariable("OBVORA_SQLSERVER") ?? "127.0.0.1,14330";
            Company = new TestDatabase { Server = server, DatabaseName = "DataAccessTests" + suffix };
            Administration = new TestDatabase { Server = server, DatabaseName = "DataAccessAdminTests" + suffix };
            using (var context = Company.CreateContext())
            {
                ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
            }
            // Company.CreateContext above gives the company context; the cast picks the
            // administration context from the same TestDatabase type.
            using (var context = ((ITachoDbContextFactory<AdministrationTachoContext>)Administration).CreateContext())
            {
                ((IObjectContextAdapter)context).ObjectContext.CreateDatabase();
            }
        }

        public TestDatabase Company { get; }

        public TestDatabase Administration { get; }
    }

    [Collection("DataAccess")]
    public class DatabaseTests : IClassFixture<DatabaseFixture>
    {
        private readonly UnitOfWorkFactory _factory;
        private readonly DatabaseFixture _databases;

        public DatabaseTests(DatabaseFixture databases)
        {
            _databases = databases;
            // Every unit of work here works on the company database.
            _factory = new UnitOfWorkFactory(databases.Company);
        }

        /// <summary>
        /// Fixed ids and codes; each test uses its own, as all tests of the class share one
        /// database. The code doubles as the name.
        /// </summary>
        private static CurrencyDictionaryEntity Currency(int id, string code) => new CurrencyDictionaryEntity { CurrencyDictionaryEntityId = id, CurrencyCode = code, CurrencyName = code };

        private List<string> Codes(Func<CurrencyDictionaryEntity, bool> filter)
        {
            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                // GetAll().ToList() loads every currency first, since filter is a plain delegate
                // run in memory. Codes come back sorted, so assertions can compare arrays in
                // order.
                return unitOfWork.CurrencyEntries.GetAll().ToList().Where(filter).Select(x => x.CurrencyCode).OrderBy(x => x).ToList();
            }
        }

        [Fact]
        public void CommitSavesStampsTheUserAndRunsAfterCommitActions()
        {
            // Set only by the after-commit action and checked after the unit is disposed.
            var committed = false;
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                unitOfWork.CurrencyEntries.Add(Currency(101, "CMT"));
                unitOfWork.AddAfterCommitAction(() => committed = true);
                unitOfWork.Commit();
            }

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                // Commit fills both CreatedBy and ModifiedBy with tester on a new row.
                Assert.Equal("tester", unitOfWork.CurrencyEntries.GetByExpression(x => x.CurrencyCode == "CMT").ModifiedBy);
                Assert.Equal("tester", unitOfWork.CurrencyEntries.GetByExpression(x => x.CurrencyCode == "CMT").CreatedBy);
            }
            Assert.True(committed);
        }

        [Fact]
        public void UpdateKeepsTheCreatorAndStampsTheModifier()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                unitOfWork.CurrencyEntries.Add(Currency(111, "UPD"));
                unitOfWork.Commit();
                // Writes CreatedBy straight to the row by expression, so the later commit must
                // leave it alone.
                unitOfWork.CurrencyEntries.UpdateByExpression(x => x.CurrencyCode == "UPD", nameof(CurrencyDictionaryEntity.CreatedBy), "kierownik");
                unitOfWork.Commit();
            }

            using (var unitOfWork = _factory.CreateNewConnection())
            {
                // A tracked change to another column; the commit stamps ModifiedBy only.
                unitOfWork.CurrencyEntries.FindWithTracking(x => x.CurrencyCode == "UPD").Single().CurrencyName = "zmieniona";
                unitOfWork.Commit();
            }

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                var currency = unitOfWork.CurrencyEntries.GetByExpression(x => x.CurrencyCode == "UPD");
                Assert.Equal("zmieniona", currency.CurrencyName);
                Assert.Equal("kierownik", currency.CreatedBy);
                Assert.Equal("tester", currency.ModifiedBy);
            }
        }

        [Fact]
        public void DisposeWithoutCommitRollsBack()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                unitOfWork.CurrencyEntries.Add(Currency(102, "RBK"));
                // SaveChanges writes within the unit's transaction; disposing without Commit rolls
                // it back, so no RBK row remains.
                unitOfWork.SaveChanges();
            }

            Assert.Empty(Codes(x => x.CurrencyCode == "RBK"));
        }

        [Fact]
        public void ReadOnlyUnitOfWorkSavesNothing()
        {
            using (var unitOfWork = _factory.GetConnectionForCurrentThread(readOnly: true))
            {
                unitOfWork.CurrencyEntries.Add(Currency(105, "RO1"));
                // Adding is accepted; only Commit throws, and nothing is written.
                Assert.Throws<InvalidOperationException>(() => unitOfWork.Commit());
            }

            Assert.Empty(Codes(x => x.CurrencyCode.StartsWith("RO")));
        }

        [Fact]
        public void CollectionsAreBulkInsertedInTheTransactionWithTheUserStamped()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                unitOfWork.CurrencyEntries.Add(new List<CurrencyDictionaryEntity> { Currency(103, "BK1"), Currency(104, "BK2") });
                // The raw count runs in the same unit before Commit and already sees both rows
                // with CreatedBy stamped, so the bulk insert happens inside the open transaction
                // with the stamps applied.
                Assert.Equal(2, unitOfWork.ExecuteSql<int>("SELECT COUNT(*) FROM CurrencyDictionaryEntities WHERE CreatedBy = @user AND CurrencyCode LIKE @code",
                    new Dictionary<string, object> { { "@user", "tester" }, { "@code", "BK%" } }).Single());
                unitOfWork.Commit();
            }

            Assert.Equal(new[] { "BK1", "BK2" }, Codes(x => x.CurrencyCode.StartsWith("BK")));
        }

        [Fact]
        public void DeleteAndUpdateByExpressionTouchOnlyMatchingRows()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                unitOfWork.CurrencyEntries.Add(new List<CurrencyDictionaryEntity> { Currency(105, "EX1"), Currency(106, "EX2"), Currency(107, "EX3") });
                // Both expression calls run before Commit, on rows added in the same unit.
                unitOfWork.CurrencyEntries.DeleteByExpression(x => x.CurrencyCode == "EX1");
                unitOfWork.CurrencyEntries.UpdateByExpression(x => x.CurrencyCode == "EX2", nameof(CurrencyDictionaryEntity.CurrencyName), "zmieniona");
                unitOfWork.Commit();
            }

            // EX1 is deleted; of the rest, only EX2 is renamed.
            Assert.Equal(new[] { "EX2", "EX3" }, Codes(x => x.CurrencyCode.StartsWith("EX")));
            Assert.Equal(new[] { "EX2" }, Codes(x => x.CurrencyName == "zmieniona"));
        }

        [Fact]
        public void SynchronizeCollectionAddsUpdatesAndDeletes()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                unitOfWork.CurrencyEntries.Add(new List<CurrencyDictionaryEntity> { Currency(108, "SY1"), Currency(109, "SY2") });
                unitOfWork.Commit();
            }

            using (var unitOfWork = _factory.CreateNewConnection())
            {
                // Tracked originals SY1 and SY2, loaded in this unit.
                var original = unitOfWork.CurrencyEntries.FindWithTracking(x => x.CurrencyCode.StartsWith("SY")).ToList();
                var modified = new List<CurrencyDictionaryEntity> { Currency(109, "SY2"), Currency(110, "SY3") };
                modified[0].CurrencyName = "nowa";
                // Matched by id: 109 is in both lists and takes the new name, 110 is only in
                // modified and is added, 108 is only in original and is deleted.
                unitOfWork.CurrencyEntries.SynchronizeCollection(modified, original, x => x.CurrencyDictionaryEntityId);
                unitOfWork.Commit();
            }

            Assert.Equal(new[] { "SY2", "SY3" }, Codes(x => x.CurrencyCode.StartsWith("SY")));
            Assert.Equal(new[] { "SY2" }, Codes(x => x.CurrencyName == "nowa"));
        }

        [Fact]
        public void DatabaseCreatedFromTheModelHasMigrationsPending()
        {
            // Set before the migrator is built; being static, it stays pointed at this database
            // for later tests.
            MigrationContextFactory.ContextFactory = _databases.Company;
            var migrator = new TachoDatabaseMigrator(_databases.Company.DatabaseName, _factory);

            // A database made by CreateDatabase has no migration history, so migrations are
            // reported pending even though the database exists.
            Assert.True(migrator.IsMigrationPending());
            Assert.True(migrator.DatabaseExists());
        }

        /// <summary>Runs a migration's Up on the database as EF's SQL Server migration generator writes it.</summary>
        private static void Migrate(DbContext context, DbMigration migration)
        {
            // Up only records operations on the migration; they are read back from DbMigration's
            // non-public Operations property by reflection.
            migration.Up();
            var operations = (IEnumerable<MigrationOperation>)typeof(DbMigration).GetProperty("Operations", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(migration);
            // 2008 is the provider manifest token given to the generator. Each statement runs with
            // DoNotEnsureTransaction, so EF opens no transaction of its own around it.
            foreach (var statement in new SqlServerMigrationSqlGenerator().Generate(operations, "2008"))
            {
                context.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, statement.Sql);
            }
        }

        [Fact]
        public void DriverCardMigrationRunsOnStoredVehicleEventsAndFaults()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                // One vehicle identification shared by the event and the fault.
                var vehicle = new VehicleIdentificationEntity { RegistrationNumber = "WX54321", NotNormalizedRegistrationNumber = "WX 54321", RegistrationCountryCode = 41, Vehicle = new VehicleEntity { IsActive = true, RegistryNumber = "WX54321" } };
                unitOfWork.VehicleEvents.Add(new VehicleEventEntity { Type = "MIG", BeginTime = new DateTime(2017, 4, 1), EndTime = new DateTime(2017, 4, 1, 1, 0, 0), VehicleIdentification = vehicle });
                unitOfWork.VehicleFaults.Add(new VehicleFaultEntity { Type = "MIG", BeginTime = new DateTime(2017, 4, 1), EndTime = new DateTime(2017, 4, 1, 1, 0, 0), VehicleIdentification = vehicle });
                unitOfWork.Commit();
            }

            // Raw SQL on a plain context, outside the unit-of-work layer.
            using (var context = _databases.Company.CreateContext())
            {
                // The tables as they were before the migration (PostgreSQL drops the column's index and key with it).
                context.Database.ExecuteSqlCommand("ALTER TABLE [dbo].[VehicleEventEntities] DROP COLUMN [DriverCardEntityId]");
                // Both tables lose the column the migration adds back, so the migration meets rows
                // stored before it.
                context.Database.ExecuteSqlCommand("ALTER TABLE [dbo].[VehicleFaultEntities] DROP COLUMN [DriverCardEntityId]");
                // The migration runs against the existing rows; the assertions below expect the
                // re-added column to be null on them.
                Migrate(context, new AddFaultAndEventDriverId());
            }

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                Assert.Null(unitOfWork.VehicleEvents.GetByExpression(x => x.Type == "MIG").DriverCardEntityId);
                Assert.Null(unitOfWork.VehicleFaults.GetByExpression(x => x.Type == "MIG").DriverCardEntityId);
            }
        }

        [Fact]
        public void CurrencyMigrationRunsOnStoredForeignCountryAmounts()
        {
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                // A homeland country with its own currency; its id fills every country reference
                // of the driver and amounts rows.
                var poland = new CountryDictionaryEntity { CountryName = "Polska", CountryCode = "PL", NationId = 40, Homeland = true, Currency = Currency(112, "MG1") };
                unitOfWork.CountriesEntries.Add(poland);
                unitOfWork.Commit();
                // The id is read only after Commit has stored the country.
                var id = poland.CountryDictionaryEntityId;
                var driver = new DriverEntity { IsActive = true, Name = "Adam", Surname = "Kierowca", BirthCountryId = id, NationalityId = id, CountryId = id, DriverIdCardNumberIssuingCountryId = id, A1CertificateIssuerId = id };
                unitOfWork.Drivers.Add(driver);
                // Each Commit stores an entity whose id the next one refers to.
                unitOfWork.Commit();
                var amounts = new TimesheetForeignCountryAmountsEntity { PeriodStartDate = new DateTime(2022, 2, 1), PeriodEndDate = new DateTime(2022, 2, 3), CountryDictionaryEntityId = id, HomelandCountryEntityId = id, AmountToPay = 100m };
                // The amounts row is stored through the timesheet and its part, not on its own.
                unitOfWork.TimesheetRepository.Add(new TimesheetEntity { DriverEntityId = driver.DriverEntityId, TimesheetParts = new List<TimesheetPartEntity> { new TimesheetPartEntity { MonthFirstDay = new DateTime(2022, 2, 1), CalculationDate = new DateTime(2022, 2, 10), ApplicationVersion = "1.0", PartForeignAmounts = new List<TimesheetForeignCountryAmountsEntity> { amounts } } } });
                unitOfWork.Commit();
            }

            using (var context = _databases.Company.CreateContext())
            {
                // The table as it was before the migration (PostgreSQL drops the column's index and key with it).
                context.Database.ExecuteSqlCommand("ALTER TABLE [dbo].[TimesheetForeignCountryAmountsEntities] DROP COLUMN [CurrencyDictionaryEntityId]");
                // Unlike the two tests above, the dropped column is the one this migration adds
                // back.
                Migrate(context, new MinimalCountryRateConfigurationEntity_add_Currency());
            }

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                // The row is found by its amount; the column the migration added is null on it.
                Assert.Null(unitOfWork.TimesheetForeignCountryAmountsRepository.GetByExpression(x => x.AmountToPay == 100m).CurrencyDictionaryEntityId);
            }
        }

        [Fact]
        public void PolishRatesMigrationAddsTheMonthAndHourRatesToThePolishConfigurations()
        {
            // One Overall and one PerHour configuration, stored before the migration runs.
            var month = new MinimalCountryRateConfigurationEntity { ExchangeRateType = MinimalCountryRateConfigurationEntity.ExchangeRateTypes.Overall };
            var hour = new MinimalCountryRateConfigurationEntity { ExchangeRateType = MinimalCountryRateConfigurationEntity.ExchangeRateTypes.PerHour };
            using (var unitOfWork = _factory.CreateNewConnection())
            {
                unitOfWork.MinimalCountryRateConfigurations.Add(month);
                unitOfWork.MinimalCountryRateConfigurations.Add(hour);
                unitOfWork.Commit();
            }

            using (var context = _databases.Company.CreateContext())
            {
                // No column is dropped first here; the migration runs on the two configurations
                // just stored.
                Migrate(context, new PolishMinimalRates_01_2024());
            }

            using (var unitOfWork = _factory.CreateNewConnection(false))
            {
                // Values are taken from the migration's start day and matched to each
                // configuration by its stored id.
                var rates = unitOfWork.MinimalCountryRateConfigurationValues.GetAll().Where(x => x.DateFrom == new DateTime(2024, 1, 1)).ToList();
                Assert.Equal(4242m, rates.Single(x => x.MinimalCountryRateConfigurationEntityId == month.MinimalCountryRateConfigurationEntityId).RateValue);
                Assert.Equal(27.70m, rates.Single(x => x.MinimalCountryRateConfigurationEntityId == hour.MinimalCountryRateConfigurationEntityId).RateValue);
            }
        }

        [Fact]
        public void AdministrationUnitOfWorkSavesUsers()
        {
            // A factory over the administration database, used like the company one.
            var factory = new AdministrationUnitOfWorkFactory(_databases.Administration);
            using (var unitOfWork = factory.GetConnectionForCurrentThread())
            {
                unitOfWork.Users.Add(new UserEntity { Login = "kierownik", Role = UserRole.Manager });
                unitOfWork.Commit();
            }

            using (var unitOfWork = factory.CreateNewConnection(false))
            {
                Assert.Equal(UserRole.Manager, unitOfWork.Users.GetByExpression(x => x.Login == "kierownik").Role);
            }
        }

        [Fact]
        public void AdministrationSeedIndexesTheActiveDriversLogColumns()
        {
            using (var context = ((ITachoDbContextFactory<AdministrationTachoContext>)_databases.Administration).CreateContext())
            {
                // The administration migrations Configuration type is looked up by name in the
                // data-access assembly, and its non-public CreateSpecialIndexes is called by
                // reflection on a fresh instance with this context.
                var configuration = typeof(AdministrationTachoContext).Assembly.GetType("ObvoRa.DataAccess.Administration.Migrations.Configuration");
                configuration.GetMethod("CreateSpecialIndexes", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Activator.CreateInstance(configuration), new object[] { context });
                // Two indexes whose names contain IX_ActiveDriversLogs_P are expected in
                // sysindexes.
                Assert.Equal(2, context.Database.SqlQuery<int>("SELECT COUNT(*) FROM sysindexes WHERE name LIKE '%IX_ActiveDriversLogs_P%'").Single());
            }
        }
    }
}
