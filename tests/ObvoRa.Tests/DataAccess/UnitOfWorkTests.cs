/*
 * Tests unit-of-work factories, repositories and migrators on contexts from TestDatabase, with no
 * server listening. Each check uses only EF change tracking, model building or local data, so
 * nothing is sent. _database.LastContext exposes the context of the latest unit of work, so tests
 * can read entry states and configuration directly.
 */
using System;
using System.Data.Entity;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Administration.Migrations;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataAccess.Implementation.Migrations;
using ObvoRa.DataAccess.Implementation.Migrator;
using Xunit;

namespace ObvoRa.Tests.DataAccess
{
    /// <summary>
    /// Tests in one collection run one after another. The last test sets static context factories,
    /// which other tests could otherwise see mid-run.
    /// </summary>
    [Collection("DataAccess")]
    public class UnitOfWorkTests
    {
        private readonly TestDatabase _database = new TestDatabase();

        [Fact]
        public void OneThreadSharesItsUnitOfWorkUntilTheLastUserDisposesIt()
        {
            var factory = new UnitOfWorkFactory(_database);
            // Both calls on one thread return the same unit of work. It is disposed only when the
            // last holder disposes it, after which the thread gets a new one.
            var first = factory.GetConnectionForCurrentThread(false);
            var second = factory.GetConnectionForCurrentThread(false);

            Assert.Same(first, second);
            second.Dispose();
            Assert.False(first.IsDisposed);
            first.Dispose();
            Assert.True(first.IsDisposed);
            Assert.NotSame(first, factory.GetConnectionForCurrentThread(false));
            // CreateNewConnection is not tied to the thread, and each call returns its own
            // instance.
            Assert.NotSame(factory.CreateNewConnection(false), factory.CreateNewConnection(false));
        }

        [Fact]
        public void UnitOfWorkCheckingThePrefixOpensOnlyTheCompanyDatabase()
        {
            var database = new TestDatabase { DatabaseName = null };
            // With shouldCheckPrefix set, a null database name makes opening throw
            // InvalidOperationException. With a name set, the unit of work opens and closes
            // without error.
            Assert.Throws<InvalidOperationException>(() => new UnitOfWorkFactory(database).CreateNewConnection(false, shouldCheckPrefix: true));
            database.DatabaseName = "Firma";
            new UnitOfWorkFactory(database).CreateNewConnection(false, shouldCheckPrefix: true).Dispose();
        }

        [Fact]
        public void RepositoryTracksAddedUpdatedAndDeletedEntities()
        {
            using (var unitOfWork = new UnitOfWorkFactory(_database).CreateNewConnection(false))
            {
                var driver = new DriverEntity { Name = "Jan", Surname = "Kowalski" };
                var vehicle = new VehicleEntity { VehicleEntityId = 5 };
                var removed = new VehicleEntity { VehicleEntityId = 6 };

                unitOfWork.Drivers.Add(driver);
                unitOfWork.Vehicles.Update(vehicle);
                unitOfWork.Vehicles.Delete(removed);

                // GetLocal finds the added driver among tracked entities, so no query runs.
                Assert.Same(driver, unitOfWork.Drivers.GetLocal(x => x.Surname == "Kowalski"));
                Assert.Equal(EntityState.Added, _database.LastContext.Entry(driver).State);
                Assert.Equal(EntityState.Modified, _database.LastContext.Entry(vehicle).State);
                Assert.Equal(EntityState.Deleted, _database.LastContext.Entry(removed).State);
            }
        }

        [Fact]
        public void UpdateOriginalEntityCopiesChangesAndSkipsEqualEntities()
        {
            using (var unitOfWork = new UnitOfWorkFactory(_database).CreateNewConnection(false))
            {
                var same = new CountryDictionaryEntity { CountryDictionaryEntityId = 1, CountryName = "Polska" };
                var changed = new CountryDictionaryEntity { CountryDictionaryEntityId = 2, CountryName = "Niemcy" };

                // An update whose values match leaves the entity detached. One that differs copies
                // the new name onto it and marks it Modified.
                unitOfWork.CountriesEntries.UpdateOriginalEntity(same, new CountryDictionaryEntity { CountryDictionaryEntityId = 1, CountryName = "Polska" });
                unitOfWork.CountriesEntries.UpdateOriginalEntity(changed, new CountryDictionaryEntity { CountryDictionaryEntityId = 2, CountryName = "Austria" });

                Assert.Equal(EntityState.Detached, _database.LastContext.Entry(same).State);
                Assert.Equal(EntityState.Modified, _database.LastContext.Entry(changed).State);
                Assert.Equal("Austria", changed.CountryName);
            }
        }

        [Fact]
        public void ExpressionsThatMatchNothingSendNoCommand()
        {
            // Nothing listens on the database address, so a command that was sent would throw.
            using (var unitOfWork = new UnitOfWorkFactory(_database).CreateNewConnection(false))
            {
                unitOfWork.Drivers.DeleteByExpression(x => false);
                unitOfWork.Drivers.UpdateByExpression(x => false, nameof(DriverEntity.IsActive), false);
            }
        }

        [Fact]
        public void NoTrackingScopesNestAndRestoreTracking()
        {
            using (var unitOfWork = new UnitOfWorkFactory(_database).CreateNewConnection(false))
            {
                var configuration = _database.LastContext.Configuration;
                // Leaving the inner scope keeps tracking off, because the outer scope is still
                // open. Only leaving the outer scope turns it back on.
                using (unitOfWork.SetNoTracking())
                {
                    using (unitOfWork.SetNoTracking())
                    {
                        Assert.False(configuration.AutoDetectChangesEnabled);
                    }

                    Assert.False(configuration.ProxyCreationEnabled);
                }

                Assert.True(configuration.AutoDetectChangesEnabled);
            }
        }

        [Fact]
        public void CommitRunsTheAfterCommitActionsOnce()
        {
            var runs = 0;
            using (var unitOfWork = new UnitOfWorkFactory(_database).CreateNewConnection(false))
            {
                unitOfWork.AddAfterCommitAction(() => runs++);
                // The second commit must not run the action again, so queued actions are used up
                // by the first commit.
                unitOfWork.Commit();
                unitOfWork.Commit();
            }

            Assert.Equal(1, runs);
        }

        [Fact]
        public void AdministrationUnitOfWorkServesItsRepositories()
        {
            using (var unitOfWork = new AdministrationUnitOfWorkFactory(_database).CreateNewConnection(false))
            {
                var user = new ObvoRa.DataAccess.Entities.Administration.UserEntity { Login = "admin" };
                unitOfWork.Users.Add(user);

                Assert.Same(user, unitOfWork.Users.GetLocal(x => x.Login == "admin"));
            }
        }

        [Fact]
        public void MigratorsNameTheirLatestMigrationWithoutADatabase()
        {
            // The migrators get their contexts from these static factories, so both must be set
            // before GetMostRecentVersion.
            MigrationContextFactory.ContextFactory = _database;
            AdministrationMigrationContextFactory.ContextFactory = _database;

            Assert.Equal("202403291123342_NewQuarterRates_II_2024", new DatabaseMigrator().GetMostRecentVersion());
            Assert.Equal("202403260651234_AddNewIndex", new AdministrationDatabaseMigration().GetMostRecentVersion());
        }
    }
}
