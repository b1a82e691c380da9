/*
 * Applies and inspects Entity Framework Code First migrations through DbMigrator. Each DbMigrator
 * is built either from the default migrations Configuration or from a copy aimed at an explicit
 * SQL Server connection string. Both Run overloads update only when migrations are pending.
 * GetDatabaseInfo combines the pending state, model compatibility and the applied migration id
 * into one DatabaseInfo.
 */
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Linq;

namespace ObvoRa.DataAccess.Implementation.Migrator
{
    public class DatabaseMigrator : IMigrateDatabase
    {
        /// <summary>
        /// Migrates the database that the context's configuration names (its connection string
        /// from the application configuration).
        /// </summary>
        public void Run()
        {
            var dbMigrator = new DbMigrator(new Migrations.Configuration());

            // Update is skipped when nothing is pending, so an up-to-date database is left
            // untouched. Update with no target migrates to the latest local migration.
            if (dbMigrator.GetPendingMigrations().Any())
            {
                dbMigrator.Update();
            }
        }

        public void Run(string connectionString)
        {
            var dbMigrator = new DbMigrator(GetConfiguration(connectionString));

            if (dbMigrator.GetPendingMigrations().Any())
            {
                dbMigrator.Update();
            }
        }

        private Migrations.Configuration GetConfiguration(string connectionString)
        {
            // Setting TargetDatabase replaces the configured connection, so DbMigrator works
            // against this connection string through the SqlClient provider.
            return new Migrations.Configuration
            {
                TargetDatabase = new DbConnectionInfo(connectionString, "System.Data.SqlClient")
            };
        }

        public string GetMostRecentVersion()
        {
            var dbMigrator = new DbMigrator(GetConfiguration("Server=xxxxx;Database=xxxxx;User Id=xxx;Password=xxx;"));

            var sortedLocalMigrations = dbMigrator.GetLocalMigrations();

            // Last throws InvalidOperationException when no local migrations exist.
            return sortedLocalMigrations.Last();
        }

        public DatabaseInfo GetDatabaseInfo(string connectionString)
        {
            var context = new TachoContext(connectionString, null);

            var dbMigrator = new DbMigrator(GetConfiguration(connectionString));

            var shouldApplyMigrations = dbMigrator.GetPendingMigrations().Any();
            var isCompatibleWithModel = context.DbContext.Database.CompatibleWithModel(false);
            // Null when the database has no applied migrations.
            var currentVersion = dbMigrator.GetDatabaseMigrations().FirstOrDefault();

            return new DatabaseInfo { CurrentVersion = currentVersion, ShouldApplyMigrations = shouldApplyMigrations, IsCompatibleWithModel = isCompatibleWithModel };
        }
    }
}
