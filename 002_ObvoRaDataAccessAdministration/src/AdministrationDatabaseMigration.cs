using System.Linq;
using System.Data.Entity.Migrations;
using ObvoRa.DataAccess.Administration.Migrations;

namespace ObvoRa.DataAccess.Administration
{
    public partial class AdministrationDatabaseMigration : IMigrateDatabase
    {
        /// <summary>
        /// Brings the schema up to date using a migrator created per call.
        /// </summary>
        public void Run()
        {
            var migrator = new DbMigrator(new Configuration());

            // Update runs only when at least one migration is pending.
            if (migrator.GetPendingMigrations().Any())
            {
                migrator.Update();
            }
        }
    }
}
