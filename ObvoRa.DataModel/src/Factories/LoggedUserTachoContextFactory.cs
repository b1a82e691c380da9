/*
 * Creates TachoContext instances for the logged-in user, against the "ObvoRaConnectionString"
 * configuration entry. DatabaseName can override that entry's catalog. The constructor stores this
 * instance in the static MigrationContextFactory.ContextFactory, and each new instance overwrites
 * it.
 */
using System.Configuration;
using System.Data.SqlClient;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Implementation;
using ObvoRa.DataAccess.Implementation.Migrations;

namespace ObvoRa.DataModel.Factories
{
    public class LoggedUserTachoContextFactory : IObvoRaContextFactory
    {
        private readonly ILoggedUserContext _loggedUser;

        public LoggedUserTachoContextFactory(ILoggedUserContext loggedUser)
        {
            _loggedUser = loggedUser;
            MigrationContextFactory.ContextFactory = this;
        }

        public string DatabaseName { get; set; }

        public string ConnectionString
        {
            get
            {
                // The string is rebuilt on every read, so a change to DatabaseName applies to the
                // next CreateContext call. For example, DatabaseName "Archive" replaces the
                // configured Initial Catalog with Archive, while null or empty keeps it unchanged.
                var builder = new SqlConnectionStringBuilder(ConfigurationManager.ConnectionStrings["ObvoRaConnectionString"].ConnectionString);
                if (!string.IsNullOrEmpty(DatabaseName))
                {
                    builder.InitialCatalog = DatabaseName;
                }

                return builder.ConnectionString;
            }
        }

        public TachoContext CreateContext()
        {
            return new TachoContext(ConnectionString, _loggedUser);
        }
    }
}
