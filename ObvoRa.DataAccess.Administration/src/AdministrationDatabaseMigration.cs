/*
 * Applies, inspects and versions the administration database's Entity Framework migrations. They
 * can target the Configuration's default database or a connection string the caller supplies. Each
 * method builds a fresh DbMigrator, and the connection-specific ones go through GetConfiguration,
 * which fixes the SQL Server provider. GetDatabaseInfo combines migration state with a model
 * compatibility check from a context opened on the same connection string.
 */
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using ObvoRa.DataAccess.Administration.Migrations;

namespace ObvoRa.DataAccess.Administration
{
    public partial class AdministrationDatabaseMigration : IMigrateDatabase
    {
        public void Run()
        {
            var migrator = new DbMigrator(new Configuration());

            if (migrator.GetPendingMigrations().Any())
            {
                migrator.Update();
            }
        }

        public void Run(string connectionString)
        {
            var migrator = new DbMigrator(GetConfiguration(connectionString));

            if (migrator.GetPendingMigrations().Any())
            {
                migrator.Update();
            }
        }

        /// <summary>
        /// Local migrations need no database, so any connection string of the right provider will do.
        /// </summary>
        public string GetMostRecentVersion()
        {
            // Last throws if the assembly contains no migrations; otherwise this returns the id of
            // the final local migration.
            return new DbMigrator(GetConfiguration("Server=xxxxx;Database=xxxxx;User Id=xxx;Password=xxx;")).GetLocalMigrations().Last();
        }

        public DatabaseInfo GetDatabaseInfo(string connectionString)
        {
            using (var context = new AdministrationTachoContext(connectionString, null))
            {
                var migrator = new DbMigrator(GetConfiguration(connectionString));

                // CurrentVersion is null when the database has no applied migrations.
                return new DatabaseInfo
                {
                    CurrentVersion = migrator.GetDatabaseMigrations().FirstOrDefault(),
                    ShouldApplyMigrations = migrator.GetPendingMigrations().Any(),
                    IsCompatibleWithModel = context.Database.CompatibleWithModel(false)
                };
            }
        }

        private static Configuration GetConfiguration(string connectionString)
        {
            // Fixing the provider makes the string be read as a SQL Server connection.
            return new Configuration { TargetDatabase = new DbConnectionInfo(connectionString, "System.Data.SqlClient") };
        }
    }
}
