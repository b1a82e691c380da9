/*
 * Creates AdministrationTachoContext instances tied to the logged-in user, based on the
 * "ObvoRaConnectionString" entry in application configuration.
 */
using System.Configuration;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Administration.Migrations;


namespace ObvoRa.DataModel.Factories
{
    public class LoggedUserAdminTachoContextFactory : IAdministrationTachoContextFactory
    {
        private readonly ILoggedUserContext _loggedUserContext;

        public LoggedUserAdminTachoContextFactory(ILoggedUserContext loggedUserContext)
        {
            _loggedUserContext = loggedUserContext;
            // Static assignment: each newly constructed factory replaces the previous one in
            // AdministrationMigrationContextFactory.ContextFactory.
            AdministrationMigrationContextFactory.ContextFactory = this;
        }

        public AdministrationTachoContext CreateContext()
        {
            // Passes the configuration entry name, not the resolved string that ConnectionString
            // returns.
            return new AdministrationTachoContext("ObvoRaConnectionString", _loggedUserContext);
        }

        public string ConnectionString
        {
            get
            {
                return ConfigurationManager.ConnectionStrings["ObvoRaConnectionString"].ConnectionString;
            }
        }
    }
}
