/*
 * Wraps an Entity Framework DbMigrator, built from the migrations Configuration for one company,
 * to report pending migrations and apply them. The existence and model-compatibility checks do not
 * use the migrator. Each one opens a unit of work for the current thread, casts it to
 * IManagedUnitOfWork and disposes it when the check returns.
 */
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using ObvoRa.DataAccess.Implementation.Migrations;
using System.Data.Entity.Infrastructure;

namespace ObvoRa.DataAccess.Implementation
{
    public class TachoDatabaseMigrator
    {
        private readonly string _companyName;
        private readonly DbMigrator _migrator;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public TachoDatabaseMigrator(string companyName, IUnitOfWorkFactory unitOfWorkFactory)
        {
            _companyName = companyName;
            _unitOfWorkFactory = unitOfWorkFactory;

            var datenbankConfiguration = new Configuration(companyName);

            _migrator = new DbMigrator(datenbankConfiguration);
        }

        public bool IsMigrationPending()
        {
            return _migrator.GetPendingMigrations().Any();
        }

        public void Run()
        {
            // Update with no target migration applies every pending migration up to the latest
            // one.
            _migrator.Update();
        }

        /// <summary>
        /// The checks run in order: company name, then existence, then compatibility, so
        /// compatibility is checked only on a database that exists.
        /// </summary>
        public bool DatabaseExistsAndIsUpToDate()
        {
            // A null or empty company name returns false before any connection is opened.
            if (string.IsNullOrEmpty(_companyName))
                return false;

            //kann eine DB angehängt werden
            if (!DatabaseExists())
            {
                return false;
            }

            //passt die DB zum Model
            if (!IsDatabaseCompatibleWithModel())
            {
                return false;
            }
            return true;
        }

        public bool IsDatabaseCompatibleWithModel()
        {
            using (var mandantenDb = _unitOfWorkFactory.GetConnectionForCurrentThread(false))
            {
                return ((IManagedUnitOfWork)mandantenDb).IsCompatibleWithModel();
            }
        }

        public bool DatabaseExists()
        {
            using (var mandantenDb = _unitOfWorkFactory.GetConnectionForCurrentThread(false))
            {
                return ((IManagedUnitOfWork)mandantenDb).DatabaseExists();
            }
        }
    }
}
