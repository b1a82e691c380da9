using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using ObvoRa.DataAccess;
using ObvoRa.DataAccess.Administration;
using ObvoRa.DataAccess.Implementation;

namespace ObvoRa.Tests.DataAccess
{
    /// <summary>
    /// Contexts of the tests, logged in as "tester". By default on an address where nothing listens:
    /// EF still builds its models and generates SQL, because the provider version is fixed instead
    /// of asked for and no initializer checks whether the database exists.
    /// </summary>
    public class TestDatabase : IObvoRaContextFactory, IAdministrationTachoContextFactory, ILoggedUserContext
    {
        static TestDatabase()
        {
            DbConfiguration.Loaded += (sender, args) => args.ReplaceService<IManifestTokenResolver>((resolver, key) => new FixedToken());
            Database.SetInitializer<TachoContext>(null);
            Database.SetInitializer<AdministrationTachoContext>(null);
        }

        public string DatabaseName { get; set; } = "ObvoRaTests";

        public string Server { get; set; } = "127.0.0.1,1";

        public string ConnectionString => "Data Source=" + Server + ";Initial Catalog=" + DatabaseName + ";User ID=test;Password=test;Connect Timeout=1";

        public TachoContext LastContext { get; private set; }

        public TachoContext CreateContext() => LastContext = new TachoContext(ConnectionString, this);

        AdministrationTachoContext ITachoDbContextFactory<AdministrationTachoContext>.CreateContext() => new AdministrationTachoContext(ConnectionString, this);

        public string GetLoggedUserLogin() => "tester";

        private class FixedToken : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection) => "2008";
        }
    }
}
