/*
 * Brings the administration database up to its latest migration. It uses a migrator built once
 * from the default Configuration and calls Update only when migrations are pending.
 */
using System.Linq;
using System.Data.Entity.Migrations;
using ObvoRa.DataAccess.Administration.Migrations;

namespace ObvoRa.DataAccess.Administration
{
    public class AdminDatabaseMigrator
    {
        private readonly DbMigrator _migrator;

        public AdminDatabaseMigrator()
        {
            _migrator = new DbMigrator(new Configuration());
        }

        public void Run()
        {
            if (_migrator.GetPendingMigrations().Any())
            {
                _migrator.Update();
            }
        }
    }
}
