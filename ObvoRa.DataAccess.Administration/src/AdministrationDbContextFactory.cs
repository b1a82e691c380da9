/*
 * Creates administration contexts on the ObvoRaConnectionString entry, with no logged user, so
 * SaveChanges leaves audit fields unset. Building an instance also registers it as
 * AdministrationMigrationContextFactory's static factory.
 */
using System.Configuration;
using ObvoRa.DataAccess.Administration.Migrations;

namespace ObvoRa.DataAccess.Administration
{
    public class AdministrationDbContextFactory : IAdministrationTachoContextFactory
    {
        public AdministrationDbContextFactory()
        {
            AdministrationMigrationContextFactory.ContextFactory = this;
        }

        public AdministrationTachoContext CreateContext()
        {
            return new AdministrationTachoContext("ObvoRaConnectionString", null);
        }

        public string ConnectionString =>
            ConfigurationManager.ConnectionStrings["ObvoRaConnectionString"].ConnectionString;
    }
}
